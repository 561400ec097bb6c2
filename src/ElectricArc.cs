/*
 * An enemy electric shot that steers toward the player for its first t seconds and then flies
 * straight. On touching the player it stops, switches its ChangeTextrue child to the discharge
 * frames and deals Demage. It is removed when that animation reports AnimaEnd or when it leaves
 * the screen.
 */
using UnityEngine;

public class ElectricArc : MonoBehaviour
{
    //是否让子弹停止移动
    bool stopMove;
    //子弹初始生命周期
    public float t = 10;
    //造成的伤害
    public int Demage = 5;
    //追踪速度
    public float bulletSpeed = 20f;
    //放电动画
    public Transform shandian;
    private ChangeTextrue tex;
    private Transform _thisTransform;
    void Start()
    {
        tex = shandian.GetComponent<ChangeTextrue>();
        _thisTransform = transform;
    }

    void Update()
    {
        if (Master.gameState != GameState.Running)
            return;
        //使子弹向角色RunRun
        t -= Time.deltaTime;
        if (!stopMove)
        {
            // Steering needs a live player and remaining lifetime; the turn is eased at rate 2, so
            // the shot curves rather than snapping.
            if (PlaneMaster.InspectState() && t >= 0)
            {
                Quaternion _Roation = Quaternion.LookRotation(PlaneMaster.Player.transform.position - _thisTransform.position);
                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, _Roation, Time.deltaTime * 2);
            }
            _thisTransform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);
        }
        //打中目标就销毁这个子弹
        if (tex.AnimaEnd)
        {
            Destroy(gameObject);
        }
        float _worldToScreenPointX = Camera.mainCamera.WorldToScreenPoint(_thisTransform.position).x;
        float _worldToScreenPointY = Camera.mainCamera.WorldToScreenPoint(_thisTransform.position).y;
        if (_worldToScreenPointX < 0 || _worldToScreenPointY < 0
            || _worldToScreenPointX > Screen.width || _worldToScreenPointY > Screen.height)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            tex.StartAnima = true;
            stopMove = true;
            // Frame 3 starts the hit sequence, which ChangeTextrue plays to its end before this
            // shot is removed.
            tex.index = 3;


            PlaneMaster.ApplyDamage(Demage);
        }
    }

}
