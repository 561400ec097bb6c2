/*
 * A level boss that sits still for startTime seconds, then travels a loop of pos waypoints while
 * its turret turns toward the player, firing in one of two patterns chosen by remaining health.
 * ApplyDamage lowers maxBlood as current health. Once at half health it switches, one time, from
 * Shoot1 to Shoot2. At zero it starts the death explosions and marks the boss Dead. The next
 * Running Update then drops awards, sets both minTank scripts to Dead, sends LevelOver and
 * disables the component. CountTarget projects spawn and aim points between heights through the
 * main camera, so each shot appears where its barrel is seen on screen.
 */
using UnityEngine;
using System.Collections;

public class L2_Boss01 : MonoBehaviour
{
    //状态
    private L2Boss01State _l2Boss01State;
    private ShootState _shootState;
    //控件
    private Transform _thisTransform;
    // 射击
    public float[] intervalTime;
	public float[] intervalTime1;
	public float[] intervalTime2;
	public float intervalTime3;
	// 攻击时间
	private float ShootTime;
	
    //摧毁时的子弹孔
    public Material brokenMat;
    //指向位置
    public Transform[] pos;
    //爆炸后    
    public GameObject explodeParticles;
    public GameObject particle_Somking;
    //子弹
    public GameObject bulletPrefab;

    public GameObject guidedPrefab;
    public GameObject guidedPrefab1;
    //摄像机相关
    private Camera _mainCamera;

    private float _fieldOfView;
    private float _aspect;

    private Transform _cameraTransform;

    //自爆后烟的transform
    private GameObject _smoking;
    //爆炸特效
    public GameObject explodeSoundEffect;
    //奖励预设
    public Transform[] awardPrefab;
    // 特效减速控制
    private MaterialFlash flash;

    //位置坐标
    public float skidWaitTime = 1f;
    //最大生命
    public float maxBlood = 200;
    //开始时间
    public float startTime = 10;

    //最大生命一半
    private float maxBloodHalf = 1F;

    /// <summary>
    /// Current waypoint in pos, wrapped back to 0 by Move after the last one.
    /// </summary>
    private int posIndex;

    //射击
    public Transform[] bulletpos;
    public Transform rotationpos;

    private int index = 0;
    private int index1 = 0;
    private int index2 = 0;
    /// <summary>
    /// Last fire time per pattern: slot 0 for Shoot1, 1 for Shoot2, 2 for Shoot4, 3 for Shoot3.
    /// </summary>
    private float[] _Currenttime = new float[4];
    //模拟枪管闪烁
    public GameObject[] muzzle;

    public GameObject[] BrokenObj;

    // 1 种类型状态
    private bool _isChange = true;

    /// <summary>
    /// Volley directions captured at the start of a volley. Shoot1 uses slot 0; Shoot2 uses both
    /// slots and overwrites slot 0 too.
    /// </summary>
    private Quaternion[] Angle = new Quaternion[2];
    //获取角度
    private bool getAngle = true;
    private bool getAngle1 = true;

    /// <summary>
    /// Static, so shared by every instance. On death, Update marks each script Dead only where the
    /// matching minTank slot is non-null.
    /// </summary>
    public static Transform[] minTank = new Transform[2];
    public static NpcTank[] minTankAttScript = new NpcTank[2];

    // Use this for initialization
    void Start()
    {
        maxBloodHalf = maxBlood * 0.5f;
        _mainCamera = Camera.main;
        _fieldOfView = _mainCamera.fieldOfView;
        _aspect = _mainCamera.aspect;
        _cameraTransform = _mainCamera.transform;

        _thisTransform = transform;
        flash = _thisTransform.GetComponent<MaterialFlash>();
         // Starts the boss music as soon as the boss exists, before it leaves the Static state.
         GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarBegin();

    }
    // 伤害
    void ApplyDamage(int damage)
    {

        maxBlood -= damage;
        flash.Flash();
        // The _isChange guard keeps later hits below half health from resetting ShootTime and the
        // angle capture again.
        if (maxBlood <= maxBloodHalf && _isChange)
        {
            _isChange = false;
            getAngle = true;
            ShootTime = 8f;
            _shootState = ShootState.Shoot2;
           
        }

        // The Dead state makes this block run once, whatever damage lands after death.
        if (maxBlood <= 0 && _l2Boss01State != L2Boss01State.Dead)
        {
            //声音
            GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();
            
            //1摧毁之后爆炸
            Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
            // Kept so InsAward can turn on its emitter once the awards drop.
            _smoking = (GameObject)Instantiate(explodeParticles, _thisTransform.position + new Vector3(0, 10f, 0), Quaternion.identity);
            //2自身的gameobject消失
            _l2Boss01State = L2Boss01State.Dead;
            BrokenMatAnim();
            //3增加标记
            _thisTransform.tag = "Dead";
            //连续爆炸
            StartCoroutine("explodeParticlesInstan");
        }
    }
	//在区间内 瞬间生成制定数目的爆炸特效
	IEnumerator explodeParticlesInstan()
	{ 
		// First call after 0.1 s, then one every 0.05 s, until cancelled at 2.5 s: about 48 random
		// explosions.
		InvokeRepeating("explodeParticlesInstan1", 0.1f, 0.05f); 
		yield return new WaitForSeconds(2.5f);
		CancelInvoke("explodeParticlesInstan1");
	} 
	
	//在区间内 瞬间生成制定数目的爆炸特效
	void explodeParticlesInstan1()
	{
            // Spread is ±10 on x and y and 0 to 15 on z around the boss.
            Instantiate(explodeParticles, _thisTransform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(0f, 15f)),
                _thisTransform.rotation);
	} 

    /// <summary>
    /// Each award is placed at the boss's position projected to the player's height, with a random
    /// 0 to 3 unit offset on x and z. It then relies on _smoking, which is set only in the death
    /// branch of ApplyDamage, the only place the Dead state is entered.
    /// </summary>
    void InsAward()
    {
        Vector3 pos = CountTarget(_thisTransform.position, true);
        for (int i = 0, max = awardPrefab.Length; i < max; i++)
        {
            Instantiate(awardPrefab[i], pos + new Vector3(Random.value * 3, 0, Random.value * 3), _thisTransform.rotation);
        }
        _smoking.transform.particleEmitter.emit = true;
    }

    /// <summary>
    /// Swaps each broken part to brokenMat and enables and starts its ChangeTextrue animation.
    /// </summary>
    void BrokenMatAnim()
    {
        for (int i = 0; i < BrokenObj.Length; i++)
        {
            BrokenObj[i].renderer.material = brokenMat;
            ChangeTextrue bossTextrue=BrokenObj[i].transform.GetComponent<ChangeTextrue>();
            // Each BrokenObj must carry a ChangeTextrue component; if it is missing, the lookup
            // returns null and this line throws.
            bossTextrue.enabled=true;
            bossTextrue.StartAnima=true;
        }

    }

    //更新
    void Update()
    {
        // Any state other than Running freezes the boss, including the death wrap-up.
        switch(Master.gameState)
        {
            case GameState.Running:
                break;
            default:
                return;
        }
        //  死亡
        if (_l2Boss01State == L2Boss01State.Dead)
        {
            if (minTank[0] != null)
            {
                minTankAttScript[0]._tankState = NpcTank.TankState.Dead;
            }
            if (minTank[1] != null)
            {
                minTankAttScript[1]._tankState = NpcTank.TankState.Dead;
            }
            //掉落物品
            InsAward();
            //通关
            GameObject.FindWithTag("Manager").SendMessage("LevelOver");
            enabled = false;
            return;
        }
        // Counts startTime down in Running time only, then starts moving.
        if (_l2Boss01State == L2Boss01State.Static)
        {
            startTime -= Time.deltaTime;

              if (startTime <= 0)
                 _l2Boss01State = L2Boss01State.Move;            
        }
        else if (_l2Boss01State == L2Boss01State.Move)
        {
            Move();
			// ShootTime starts at 0, so the first 10 seconds of movement are silent.
			if (ShootTime <= 10f)
            // 延迟出现攻击
            {
                ShootTime += Time.deltaTime;
                return;
            }
            // The tag changes only while it is still "Untagged", so a "Dead" tag is never
            // overwritten.
            if (_thisTransform.tag == "Untagged")
                _thisTransform.tag = "Enemy";
            // 攻击模式1
            if (_shootState == ShootState.Shoot1)
            {
                // Phase 1 fires the paired cannons and the aimed missiles; phase 2 adds the
                // fanning cannons and the guided shot.
                Shoot1();
                Shoot4();
            }
            // 攻击模式2
            else if (_shootState == ShootState.Shoot2)
            {
                Shoot2();
                Shoot3();
                Shoot4();
            }
        }
    }

    /// <summary>
    /// Turns toward the current waypoint at a rate of Time.deltaTime and moves along local forward
    /// at 3/cos(target yaw) units per second. For example, a yaw of 0° gives 3, and a yaw of 60°
    /// gives 6.
    /// </summary>
    void Move()
    {
        if (pos.Length > posIndex)
        {
            Quaternion _lateAngle = Quaternion.LookRotation(pos[posIndex].position - _thisTransform.position,Vector3.up);
            _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(new Vector3(0, _lateAngle.eulerAngles.y, 0)), Time.deltaTime);
            _thisTransform.Translate(Vector3.forward * Time.deltaTime * (3 / Mathf.Cos(_lateAngle.eulerAngles.y * Mathf.PI / 180)));

            // Only the z distance counts, so a waypoint is passed once the boss is within 10 units
            // of it in z.
            if (Mathf.Abs(_thisTransform.position.z - pos[posIndex].position.z) <= 10)
                posIndex++;
        }
        else
        {
            // On the frame that wraps back to 0, the boss does not move.
            posIndex = 0;
        }
        //转向  
        Rotation();
    }

    /// <summary>
    /// Each step waits intervalTime[index]. Steps 0 to 2 fire one bullet from each of bulletpos[0]
    /// and bulletpos[1], all along the direction captured at step 0. Step 3 fires nothing, resets
    /// index through -1 to 0, and re-arms the capture, so a volley is three pairs and then a silent
    /// gap.
    /// </summary>
    void Shoot1()
    {
        if (_Currenttime[0] + intervalTime[index] <= Time.time && PlaneMaster.Player)
        {
            if (getAngle)
            {
                getAngle = false;
                Angle[0] = Quaternion.Euler(rotationpos.eulerAngles.x, rotationpos.eulerAngles.y, rotationpos.eulerAngles.z);
            }

            if (index < 3)
            {
                for (int i = 0; i < 2; i++)
                {
                    Vector3 pos = CountTarget(bulletpos[i].position, true);
                    Instantiate(bulletPrefab, pos, Angle[0]);
                    muzzle[0].active = true;
                    muzzle[1].active = true;
                }


            }
            else
            {
                getAngle = true;
                index = -1;
            }
            index++;
            _Currenttime[0] = Time.time;
        }
    }
    /// <summary>
    /// Each step fires from bulletpos[0] and bulletpos[1], then turns the left direction +20° and
    /// the right one −20°, so the shots fan apart. With five intervals, each side fires at 0, 20,
    /// 40 and 60° from the captured yaw; the last step is silent and resets the pattern.
    /// </summary>
    void Shoot2()
    {
        if (_Currenttime[1] + intervalTime1[index1] <= Time.time && PlaneMaster.Player)
        {
            if (getAngle1)
            {
                getAngle1 = false;
                // Roll is dropped; only pitch and yaw are kept from each barrel.
                Angle[0] = Quaternion.Euler(bulletpos[0].eulerAngles.x, bulletpos[0].eulerAngles.y, 0);
                Angle[1] = Quaternion.Euler(bulletpos[1].eulerAngles.x, bulletpos[1].eulerAngles.y, 0);
            }
            if (index1 < intervalTime1.Length - 1)
            {
                Vector3 pos = CountTarget(bulletpos[0].position, true);
                muzzle[0].active = true;
                Instantiate(bulletPrefab, pos, Angle[0]);
                Angle[0] = Quaternion.Euler(Angle[0].eulerAngles.x, Angle[0].eulerAngles.y + 20, Angle[0].eulerAngles.z);


                Vector3 pos1 = CountTarget(bulletpos[1].position, true);

                muzzle[1].active = true;
                Instantiate(bulletPrefab, pos1, Angle[1]);
                Angle[1] = Quaternion.Euler(Angle[1].eulerAngles.x, Angle[1].eulerAngles.y - 20, Angle[1].eulerAngles.z);


            }
            else
            {
                getAngle1 = true;
                index1 = -1;
            }
            index1++;
            _Currenttime[1] = Time.time;
        }
    }

    /// <summary>
    /// Fires on a fixed interval, using the barrel's own rotation rather than aiming.
    /// </summary>
    void Shoot3()
    {
        if (intervalTime3 + _Currenttime[3] <= Time.time && PlaneMaster.Player)
        {
            _Currenttime[3] = Time.time;
            Vector3 pos = CountTarget(bulletpos[2].position, true);
            Instantiate(guidedPrefab, pos, bulletpos[2].rotation);
        }
    }

    /// <summary>
    /// Steps like Shoot1, but fires intervalTime2.Length − 1 missiles per cycle, each turned to
    /// face the player at the moment it spawns.
    /// </summary>
    void Shoot4()
    {
        if (_Currenttime[2] + intervalTime2[index2] <= Time.time && PlaneMaster.Player)
        {
            if(index2<intervalTime2.Length-1)
            {
                Vector3 pos = CountTarget(bulletpos[3].position, true);
                GameObject guided =(GameObject)Instantiate(guidedPrefab1, pos, rotationpos.rotation);
                guided.transform.LookAt(PlaneMaster.Player.transform.position);
            }
            else
            {
                index2=-1;
            }
            index2++;
            _Currenttime[2] = Time.time;
        }
    }

    //转向
    void Rotation()
    {

        // The turret yaw eases toward the player's position projected to the turret's height.
        // Pitch follows the hull, and roll is zero.
        if (PlaneMaster.InspectState())
        {
          
            Quaternion _lateAngle = Quaternion.LookRotation((CountTarget(rotationpos.position, false)) - rotationpos.position);
            rotationpos.rotation = Quaternion.Lerp(rotationpos.rotation, Quaternion.Euler(_thisTransform.eulerAngles.x, _lateAngle.eulerAngles.y, 0), Time.deltaTime*1.3f);
        }

    }
    /*计算坐标*/
	//bool true计算the defenders 位置 false计算the fighter 
	Vector3 CountTarget(Vector3 who,bool up)
	{
		Vector3 targetPositon;
        Vector3 carmaPos = _cameraTransform.position;
        Vector3 playerPos = PlaneMaster.Player.transform.position;

        float carmaPosX = carmaPos.x;
        float carmaPosY = carmaPos.y;
        float carmaPosZ = carmaPos.z;

        float playerPosX = playerPos.x;
        float playerPosY = playerPos.y;
        float playerPosZ = playerPos.z;

        // The height differences are truncated to whole units before scaling, and 0.017 turns the
        // field of view from degrees to roughly radians.
        float countaryPlayer_PlayerPosY_CosField = (int)(carmaPosY - playerPosY) * Mathf.Tan(_fieldOfView * 0.017f);/*ControlY*/
        float countaryWho_PlayerPosY_CosField = (int)(carmaPosY - who.y) * Mathf.Tan(_fieldOfView * 0.017f);

        float countaryPlayer_PlayerPosY_Aspect = (int)(carmaPosY - playerPosY) * _aspect;
        float countaryWho_PlayerPosY_Aspect = (int)(carmaPosY - who.y) * _aspect;
        

		if(up)
		targetPositon=new Vector3((who.x-carmaPosX)/countaryWho_PlayerPosY_Aspect*countaryPlayer_PlayerPosY_Aspect+carmaPosX,70,
                                  (who.z-carmaPosZ)/countaryWho_PlayerPosY_CosField*countaryPlayer_PlayerPosY_CosField+carmaPosZ);
        else
            targetPositon = new Vector3((playerPosX - carmaPosX) / countaryPlayer_PlayerPosY_Aspect * countaryWho_PlayerPosY_Aspect + carmaPosX, 70,
                                      (playerPosZ - carmaPosZ) / countaryPlayer_PlayerPosY_CosField * countaryWho_PlayerPosY_CosField + carmaPosZ);
		return targetPositon;
		
	}

    /// <summary>
    /// Any "Trigger"-tagged collider switches the component back on.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Trigger")
        {
            enabled = true;
        }

    }



    //枚举是BOOS的两种状态
    private enum L2Boss01State
    {
        Static, // 静止状态
        Move, // 移动状态
        Dead // 死亡状态
    }

    //两种攻击方式
    private enum ShootState
    {
        Shoot1,
        Shoot2
    }


}
