/*
 * An enemy ship built from sections: each colliderCube is a damageable part, paired by index with
 * a body renderer and an Attack component. It follows its path while a state machine runs Init,
 * ShootWait, Shoot, Dead and Down. After startShootTime the sections are tagged Enemy, and
 * CheckOnePos turns each section's Attack on only while that section is on screen. When a
 * section's tag turns Dead it drops an award; once none is left tagged Enemy, the ship scores,
 * drops its final award and sinks out of view.
 */
using UnityEngine;

public class NpcShip : MonoBehaviour
{

    /// <summary>
    /// 击败获得分数
    /// </summary>
    public int scores = 10;
    /// <summary>
    /// 游戏开始后会移动到攻击位置
    /// </summary>
    public float startShootTime;
    /// <summary>
    /// 屏幕进入速度
    /// </summary>
    public float screenInSpeed = 5;


    public GameObject[] award;

    public Transform[] path;

    public Transform[] body;

    public Transform[] colliderCube;
    /// <summary>
    /// Count of sections already destroyed; it is compared with colliderCube.Length - 1 to spot the
    /// last one, which skips the per-section award.
    /// </summary>
    private int _brokenBodyNum;

    private Vector3[] _pathVec3;
    private int _index;
    private int _pathLength;
    private Quaternion _pathRotation;


    #region 状态机
    private enum ShipState
    {
        Init,
        Move,
        ShootWait,
        Shoot,
        Dead,
        Down,
    }

    /// <summary>
    /// Starts at Init, the enum default; Update only moves it forward, so the ship never returns to
    /// an earlier state.
    /// </summary>
    private ShipState _shipState;

    #endregion

    #region 组件

    private Attack[] attackScript;
    private BoxCollision[] _boxCollisionScript;
    private Transform _thisTransform;

    #endregion

    private void Start()
    {
        _thisTransform = transform;
        if (path.Length > 0)
        {
            _pathLength = path.Length;
            _pathVec3 = new Vector3[_pathLength];
            for (int i = 0; i < _pathLength; i++)
            {
                _pathVec3[i] = path[i].position;
            }
            // The ship starts out facing its first waypoint in yaw, keeping its pitch and roll.
            _pathRotation = Quaternion.LookRotation(_pathVec3[0] - _thisTransform.position);
            _thisTransform.rotation = Quaternion.Euler(_thisTransform.eulerAngles.x, _pathRotation.eulerAngles.y, _thisTransform.eulerAngles.z);
        }

        for (int i = 0; i < body.Length; i++)
        {
            body[i].renderer.enabled = true;
        }
        // Only a ship with sections counts as an enemy and gets the collision and attack lookups;
        // attackScript[i] is used as the attack of colliderCube[i] by order.
        if (colliderCube.Length > 0)
        {
            UIManager.AddEnemyCount();
            _boxCollisionScript = new BoxCollision[colliderCube.Length];
            for (int i = 0; i < colliderCube.Length; i++)
            {
                _boxCollisionScript[i] = colliderCube[i].GetComponent<BoxCollision>();
            }
            attackScript = _thisTransform.GetComponents<Attack>();
        }
    }

    private void Update()
    {
        if (Master.gameState != GameState.Running)
            return;
        // The ship follows its path in ShootWait and Shoot and stands still while dying or
        // sinking.
        if (_shipState != ShipState.Dead && _shipState != ShipState.Init && _shipState != ShipState.Down)
        {
            Move();
        }
        switch (_shipState)
        {
            case ShipState.Init:
                _shipState = ShipState.ShootWait;
                break;
            case ShipState.ShootWait:
                startShootTime -= Time.deltaTime;
                if (startShootTime <= 0)
                {
                    _shipState = ShipState.Shoot;
                    for (int i = 0; i < colliderCube.Length; i++)
                    {
                        // Sections become targetable only now, and CheckOnePos starts handling
                        // their attacks every 0.5 s.
                        InvokeRepeating("CheckOnePos", 0, 0.5f);
                        colliderCube[i].tag = "Enemy";
                    }
                }
                break;
            case ShipState.Shoot:
                //做掉落物体
                for (int i = 0; i < colliderCube.Length; i++)
                {
                    if (colliderCube[i] != null && colliderCube[i].tag == "Dead")
                    {
                        colliderCube[i] = null;
                        attackScript[i].enabled = false;
                        // With three sections, the first two destroyed each drop award[0] at
                        // counts 0 and 1; the third, at count 2, drops nothing, because the Dead
                        // state drops award[1].
                        if (_brokenBodyNum != colliderCube.Length - 1)
                        {
                            Instantiate(award[0], Attack.CountTarget(body[i].position, true), Quaternion.identity);
                        }
                        _brokenBodyNum++;
                    }
                }
                // Any section still tagged Enemy ends this Update early; a ship with no sections
                // goes straight to Dead.
                for (int i = 0; i < colliderCube.Length; i++)
                {
                    if (colliderCube[i] != null && colliderCube[i].tag == "Enemy")
                    {
                        return;
                    }
                }
                _shipState = ShipState.Dead;
                break;
            case ShipState.Dead:
                // The last body entry is darkened as the wreck.
                body[body.Length - 1].renderer.material.SetColor("_Color",
                new Color(0.3f, 0.3f, 0.3f, 1));
                // A ship without collider cubes was never an enemy: it sinks with no award or score.
                if (colliderCube.Length > 0)
                {
                    Instantiate(award[1], Attack.CountTarget(_thisTransform.position, true), Quaternion.identity);
                    //加分
                    PlaneMaster.AddScores(scores);
                    UIManager.AddDestroyCount();
                }
                _shipState = ShipState.Down;
                break;
            case ShipState.Down:
                // Smoke is switched off every frame while the ship sinks at 3 per second, drifts
                // forward and slowly tilts toward 20 degrees of pitch, until it is destroyed at y
                // -30 or lower.
                for (int i = 0; i < colliderCube.Length; i++)
                {
                    _boxCollisionScript[i].smoking.particleEmitter.emit = false;
                }
                _thisTransform.Translate(Vector3.down * Time.deltaTime * 3);
                _thisTransform.Translate(Vector3.forward * Time.deltaTime * screenInSpeed);
                _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation,
                Quaternion.Euler(20, _thisTransform.eulerAngles.y, _thisTransform.eulerAngles.z), Time.deltaTime * 0.1f);
                if (_thisTransform.position.y <= -30)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Screen position of the last section checked, kept between calls.
    /// </summary>
    Vector3 pos;
    private void CheckOnePos()
    {
        for (int i = 0; i < colliderCube.Length; i++)
        {
            if (colliderCube[i] != null)
            {
                pos = Camera.main.WorldToScreenPoint(colliderCube[i].position);
                // A live section on screen gets its Attack enabled and one off screen gets it
                // disabled; sections not tagged Enemy are left alone.
                if (pos.x > 0 && pos.x < Screen.width && pos.y > 0 && pos.y < Screen.height)
                {
                    if (colliderCube[i].tag == "Enemy")
                    {
                        attackScript[i].enabled = true;
                    }
                }
                else if (colliderCube[i].tag == "Enemy")
                {
                    attackScript[i].enabled = false;
                }
                // The ship is destroyed once its last section is more than half a screen below the
                // bottom, for example at y -540 or lower on a 1080-pixel screen.
                if (i == colliderCube.Length - 1)
                {
                    if (pos.y <= -Screen.height * 0.5f)
                    {
                        Destroy(gameObject);
                    }
                }
            }
            // A destroyed last section leaves the check to the last live one's position.
            else if (i == colliderCube.Length - 1 && pos.y <= -Screen.height * 0.5f)
            {
                Destroy(gameObject);
            }
        }
    }

    private void Move()
    {
        if (_pathLength > _index)
        {
            _pathRotation = Quaternion.LookRotation(_pathVec3[_index] - _thisTransform.position);
            _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(_thisTransform.eulerAngles.x,
            _pathRotation.eulerAngles.y, _thisTransform.eulerAngles.z), Time.deltaTime);
            _thisTransform.Translate(Vector3.forward * Time.deltaTime * screenInSpeed);
            // A waypoint counts as reached within screenInSpeed units, so faster ships switch
            // waypoints from farther away.
            if (Vector3.Distance(_thisTransform.position, _pathVec3[_index]) <= screenInSpeed)
            {
                _index++;
            }
        }
    }
}
