/*
 * A homing boss bullet: it flies along its forward axis, locks onto the player after a delay, then
 * steers toward it while speeding up. Within 20 units of the target its turn rate is decayed on a
 * timer until it falls to 0.2 or below, and half a second later it bursts with expEffect. Touching
 * the player removes it at once.
 */
using UnityEngine;

public class Boss3Bullet : MonoBehaviour
{

    public GameObject expEffect;
    public float acceleration = 0.3f;
    public float maxSpeed = 30;
    public float turnSpeed = 1;
    public float findPlayerTime = 0.4f;
    private float velocity = 1;
    private bool notReducing = true;

    private Transform target;
    private Transform _thisTransform;
    void Start()
    {
        _thisTransform = transform;
        // A zero delay locks on at once; any other delay gets up to 2 extra random seconds, so
        // bullets fired together lock on at different moments.
        if (findPlayerTime == 0)
        {
            Invoke("findTarget", findPlayerTime);
        }
        else
            Invoke("findTarget", findPlayerTime + Random.value * 2);
    }
    void Update()
    {
		if (Master.gameState != GameState.Running)
			return;
        //速度增加
        velocity += acceleration;
        // Acceleration itself grows 1% per frame, so speed climbs faster each frame: from the
        // defaults, velocity goes 1 to 1.3 and acceleration 0.3 to 0.303, until maxSpeed caps it.
        acceleration *= 1.01f;
        if (velocity > maxSpeed)
        {
            velocity = maxSpeed;
        }
        if (!target)
        {
            _thisTransform.position += _thisTransform.forward * Time.deltaTime * velocity;
        }
        else
        {
            //找到后执行函数 
            if (notReducing && Mathf.Abs(Vector3.Distance(target.position, _thisTransform.position)) < 20)
            {
                // notReducing makes sure the decay repeat is started only once, however many
                // frames the bullet spends near the target.
                notReducing = false;
                InvokeRepeating("reduceturnSpeed", 0, 0.5f);
            }
            Quaternion lookRotation = Quaternion.LookRotation(target.position - _thisTransform.position);
            _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation,
             lookRotation, Time.deltaTime * turnSpeed);
            _thisTransform.position += _thisTransform.forward * Time.deltaTime * velocity;
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            Destroy(gameObject);
    }

    private void findTarget()
    {
        target = PlaneMaster.Player.transform;
    }

    //减速转弯
    private void reduceturnSpeed()
    {
        // From the default 1 this gives 0.6, 0.36, 0.216, 0.1296, so the fourth call, 1.5 s after
        // the first, cancels every pending invoke and schedules the burst.
        turnSpeed *= 0.6f;
        if (turnSpeed <= 0.2)
        {
            CancelInvoke();
            Invoke("AutoDestroy", 0.5f);
        }
    }

    //自动销毁
    private void AutoDestroy()
    {
        if (expEffect)
            Instantiate(expEffect, _thisTransform.position, _thisTransform.rotation);
        DestroyObject(gameObject);
    }
}
