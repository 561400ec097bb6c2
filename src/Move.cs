/*
 * Moves its object along a waypoint path at 6 units per second after a 20-second wait and removes
 * it 50 seconds after Start. t counts down from 50, movement runs while t is 30 or below, and the
 * object is destroyed when t reaches 0.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public Transform[] path;
    private Vector3[] _pathArr;
    private int _index;
    private Transform _thisTransform;
    //临时时间
    private float t = 50;

    void Start()
    {
        _thisTransform = transform;
        _pathArr = new Vector3[path.Length];
        for (int i = 0; i < _pathArr.Length; i++)
        {
            _pathArr[i] = path[i].position;
        }
    }

    void Update()
    {
        if (Master.gameState != GameState.Running)
            return;
        t -= Time.deltaTime;
        if (t <= 0)
        {
            Destroy(gameObject);
        }
        else if (t <= 30)
        {
            Move1();
        }
    }

    private void Move1()
    {
        if (_pathArr.Length > _index)
        {
            Quaternion pathRotation = Quaternion.LookRotation(_pathArr[_index] - _thisTransform.position);
            _thisTransform.Translate(Vector3.forward * 6 * Time.deltaTime);
            _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, pathRotation.eulerAngles.y, 0), Time.deltaTime);

            // A waypoint is reached within 6 units; after the last one the object stops where it
            // is.
            if (Vector3.Distance(_thisTransform.position, _pathArr[_index]) <= 6)
            {
                _index++;
            }
        }
    }
}
