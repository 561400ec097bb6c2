/*
 * An enemy boat that waits out a spawn delay, follows a waypoint path, aims its cannon shelves at
 * the player and fires paired volleys, then sinks when its health runs out. A spawner supplies the
 * award, path and delay through SetVariable; Start then schedules StartMove, which begins the
 * Shoot state and the periodic screen checks. CheckShoot arms firing once the boat is on screen,
 * CannonRotate starts a volley when the aim settles, and InitBullet re-arms it, so one volley is
 * pending at a time. CountTarget projects points along the camera ray onto the player's height, so
 * shots and awards line up on screen.
 */
using UnityEngine;
using System.Collections;

public class MinBoat : MonoBehaviour
{
    public int scores = 10;
    public int maxBlood = 30;
    public float moveSpeed;
    public GameObject[] muzzle;
    public Transform[] bulletPos;
    public GameObject bulletPrefab;
    public Transform[] cannonShelf;
    public Transform[] brokenBody;

    public GameObject explodeSoundEffect;
    public GameObject explodePrefab;


    public Transform boat;

    /// <summary>
    /// World positions of the waypoints, copied in SetVariable; Move walks them in order with
    /// _index.
    /// </summary>
    private Vector3[] _pathArr;

    private int _index;

    //失去目标的角度
    private Quaternion cannonRotation = Quaternion.Euler(0, 0, 0);

    private Quaternion _pathRotation;
    private int _pathLength;
    private BoatState _boatState;
    private float _startActivity;
    private GameObject _award;
    /// <summary>
    /// Set when one more volley may be scheduled; CannonRotate clears it when scheduling and
    /// InitBullet sets it again after firing.
    /// </summary>
    private bool startShoot = false;

    private MaterialFlash flash;

    private enum BoatState
    {
        Init,
        Shoot,
        Dead,
    }

    private Transform _thisTransform;
    private Camera _mainCamera;
    private Transform _cameraTransform;
    /// <summary>
    /// Set when the boat leaves the screen sideways or dies; InitBullet then fires nothing and
    /// leaves startShoot false, so no further volley is scheduled.
    /// </summary>
    private bool stopShoot;
    private EnemyProjection projection;

    private void Start()
    {
        _thisTransform = transform;
        _mainCamera = Camera.main;
        _cameraTransform = _mainCamera.transform;
        UIManager.AddEnemyCount();
        flash = _thisTransform.GetComponent<MaterialFlash>();
        // Start reads _startActivity only here, so SetVariable has to run before Start; with the
        // default 0, StartMove runs right away.
        Invoke("StartMove", _startActivity);
        // Health scales with Master.facilityValue and is truncated: 30 becomes 45 at 1.5 and 37 at
        // 1.25.
        maxBlood = (int)(Master.facilityValue*maxBlood);
        projection = gameObject.AddComponent<EnemyProjection>();
        projection.Init(_thisTransform, _thisTransform.localScale / 3f);
    }

    /// <summary>
    /// 应用伤害
    /// </summary>
    /// <param name="damage"></param>
    private void ApplyDamage(int damage)
    {
        maxBlood -= damage;
        flash.Flash();
        if (maxBlood <= 0)
        {
            // At zero or below the flash coroutine is stopped and the state turns Dead, which
            // Update then acts on.
            flash.StopCoroutine("FlashChange");
            _boatState = BoatState.Dead;
        }
    }



    private void Update()
    {
        if (Master.gameState != GameState.Running)
            return;
        // Init has no case, so the boat idles until StartMove switches it to Shoot.
        switch (_boatState)
        {
            
            case BoatState.Shoot:
                Move();
                CannonRotate();
                break;
            case BoatState.Dead:
                BossSink();
                // StartMove tags the boat Enemy and this block retags it Dead, so the death
                // handling, score and count run once while sinking continues every frame.
                if (_thisTransform.tag == "Enemy")
                {
                    CancelInvoke("CheckOutScreen");
                    _thisTransform.tag = "Dead";
                    Dead();
                    stopShoot = true;
                    //杀死加分
                    
                    PlaneMaster.AddScores(scores);
                    UIManager.AddDestroyCount();
                }
                break;
        }
    }


    //死亡
    private void Dead()
    {
        for (int i = 0; i < brokenBody.Length; i++)
        {
            // Broken parts are tinted dark grey to show the wreck.
            brokenBody[i].renderer.material.SetColor("_Color", new Color(0.3f, 0.3f, 0.3f, 1));
        }
        if (explodePrefab)
        {
            Instantiate(explodePrefab, _thisTransform.position, _thisTransform.rotation);
        }
        Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
        if (_award)
        {
            // The award is placed on the camera ray through the boat at the player's height, so it
            // appears where the boat is on screen.
            Instantiate(_award, CountTarget(_thisTransform.position, true), Quaternion.identity);
        }

        projection.Destroy();
    }

    //BOSS下沉
    private void BossSink()
    {
        // The hull eases toward a 15 degree pitch and -25 degree roll while moving along its
        // forward axis at 7 per second; the pitch points that axis downward, so it drops until y
        // reaches -40 and is destroyed.
        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation,
        Quaternion.Euler(15, _thisTransform.eulerAngles.y, -25), Time.deltaTime * 0.7f);
        _thisTransform.Translate(Vector3.forward * Time.deltaTime * 7);
        if (_thisTransform.position.y <= -40)
        {
            Destroy(gameObject);
        }
    }


    //向前移动
    private void StartMove()
    {
        _thisTransform.tag = "Enemy";
        _boatState = BoatState.Shoot;
        // The off-screen check starts after 4 s and runs every second; shooting readiness is
        // polled every 0.5 s.
        InvokeRepeating("CheckOutScreen", 4, 1);
        InvokeRepeating("CheckShoot", 0, 0.5f);
    }

    //检查是否该开炮了
    private void CheckShoot()
    {
        Vector3 newPos = _mainCamera.WorldToScreenPoint(_thisTransform.position);
        // The top 30 pixels count as off screen, so firing is armed only once the boat is a little
        // way into view.
        if (newPos.y <= Screen.height - 30 && newPos.x <= Screen.width
            && newPos.y >= 0 && newPos.x >= 0)
        {
            CancelInvoke("CheckShoot");
            startShoot = true;
            stopShoot = false;
        }
    }

    //检查出屏幕
    private void CheckOutScreen()
    {
        Vector3 newPos = _mainCamera.WorldToScreenPoint(_thisTransform.position);
        if (newPos.x < 0 || newPos.x > Screen.width)
        {
            stopShoot = true;
        }
        // Only passing 20 pixels below the screen bottom destroys the boat; sideways exits only
        // stop firing.
        if (newPos.y <= -20)
        {
            CancelInvoke("CheckOutScreen");
            Destroy(gameObject);
        }
    }

    //移动
    private void Move()
    {
        if (_pathLength > _index)
        {
            _pathRotation = Quaternion.LookRotation(_pathArr[_index] - _thisTransform.position);
            _thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
            // Only the yaw turns toward the waypoint, eased by Time.deltaTime, so the boat turns
            // gradually and stays level.
            _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, _pathRotation.eulerAngles.y, 0), Time.deltaTime);

            // A waypoint counts as reached within moveSpeed units, about one second of travel, for
            // example 8 units at moveSpeed 8.
            if (Vector3.Distance(_thisTransform.position, _pathArr[_index]) <= moveSpeed)
            {
                _index++;
            }
        }
    }

    //生成子弹
    private IEnumerator InitBullet(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // With no player to aim at, this volley is skipped and the next one may be scheduled.
        if (PlaneMaster.Player == null)
        {
            startShoot = true;
            yield break;
        }
        if (bulletPrefab && !stopShoot)
        {
            if (muzzle.Length > 0)
            {
                muzzle[0].active = true;
            }
            // Each shot starts at its bullet position projected onto the player's height, keeping
            // the launch point over the same screen spot.
            Instantiate(bulletPrefab, CountTarget(bulletPos[0].position, true),
            bulletPos[0].rotation);
            if (muzzle.Length > 1)
            {
                muzzle[1].active = true;
            }
            Instantiate(bulletPrefab, CountTarget(bulletPos[1].position, true),
            bulletPos[1].rotation);

            startShoot = true;
        }
    }

    /// <summary>
    /// 设置基本数据
    /// </summary>
    /// <param name="award"></param>
    /// <param name="pathArr"></param>
    /// <param name="activity"></param>
    public void SetVariable(GameObject award, Transform[] pathArr, float activity)
    {
        _startActivity = activity;
        _award = award;
        // An empty path leaves _pathArr unset and _pathLength 0, so Move never moves the boat.
        _pathLength = pathArr.Length;
        if (_pathLength != 0)
        {
            _pathArr = new Vector3[_pathLength];
            for (int i = 0; i < _pathLength; i++)
            {
                _pathArr[i] = pathArr[i].position;
            }
        }
    }

    /// <summary>
    /// 炮筒朝向
    /// </summary>
    private void CannonRotate()
    {
        if (PlaneMaster.InspectState())
        {
            // The aim point is refreshed only once shelf 0 has turned to within 10 degrees of the
            // last target, on either side.
            if (Mathf.Abs(Mathf.DeltaAngle(cannonShelf[0].eulerAngles.y, cannonRotation.eulerAngles.y)) <= 10)
            {
                cannonRotation = Quaternion.LookRotation(CountTarget(cannonShelf[0].position, false) - cannonShelf[0].position);
                if (startShoot)
                {
                    // The volley fires 2 s after the aim is refreshed; startShoot stays false
                    // until InitBullet re-arms it.
                    StartCoroutine(InitBullet(2));
                    startShoot = false;
                }
            }
            for (int i = 0; i < cannonShelf.Length; i++)
            {
                // Every shelf turns to the yaw aimed from shelf 0, eased at rate 3.
                cannonShelf[i].rotation = Quaternion.Lerp(cannonShelf[i].rotation,
                Quaternion.Euler(0, cannonRotation.eulerAngles.y, 0), Time.deltaTime * 3);
            }
        }
    }

    #region 计算目标

    private Transform playerTransform = null;
    float CameraAndPlayerY = 0;
    float CameraAndWhoY = 0;
    Vector3 camreaPos;
    Vector3 playerPos;
    float playerDepth, whoDepth, playerWidth, whoWidth;
    /// <summary>
    /// The depth and width factors cancel out, leaving the ratio of the two heights below the
    /// camera. With up true, who slides along its camera ray down to the player's height: camera y
    /// 40, player y 20, who at y 0 and 10 to the camera's right gives 5 to the right at height 20.
    /// </summary>
    public Vector3 CountTarget(Vector3 who, bool up)
    {
        if (playerTransform == null)
        {
            // The player transform is looked up on the first call and reused afterwards.
            playerTransform = PlaneMaster.Player.transform;
        }
        camreaPos = _cameraTransform.position;
        playerPos = playerTransform.position;
        CameraAndPlayerY = camreaPos.y - playerPos.y;
        CameraAndWhoY = camreaPos.y - who.y;

        // Example: with the camera 20 above the player, playerDepth = 32.6 and playerWidth = 13.344.
        playerDepth = CameraAndPlayerY * 1.63f;
        whoDepth = CameraAndWhoY * 1.63f;
        playerWidth = CameraAndPlayerY * 0.6672f;
        whoWidth = CameraAndWhoY * 0.6672f;
        if (up)
        {
            pos = new Vector3((who.x - camreaPos.x) / whoWidth * playerWidth + camreaPos.x, playerPos.y,
            (who.z - camreaPos.z) / whoDepth * playerDepth + camreaPos.z);
        }
        else
        {
            // Here x and z are where the camera ray through the player crosses who's height, while
            // y stays the player's; CannonRotate uses only the yaw toward this point.
            pos = new Vector3((playerPos.x - camreaPos.x) / playerWidth * whoWidth + camreaPos.x, playerPos.y,
            (playerPos.z - camreaPos.z) / playerDepth * whoDepth + camreaPos.z);
        }

        return pos;
    }

    private Vector3 pos;

    #endregion
}
