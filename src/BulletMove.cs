/*
 * Drives an enemy bullet in one of four movement modes chosen by moveWay, deals a damage value
 * fixed once in Start, and removes itself either on a timer or on hitting the player. Start fixes
 * the damage and schedules the mode's timers for lock-on, release and destruction. Update then
 * moves the bullet each frame while the game is running, with findTarget setting and RelieveTarget
 * clearing the shared _target. A timed removal spawns expEffect, while a hit spawns
 * explodeParticle and applies the damage.
 */
using UnityEngine;



/// <summary>
/// 子弹运动方式
/// </summary>
public class BulletMove : MonoBehaviour
{
    /// <summary>
    /// 造成的伤害
    /// </summary>
    public int[] Demage;
	public int bossDemage = 10;
    /// <summary>
    /// 开始发射后，寻找角色的时间
    /// </summary>
    public float findPlayerTime;
    /// <summary>
    /// 子弹速度
    /// </summary>
    public float speed = 14;
    /// <summary>
    /// 子弹爆炸效果
    /// </summary>
    public GameObject expEffect;
    /// <summary>
    /// 摧毁时间
    /// </summary>
    public float destroyBullet = 1;
    /// <summary>
    /// 转弯速度
    /// </summary>
    public float turnSpeed = 1;
    /// <summary>
    /// 加速度
    /// </summary>
    public float acceleration = 1;
    /// <summary>
    /// 停止移动时间
    /// </summary>
    public float stopMoveTime;
    /// <summary>
    /// 追尾时间
    /// </summary>
    public float trackTime = 5;
    /// <summary>
    /// 击中爆炸粒子
    /// </summary>
    public Transform explodeParticle;
    /// <summary>
    /// 子弹移动方式
    /// </summary>
    public MoveWay moveWay;

    /// <summary>
    /// 使枪口始终对着玩家
    /// </summary>
    public bool isLookAtCamera;

    public Transform LookAtCameraCannon;


    /// <summary>
    /// Damage applied on a player hit; it stays 0 if Demage has entries but the level index is
    /// outside 0 to 5.
    /// </summary>
    private int _Demage;
    private float _velocity;
    private float _startTime;
    /// <summary>
    /// Random sideways offset in -1.4 to 1.4, added to the target's x so way2 bullets aim slightly
    /// apart.
    /// </summary>
    private float _skewing;
    private Transform _target;
    private Transform _thisTransform;

    public enum MoveWay
    {
        way1,
        way2,
        way3,
        way4,//追踪
    }

    private void Start()
    {
        // A non-empty Demage array is read at UIManager._levelTitleIndex, so index 2 takes
        // Demage[2]; an empty array falls back to bossDemage.
        if (Demage.Length > 0)
        {
            switch (UIManager._levelTitleIndex)
            {
                case 0:
                    _Demage = Demage[0];
                    break;
                case 1:
                    _Demage = Demage[1];
                    break;
                case 2:
                    _Demage = Demage[2];
                    break;
                case 3:
                    _Demage = Demage[3];
                    break;
                case 4:
                    _Demage = Demage[4];
                    break;
                case 5:
                    _Demage = Demage[5];
                    break;
            }
        }
        else
        {
            _Demage = bossDemage;
        }
        _thisTransform = transform;
        _startTime = Time.time;
        switch (moveWay)
        {
            // way1 flies straight and is removed after a fixed 5 seconds.
            case MoveWay.way1:
                //直线移动
                Invoke("DestroyBullet", 5);
                break;
            case MoveWay.way2:
                //追踪
                Invoke("RelieveTarget", trackTime);
                // way2 locks on at a random moment within findPlayerTime and lets go at trackTime,
                // after which RelieveTarget schedules removal destroyBullet seconds later.
                Invoke("findTarget", Random.value * findPlayerTime);
                _skewing = Random.Range(-1.4f, 1.4f);
                break;
            // way4 needs no release timer here, because Update clears the target in the same frame
            // it turns toward it.
            case MoveWay.way4:
                //直线加转向
                Invoke("findTarget", findPlayerTime);
                break;
        }
    }
    private void Update()
    {
        if (Master.gameState != GameState.Running)
            return;

        if (isLookAtCamera)
        {
            LookAtCameraCannon.LookAt(Camera.main.transform.position);
        }

        switch (moveWay)
        {
            case MoveWay.way1:
                Move1();
                break;
            case MoveWay.way2:
                Move2();
                break;
            case MoveWay.way3:
                Move1();
                // way3 flies straight; once stopMoveTime has counted down, speed eases toward 0 by
                // a frame-rate-scaled lerp and stays there.
                stopMoveTime -= Time.deltaTime;
                if (stopMoveTime <= 0)
                {
                    speed = Mathf.Lerp(speed, 0, Time.deltaTime);
                }
                break;
            case MoveWay.way4:
                // way4 faces the target only in the frame it is found, then drops it, so the
                // bullet keeps that heading and is removed destroyBullet seconds later.
                if (_target != null)
                {
                    _thisTransform.LookAt(_target.position);
                    RelieveTarget();
                }
                _thisTransform.position += _thisTransform.forward * Time.deltaTime * speed;
                break;
        }
    }

    //直线移动
    private void Move1()
    {
        _thisTransform.Translate(Vector3.forward * Time.deltaTime * speed);
    }

    //Guide
    private void Move2()
    {
        // Speeds up from the bullet's spawn.
        _velocity = Mathf.Lerp(0, speed, (Time.time - _startTime) * acceleration);
        // The lerp factor for _velocity is clamped to 1: with acceleration 1 and speed 14 the
        // bullet moves at 7 half a second after spawn and at full speed from 1 s on.
        if (_target == null)
        {
            _thisTransform.position += _thisTransform.forward * Time.deltaTime * _velocity;
        }
        else
        {
            Quaternion lookRotation = Quaternion.LookRotation(new Vector3(_target.position.x + _skewing, _target.position.y,
            _target.position.z) - _thisTransform.position);

            // Only the yaw of the aim is used, so the bullet turns in the horizontal plane and
            // stays level.
            _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, lookRotation.eulerAngles.y, 0),
            Time.deltaTime * turnSpeed);
            _thisTransform.position += _thisTransform.forward * Time.deltaTime * _velocity;
        }
    }

    /// <summary>
    /// 发现目标
    /// </summary>
    private void findTarget()
    {
        // When PlaneMaster.InspectState() is false the lock-on is skipped and the bullet keeps
        // flying without a target.
        if (PlaneMaster.InspectState())
            _target = PlaneMaster.Player.transform;
    }

    /// <summary>
    /// 甩掉目标
    /// </summary>
    private void RelieveTarget()
    {
        _target = null;
        // Dropping the target makes Move2 fly straight on; removal follows destroyBullet seconds
        // later.
        Invoke("DestroyBullet", destroyBullet);
    }

    /// <summary>
    /// 摧毁子弹
    /// </summary>
    private void DestroyBullet()
    {
        // The effect uses the prefab's own rotation, not the bullet's.
        if (expEffect)
            Instantiate(expEffect, _thisTransform.position, expEffect.transform.rotation);
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // A hit applies the damage chosen in Start, shows the hit particle and removes the
            // bullet, so it hits only once.
            PlaneMaster.ApplyDamage(_Demage);
            if (explodeParticle)
                Instantiate(explodeParticle, _thisTransform.position, explodeParticle.rotation);
            Destroy(gameObject);
        }
    }
}
