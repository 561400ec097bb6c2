/*
 * Spawns a wave of enemy planes once, when an object tagged "Control" enters this object's
 * trigger, and then removes the spawner. OnTriggerEnter starts the CreatPlane coroutine by name,
 * and a flag keeps it from starting twice. CreatPlane branches on the path field. Each branch
 * instantiates prefabPlane PlaneCount times at an offset and rotation tied to that path, copies
 * the spawner's inspector settings into the new plane's NPCPlaneMotion component, and waits one
 * frame or a fixed delay between planes. Afterwards the spawner destroys itself, and also its
 * parent when it is the parent's last remaining child.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// For OnTriggerEnter to be called, this object needs a collider marked as trigger, and Unity also
/// requires a Rigidbody on one of the two colliding objects; neither is added by this class.
/// </summary>
public class NPCPlaneCreater : MonoBehaviour {

    /// <summary>
    /// Selects the branch of CreatPlane, which fixes the spawn offset, the starting rotation and
    /// the delay between planes, and the same value is written to every spawned plane's _path. A
    /// value with no matching case spawns nothing, but the spawner is still destroyed at the end.
    /// </summary>
    public PATH path;

    //敌人预设
    public GameObject prefabPlane;

    //生成飞机的数量
    public int PlaneCount = 3;

    //是否是第一战
    public bool isFirstWar;

    //是否射击
    public bool isBullet = true;

    // 飞机开始射击时间
    public float startBulletTime = 1.5f;

    //每架飞机射击子弹的数量
    public int bulletCount = 3;

    //每架飞机每颗子弹的间隔时间
    public float bulletTime = 0.5f;

    //结束时需要掉落道具情况下的道具预设
    public GameObject[] article = new GameObject[5];

    //敌人的血量
    public int blood = 5;

    //是不是击杀boss前的最后一排
    public bool isMiddle;

    //是否是玩家
    public bool isPlayer;

    //物体组件
    private Transform _thisTransform;

    // 是否被控制单位触发过 
    private bool isTriggerEnter;

    /// <summary>
    /// Unity calls Start once, before the first frame in which this component is enabled. It arms
    /// the trigger flag and caches the transform from which every spawn position in CreatPlane is
    /// measured. CreatPlane reads that cached transform, so Start must have run before the
    /// coroutine is started.
    /// </summary>
    private void Start()
    {
        // Clearing the flag here means the first Control contact after the scene starts is the one
        // that launches the wave.
        isTriggerEnter = false;
        //获取物体组件
        _thisTransform = transform;
    }

    /// <summary>
    /// Unity calls this when another collider enters this object's trigger volume.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Both tests are needed. The tag limits spawning to the Control object. The flag makes the
        // wave start at most once, even if that object leaves and re-enters or several of its
        // colliders touch the trigger. The tag is compared as a plain string, so it must match the
        // tag name exactly.
        if (!isTriggerEnter && other.tag == "Control")
        {
            //当被控制单位碰到触发器时执行生成敌机的方法
            StartCoroutine("CreatPlane");
            // StartCoroutine runs the coroutine synchronously up to its first yield, so by the
            // time this flag is set the first plane of the wave already exists.
            isTriggerEnter = true;
        }
    }

    //生成飞机
    public IEnumerator CreatPlane()
    {
        // Every case repeats the same per-plane setup and differs only in spawn offset, Euler
        // rotation and the wait after each plane. All offsets are added to this object's world
        // position, so moving the spawner moves the whole formation. If path matches no case, no
        // plane is made and control goes straight to the destruction after the switch.
        switch (path)
        {
            // All planes appear at the same point, 15 units ahead on z, with a 180-degree yaw.
            // They are kept apart only by the one-frame wait between spawns.
            case PATH.DOWNWARD:
                // The loop runs PlaneCount times, so a count of zero or less spawns nothing and
                // goes straight to cleanup. article[i] is read with the loop index, so the article
                // array must hold at least PlaneCount entries, or an IndexOutOfRangeException ends
                // the coroutine before the spawner is destroyed.
                for (int i = 0; i < PlaneCount; i++)
                {
                    //实例化（生成）飞机预设
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));

                    //获取敌机组件
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    //设置飞机的路径
                    _planeMotion._path = PATH.DOWNWARD;

                    //第一战，默认部分飞机不发射子弹
                    if (isFirstWar)
                    {
                        // When isFirstWar is set, only the plane with index 0 can shoot and the
                        // isBullet field is ignored. For example, with three planes the flags come
                        // out as true, false, false.
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        //设置飞机是否拥有射击能力
                        _planeMotion.IsBullet = isBullet;
                    }

                    //是否是击杀boss前的最后一排
                    _planeMotion.IsMiddle = isMiddle;
                    //设置是否是玩家
                    _planeMotion.IsPlayer = isPlayer;
                    // 设置子弹的数量
                    _planeMotion.BulletCount = bulletCount;
                    //设置子弹间的间隔
                    _planeMotion.BulletTime = bulletTime;
                    //设置结束时掉落的道具
                    _planeMotion.Article = article[i];
                    // 设置开始射击的时间
                    _planeMotion.startBulletTime = startBulletTime;
                    //设置每架飞机的血量
                    _planeMotion.blood = blood;
                    // Yielding a value Unity does not treat as a yield instruction, such as this
                    // integer, resumes the coroutine on the next frame, so one plane is made per
                    // frame.
                    yield return 1;
                }
                break;

            // 每个飞机间有5个单位的横向距离
            case PATH.DOWNWARD1:
                // Planes sit in a row along x. (i - 1) * 5 gives -5, 0 and 5 for three planes,
                // centred on the spawner. A fourth plane would land at 10, so counts above three
                // extend the row only to the right.
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Instantiate returns Object, and the cast to GameObject holds because
                    // prefabPlane is itself a GameObject.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * 5, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));
                    // GetComponent returns null when the spawned prefab has no NPCPlaneMotion, and
                    // the assignment on the next line would then throw. The prefab must carry that
                    // component.
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    // Each plane receives the same path value that chose this branch, so its own
                    // _path matches the layout chosen here.
                    _planeMotion._path = PATH.DOWNWARD1;
                    // The first-war test is repeated for every plane, but its outcome depends only
                    // on i, so the one shooter is always the earliest plane spawned in the wave.
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        // Outside the first-war mode, every plane in the wave shares the single
                        // isBullet setting.
                        _planeMotion.IsBullet = isBullet;
                    }
                    // IsMiddle and IsPlayer are copied unchanged onto every plane of the wave.
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    // The firing settings are read from this component's fields on every
                    // iteration. If they change while the wave is still spawning, only the planes
                    // created afterwards see the new values.
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    // Each plane takes the article entry at its own index. With the default
                    // five-entry array, planes 0 to 4 get entries 0 to 4, and an empty slot is
                    // passed on as null.
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    // blood is an int and is copied by value. Each plane starts with its own count
                    // (5 by default), and changing one plane's value touches neither the others
                    // nor this field.
                    _planeMotion.blood = blood;
                    yield return 1;
                }
                break;

            //呈“人”字形发射的飞机
            case PATH.HELICOPTER:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Same row as DOWNWARD1 (x = -5, 0, 5 for three planes, 15 ahead), but with a
                    // 30-degree tilt about x on top of the 180-degree yaw, again one plane per
                    // frame.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * 5, 0f, 15f), Quaternion.Euler(30f, 0f + 180f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.HELICOPTER;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return 1;
                }
                break;

            //呈“V字形”发射的飞机
            case PATH.DOWNWARD2:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Same row positions and heading as DOWNWARD1, but the planes are released 0.2
                    // seconds apart instead of one frame apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * 5, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWNWARD2;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    // WaitForSeconds counts scaled game time, so the gap between planes stretches,
                    // shrinks or stops along with Time.timeScale.
                    yield return new WaitForSeconds(0.2f);
                }
                break;

            //呈“V字形”发射的飞机
            case PATH.DOWNWARD3:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // The row is shifted 15 units left. x = (i - 1) * 5 - 15 gives -20, -15 and
                    // -10 for three planes. A yaw of 90 degrees turns each plane's local forward
                    // axis toward +x.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * 5 - 15, 0f, 15f), Quaternion.Euler(0f, 0f + 90f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWNWARD3;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.2f);
                }
                break;

            //呈“V字形”发射的飞机
            case PATH.DOWNWARD4:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of DOWNWARD3. x = (i - 1) * -5 + 15 gives 20, 15 and 10 for three
                    // planes, and a yaw of -90 degrees turns local forward toward -x.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * -5 + 15, 0f, 15f), Quaternion.Euler(0f, 0f - 90f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWNWARD4;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.2f);
                }
                break;

            //从左侧水平飞入并沿弧形轨迹返回敌机
            case PATH.UP_ARC:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // All planes appear at one point, 24 units left of the spawner at its own z,
                    // with a yaw of 150 degrees (180 - 30). They follow each other 0.7 seconds
                    // apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f - 24, 0f, 0f), Quaternion.Euler(0f, 180f - 30, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.UP_ARC;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //从左下方飞入绕顺时针轨迹飞行飞机
            case PATH.DOWN_ARC:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // All planes appear at one point, 24 units right and 40 units back on z, with
                    // a yaw of -20 degrees. They are released 0.4 seconds apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(24f, 0f, -40f), Quaternion.Euler(0f, 0f - 20, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWN_ARC;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.4f);
                }
                break;

            //从左侧水平飞入并沿半圆弧原路返回的飞机
            case PATH.LEFT_ARC:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Single spawn point 18 units left and 15 ahead. The 90-degree yaw turns local
                    // forward toward +x. Planes follow at 0.7-second intervals.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f - 18, 0f, 15f), Quaternion.Euler(0f, 90f, 0));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.LEFT_ARC;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //从右侧水平飞入并沿半圆弧原路返回的飞机
            case PATH.RIGHT_ARC:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of LEFT_ARC: 18 units right and 15 ahead, with a -90-degree yaw
                    // toward -x and the same 0.7-second spacing.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(18f, 0f, 15f), Quaternion.Euler(0f, 0f - 90f, 0));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.RIGHT_ARC;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //飞行过程中顺时针转动180度
            case PATH.DOWNWARD_ROTATE:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Same spawn point and heading as DOWNWARD. The planes are spaced 0.5 seconds
                    // apart rather than one frame apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWNWARD_ROTATE;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.5f);
                }
                break;

            case PATH.DOWNWARD_ROTATE1:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Same row layout as DOWNWARD1 (x = -5, 0, 5 for three planes), one plane per
                    // frame. Only the _path value handed to the planes differs from DOWNWARD1.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * 5, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWNWARD_ROTATE1;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return 1;
                }
                break;

            //向右呈x型旋转的飞机
            case PATH.X_ROTATE_RIGHT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // All planes appear at one point, 13 units right and 10 ahead, with a yaw of
                    // -135 degrees, so local forward points toward -x and -z at once. They are
                    // spaced 0.7 seconds apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(13f, 0f, 10f), Quaternion.Euler(0f, 0f - 135, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.X_ROTATE_RIGHT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //向右X型旋转的飞机
            case PATH.X_ROTATE_RIGHT1:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Planes step along a diagonal. x = 13 + (i - 1) * 3 and z = 10 - (i - 1) * 3
                    // give (10, 13), (13, 10) and (16, 7) for three planes. That line is
                    // perpendicular to the -135-degree heading, so the planes stand side by side
                    // across their direction of travel and appear one per frame.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(13f + (i - 1) * 3, 0f, 10f + (i - 1) * -3), Quaternion.Euler(0f, 0f - 135, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.X_ROTATE_RIGHT1;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return 1;
                }
                break;

            //逆时针方向X型旋转的飞机
            case PATH.X_ROTATE_LEFT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of X_ROTATE_RIGHT: one point 13 units left and 10 ahead, with a yaw
                    // of +135 degrees, so local forward points toward +x and -z. Planes are spaced
                    // 0.7 seconds apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(-13f, 0f, 10f), Quaternion.Euler(0f, 0f + 135, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.X_ROTATE_LEFT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //逆时针方向X型旋转的飞机
            case PATH.X_ROTATE_LEFT1:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of X_ROTATE_RIGHT1. x = -13 - (i - 1) * 3 and z = 10 - (i - 1) * 3
                    // give (-10, 13), (-13, 10) and (-16, 7). The line again lies perpendicular to
                    // the +135-degree heading.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(-13f + (i - 1) * -3, 0f, 10f + (i - 1) * -3), Quaternion.Euler(0f, 0f + 135, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.X_ROTATE_LEFT1;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return 1;
                }
                break;

            case PATH.UP_S:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Planes start 65 units behind the spawner on z with no rotation
                    // (Quaternion.identity), so local forward points to +z, the reverse of the
                    // 180-degree cases. They are released 0.4 seconds apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f, 0f, -65f), Quaternion.identity);
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.UP_S;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.4f);
                }
                break;

            //环绕下落的飞机（向右）
            case PATH.SCREEN_CIRCLE_RIGHT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // One point 13 units right and 15 ahead, with a yaw of -160 degrees and 0.5
                    // seconds between planes. SCREEN_CIRCLE_LEFT mirrors both the x offset and the
                    // yaw.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(13f, 0f, 15f), Quaternion.Euler(0f, 0f - 160f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.SCREEN_CIRCLE_RIGHT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.5f);
                }
                break;

            //环绕下落的飞机（向左）
            case PATH.SCREEN_CIRCLE_LEFT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of SCREEN_CIRCLE_RIGHT: 13 units left with a +160-degree yaw, same
                    // spacing.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(-13f, 0f, 15f), Quaternion.Euler(0f, 0f + 160f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.SCREEN_CIRCLE_LEFT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.5f);
                }
                break;

            //从左呈下飞落的飞机
            case PATH.LEFT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // One point 27 units left and 10 back, with a yaw of 100 degrees. Planes are
                    // spaced 0.5 seconds apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(-27f, 0f, -10f), Quaternion.Euler(0f, 0f + 100f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.LEFT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;

                    yield return new WaitForSeconds(0.5f);
                }
                break;

            //从右呈下飞落的飞机
            case PATH.RIGHT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of LEFT in position and yaw (27 right, -100 degrees), but the spacing
                    // is 0.4 seconds instead of 0.5.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(27f, 0f, -10f), Quaternion.Euler(0f, 0f - 100f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.RIGHT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;

                    yield return new WaitForSeconds(0.4f);
                }
                break;

            //中部飞动的飞机（先左转后右转）
            case PATH.MIDDLE_LEFT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Same spawn point and heading as DOWNWARD, with 0.7 seconds between planes.
                    // MIDDLE_LEFT and MIDDLE_RIGHT differ from each other only in the _path value
                    // they hand on.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.MIDDLE_LEFT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //中部飞动的飞机（先右转后左转）
            case PATH.MIDDLE_RIGHT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f, 0f, 15f), Quaternion.Euler(0f, 0f + 180f, 0f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.MIDDLE_RIGHT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.7f);
                }
                break;

            //phase7左右交替飞行的飞机
            case PATH.LEFT_UP_RIGHT_DOWN:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // One point 8 units left and 65 behind, with identity rotation, released 0.4
                    // seconds apart. RIGHT_UP_LEFT_DOWN uses the same settings with the x offset
                    // mirrored to +8.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(-8f, 0f, -65f), Quaternion.identity);
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.LEFT_UP_RIGHT_DOWN;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.4f);
                }
                break;

            //左右交替飞行的飞机(右上左下)
            case PATH.RIGHT_UP_LEFT_DOWN:
                for (int i = 0; i < PlaneCount; i++)
                {
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(8f, 0f, -65f), Quaternion.identity);
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.RIGHT_UP_LEFT_DOWN;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.4f);
                }
                break;

            //上下交替飞行的飞机
            case PATH.DOWN_UP_DOWN:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // The only case with a vertical offset: planes start 10 units below and 65
                    // behind the spawner, with identity rotation.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f, -10f, -65f), Quaternion.identity);
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.DOWN_UP_DOWN;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.4f);
                }
                break;

            //从左到右每隔0.2秒飞出一架飞机
            case PATH.ROW_LEFT_RIGHT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Each plane starts 24 units left at a deeper z. i * -5 - 6 gives -6, -11 and
                    // -16 for three planes. The rotation is a 90-degree yaw plus a 15-degree roll
                    // about z.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(-24f, 0f, i * -5f - 6), Quaternion.Euler(0f, 0f + 90f, 15f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.ROW_LEFT_RIGHT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.2f);
                }
                break;

            //从右到左每隔0.2秒飞出一架飞机
            case PATH.ROW_RIGHT_LEFT:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of ROW_LEFT_RIGHT: 24 units right, the same z steps, a -90-degree yaw
                    // and a -15-degree roll.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(24f, 0f, i * -5f - 6), Quaternion.Euler(0f, 0f - 90f, -15f));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.ROW_RIGHT_LEFT;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.2f);
                }
                break;

            //X型旋转的飞机
            case PATH.X_ROTATE:
                // This writes to the PlaneCount field itself, not just to the loop bound, so the
                // inspector value on this component is replaced by 3. Only article[0] to
                // article[2] are then read.
                PlaneCount = 3;
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Unlike the other row cases, there is no z offset: the three planes land at x
                    // = -5, 0 and 5 on the spawner's own z.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3((i - 1) * 5f, 0f, 0f), Quaternion.Euler(0f, 0f + 180f, 0f));

                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.X_ROTATE;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.2f);
                }
                break;

            //左侧弧行往返输
            case PATH.LEFT_ARC_UP:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // One point 15 units left and 40 back, with a 10-degree yaw and a 180-degree
                    // roll about z. Planes are released 0.3 seconds apart.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(0f - 15, 0f, -40f), Quaternion.Euler(0f, 0f + 10, 0f + 180));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.LEFT_ARC_UP;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.3f);
                }
                break;

            //右侧弧行往返输
            case PATH.RIGHT_ARC_UP:
                for (int i = 0; i < PlaneCount; i++)
                {
                    // Mirror of LEFT_ARC_UP: 15 units right, a -10-degree yaw, the same roll and
                    // the same 0.3-second spacing.
                    GameObject _plane = (GameObject)Instantiate(prefabPlane, _thisTransform.position + new Vector3(15f, 0f, -40f), Quaternion.Euler(0f, 0f - 10, 0f + 180));
                    NPCPlaneMotion _planeMotion = _plane.GetComponent<NPCPlaneMotion>();
                    _planeMotion._path = PATH.RIGHT_ARC_UP;
                    if (isFirstWar)
                    {
                        if (i == 0)
                            _planeMotion.IsBullet = true;
                        else
                            _planeMotion.IsBullet = false;
                    }
                    else
                    {
                        _planeMotion.IsBullet = isBullet;
                    }
                    _planeMotion.IsMiddle = isMiddle;
                    _planeMotion.IsPlayer = isPlayer;
                    _planeMotion.BulletCount = bulletCount;
                    _planeMotion.BulletTime = bulletTime;
                    _planeMotion.Article = article[i];
                    _planeMotion.startBulletTime = startBulletTime;
                    _planeMotion.blood = blood;
                    yield return new WaitForSeconds(0.3f);
                }
                break;
        }

        // Destroy takes effect only at the end of the frame, so this spawner still counts among
        // its parent's children here. A count of 1 means it is the last spawner left under that
        // parent, and the parent goes with it. Spawners that were destroyed in earlier frames are
        // no longer counted. The check reads transform.parent, so the spawner must sit under a
        // parent object.
        if (gameObject.transform.parent.childCount == 1)
            Destroy(gameObject.transform.parent.gameObject);

        // 销毁物体
        Destroy(gameObject);
    }
}
