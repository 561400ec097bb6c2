/*
 * Wakes a ship already placed in the scene: when a collider tagged "Trigger" enters, it enables
 * the ship's NpcShip script (cached in Start) and switches on every splash particle emitter.
 */
using UnityEngine;

public class CreateNpcShip : MonoBehaviour
{
    public Transform ship;
    public Transform[] waterSplash;

    private NpcShip _npcShipScript;

    void Start ()
    {
        _npcShipScript = ship.GetComponent<NpcShip>();
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Trigger")
        {
            _npcShipScript.enabled = true;
            for (int i = 0; i < waterSplash.Length; i++)
            {
                waterSplash[i].particleEmitter.emit = true;
            }
        }
    }
}
