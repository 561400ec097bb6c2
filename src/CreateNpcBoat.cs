/*
 * One-shot spawner that clones boatPrefab at this object's position and rotation and hands the
 * clone its award prefab, path points and start value through MinBoat.SetVariable. It runs at
 * Start when isCreate is set, and otherwise when a collider tagged "Trigger" enters.
 */
using UnityEngine;

public class CreateNpcBoat : MonoBehaviour
{
    public Transform boatPrefab;
    public Transform[] pathPos;
    public GameObject awardPrefab;
    public float startActivity;
    public bool isCreate;

    private Transform _thisTransform;

    void Start ()
    {
        _thisTransform = transform;

        if (isCreate)
        {

            Init();
        }
    }

    private void Init()
    {
        Transform boatClone = (Transform)Instantiate(boatPrefab, _thisTransform.position, _thisTransform.rotation);
        MinBoat script = boatClone.GetComponent<MinBoat>();
        script.SetVariable(awardPrefab, pathPos, startActivity);

        // Removing the spawner after the first clone keeps later triggers from spawning more
        // boats.
        Destroy(gameObject);
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Trigger")
        {
            Init();
        }
    }
}
