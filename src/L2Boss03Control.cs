/*
 * Runs a sea boss as a state machine held in the static l2Boss3State, which L2Boss03Move and
 * L2Boss03Shoot also read and which L2Boss03Move changes. The boss waits in Static until a
 * countdown ends. L2Boss03Move then sails it along its path and switches it to State1. In State1
 * three hit blocks become targets, and in State2 the last three do. Each block's death sets off an
 * explosion and swaps in broken materials. When the final block dies, the boss drops awards, ends
 * the fight and sinks until it is destroyed. CountTarget maps a world point relative to the camera
 * and the player, and the shoot script uses it to place bullets.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(L2Boss03Move))]	//脚本依存 绑定L2Boss3Move脚本
[RequireComponent (typeof(L2Boss03Shoot))]	//脚本依存 绑定L2Boss3Shoot脚本
public class L2Boss03Control : MonoBehaviour {
	/// <summary>
	/// Static and sized 6, so it is shared by every instance and CollisionCube and BossBlood may
	/// hold at most six entries.
	/// </summary>
	public static BoxCollision[] boxCollisionScript = new BoxCollision[6];	//boss 碰撞块脚本 BoxCollision脚本上挂的
	public Transform[] CollisionCube;	//boss 碰撞块
	public float[] BossBlood;	//boss 各个碰撞块 各个的血量
	public Transform[] awardPrefab;	//boss 礼品物体
	public Material BrokenMaterial;	//boss 破碎材质
	public GameObject[] BossBroken;	//boss 破碎对象
	public GameObject[] ExplodeParticle;	//爆炸效果对象
	public Transform[] spray;	//boss 划水对象
	
	public static L2Boss3State l2Boss3State = L2Boss3State.Static;	//boss生命状态 静止

	private Transform _thisTransform;	//boss的位置对象
	private Camera _mainCamera;	//镜头
	private float _fieldOfView;	//视野		
	private float _aspect;	//高宽比
	private Transform _cameraTransform;	//相机位置	
	private Animation _bossAnima;	//boss动画组件
	public float startMoveTime = 30f;	//boss开始移动时间 静止状态下的时间
	/// <summary>
	/// One flag per hit block, set on that block's first frame as Dead so its explosion and
	/// material swap run only once.
	/// </summary>
	private bool[] InitExplodeOne = new bool[6];	//初始爆炸	
	private float bloodScale = 1f;	//血量缩放

	void Start () {
		l2Boss3State = L2Boss3State.Static;	//startmove set false
		_mainCamera = Camera.main;	//获取镜头
		_fieldOfView = _mainCamera.fieldOfView;
		_aspect = _mainCamera.aspect;
		_cameraTransform = _mainCamera.transform;
		_thisTransform = transform;
		_thisTransform.GetComponent<L2Boss03Move>().enabled = true;	//脚本组件 L2Boss3Move
		_thisTransform.GetComponent<L2Boss03Shoot>().enabled = true;	//脚本组件 L2Boss3Shoot
		
		_bossAnima = _thisTransform.GetComponentInChildren<Animation>();	//获取动画组件
		_bossAnima.Play ("idle0");	//idle0
		// The two idle clips go on separate layers so that later playing "idle" with StopSameLayer
		// stops only clips on layer 1.
		_bossAnima["idle"].layer = 1;
		_bossAnima["idle0"].layer = 2;
		
		// Each block's max health is its BossBlood entry times the global scale, so BossBlood
		// needs at least as many entries as CollisionCube.
		for(int i=0; i<CollisionCube.Length; i++) {
			boxCollisionScript[i] = CollisionCube[i].GetComponent<BoxCollision>();	//脚本名为BoxCollision
			boxCollisionScript[i].maxBlood = BossBlood[i] * InfinitLevelNpcCreate.GetBloodScale();	//最大血量计算
			boxCollisionScript[i].enabled = true;	
		}
	}
	
	void Update () {
	if(Master.gameState != GameState.Running) {
		return;
	}
	
		switch(l2Boss3State) {
		case L2Boss3State.Static:
			// Counts down from startMoveTime seconds (30 by default) of running game time, since
			// paused frames return early above.
			startMoveTime -= Time.deltaTime;	//减去当前世界定时器时间
			if(startMoveTime <= 0) {	//将boss的划水效果激活,开始移动
				l2Boss3State = L2Boss3State.StartMove;
				for(int i=0; i<spray.Length; i++) {
					spray[i].particleEmitter.emit = true;
				}
			}
			break;
			
		// Nothing to do here: L2Boss03Move steers the boss along its path and moves it to State1
		// when the path ends.
		case L2Boss3State.StartMove:
			break;
			
		case L2Boss3State.Dead:
			BossSink();
			for(int i=0; i<spray.Length; i++) {
				spray[i].particleEmitter.emit = false;
			}
			break;
			
		case L2Boss3State.State1:
			// Only blocks 0 to 2 are made targetable in this phase, and only while they are still
			// Untagged, so a block already marked Dead keeps that tag.
			for(int i=0; i<3; i++) {	//boss的碰撞块 1 2 3
				if(CollisionCube[i].tag == "Untagged") {
					CollisionCube[i].tag = "Enemy";
				}
			}
			if(CollisionCube[0].tag == "Dead" && !InitExplodeOne[0]) {
				InitExplodeOne[0] = true;
				Instantiate(ExplodeParticle[0], CollisionCube[0].position, CollisionCube[0].rotation);
				BossBroken[0].renderer.material = BrokenMaterial;
				BossBroken[1].renderer.material = BrokenMaterial;
			}
			if(CollisionCube[1].tag == "Dead" && !InitExplodeOne[1]) {
				InitExplodeOne[1] = true;
				Instantiate(ExplodeParticle[0], CollisionCube[1].position, CollisionCube[1].rotation);
				BossBroken[2].renderer.material = BrokenMaterial;
				BossBroken[3].renderer.material = BrokenMaterial;
			}
			if(CollisionCube[2].tag == "Dead" && !InitExplodeOne[2]) {
				InitExplodeOne[2] = true;
				Instantiate(ExplodeParticle[0], CollisionCube[2].position, CollisionCube[2].rotation);
				BossBroken[4].renderer.material = BrokenMaterial;
				BossBroken[5].renderer.material = BrokenMaterial;
			}
			
			// All three front blocks dead moves the fight to State2 and switches the animation to
			// "idle".
			if(CollisionCube[0].tag == "Dead" && CollisionCube[1].tag == "Dead" && CollisionCube[2].tag == "Dead") {
				_bossAnima.Play("idle", PlayMode.StopSameLayer);
				BossBroken[9].renderer.material = BrokenMaterial;
				l2Boss3State = L2Boss3State.State2;
			}
			break;
			
		case L2Boss3State.State2:
			// Only blocks 3 and 4 are made targetable here, and block 5 is tagged Enemy further
			// down once both of them are dead.
			for(int i=3; i<5; i++) {	//boss的碰撞块 4 5 
				if(CollisionCube[i].tag == "Untagged") {
					CollisionCube[i].tag = "Enemy";
				}
			}
			if(CollisionCube[3].tag == "Dead" && !InitExplodeOne[3]) {
				InitExplodeOne[3] = true;
				Instantiate(ExplodeParticle[0], CollisionCube[3].position, CollisionCube[3].rotation);
				BossBroken[6].renderer.material = BrokenMaterial;
			}
			if(CollisionCube[4].tag == "Dead" && !InitExplodeOne[4]) {
				InitExplodeOne[4] = true;
				Instantiate(ExplodeParticle[0], CollisionCube[4].position, CollisionCube[4].rotation);
				BossBroken[7].renderer.material = BrokenMaterial;
			}
			// Block 5's death ends the fight: explosions, the Dead state, stopped animation, end
			// of boss music and awards all happen in this one frame.
			if(CollisionCube[5].tag == "Dead" && !InitExplodeOne[5]) {
				InitExplodeOne[5] = true;
				Instantiate(ExplodeParticle[0], CollisionCube[5].position, CollisionCube[5].rotation);
				BossBroken[8].renderer.material = BrokenMaterial;
				
				StartCoroutine("explodeParticlesInstan");	//协同程序
				l2Boss3State = L2Boss3State.Dead;
				_bossAnima.Stop ();	//动画停止
				GameObject.FindWithTag("Manager").GetComponent<SoundBackground>().BossWarEnd();	//boss战结束
				InsAward();	//礼品实例化
				
				// Outside infinity mode the manager ends the level, and in infinity mode the
				// player gets 1000 points and the spawner is told the boss is gone.
				if(!PlaneMaster.isInfinity) {	//不存在无尽模式
					GameObject.FindWithTag("Manager").SendMessage("LevelOver");
				} else {
					PlaneMaster.TotalScores += 1000;
					InfinitLevelNpcCreate.self.OnBossDestroyed();
				}
			}
			
			if(CollisionCube[3].tag == "Dead" && CollisionCube[4].tag == "Dead" && CollisionCube[5].tag == "Untagged") {
				CollisionCube[5].tag = "Enemy";
			}
			break;
		}
	}
	
	IEnumerator explodeParticlesInstan() {	//爆炸效果协程
		// Starts after 0.1 s and repeats every 0.05 s until cancelled at 2.5 s, which gives
		// roughly 49 explosions.
		InvokeRepeating("explodeParticlesInstan1", 0.1f, 0.05f);
		yield return new WaitForSeconds (2.5f);
		CancelInvoke ("explodeParticlesInstan1");	//关闭那个方法
	}
	
	void explodeParticlesInstan1() {
		// Offsets are random within ±10 on x and y and 0 to 15 on z around the boss.
		Instantiate(ExplodeParticle[0], _thisTransform.position+new Vector3(Random.Range (-10f, 10f),Random.Range (-10f, 10f),Random.Range (0, 15f)), _thisTransform.rotation);
		//在boss的位置上,实例化 爆炸效果对象 带范围 位置 
	}
	
	void InsAward() {
		Vector3 dropPos = CountTarget(_thisTransform.position, true);	//返回boss的世界坐标点
		int awardLength = awardPrefab.Length;	//礼品对象数量
		for(int i=0; i<awardLength; i++) {
			// Each award lands at the projected point plus a random 0 to 3 units on x and z.
			Instantiate(awardPrefab[i], dropPos+new Vector3(Random.value*3, 0, Random.value*3), _thisTransform.rotation);	//实例化礼品对象 ,随机的值x,0,随机z
		}
	}
	
	void BossSink() {
		// Each frame eases the roll toward (20, 0, -40) and moves forward 6 units per second in
		// local space, so the hull tips and drops until y reaches -40.
		_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(20, 0, -40), Time.deltaTime*0.7f);	//旋转boss自己
		_thisTransform.Translate(Vector3.forward*Time.deltaTime*6);
		if(_thisTransform.position.y <= -40) {
			Destroy(_thisTransform.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Trigger") {
			// Turns this component back on when it touches a collider tagged Trigger.
			enabled = true;
		}
	}
	
	public Vector3 CountTarget(Vector3 who, bool up) {	//返回世界坐标点 who点 向上布尔值
		// With no player (the last life lost), the point stays where it is.
		if(PlaneMaster.Player == null) {
			return who;
		}
		Vector3 projected;
		Vector3 cameraPos = _cameraTransform.position;	//相机位置
		Vector3 playerPos = PlaneMaster.Player.transform.position;	//玩家位置

		float tagertX = cameraPos.x;
		float tagertY = cameraPos.y;
		float tagertZ = cameraPos.z;
		
		float sourceX = playerPos.x;
		float sourceY = playerPos.y;
		float sourceZ = playerPos.z;
		
		// The s values use the camera-to-player height difference and the h values the
		// camera-to-point one, each truncated to int before scaling.
		float sHeight = (int)(tagertY-sourceY)*Mathf.Tan(_fieldOfView*0.017f);	
		float hHeight = (int)(tagertY-who.y)*Mathf.Tan(_fieldOfView*0.017f);	
		float sWidth = (int)(tagertY-sourceY)*_aspect;
		float hWidth = (int)(tagertY-who.y)*_aspect;
 
		// With up, the tan and aspect factors cancel, so x' = camX + (x - camX) × sDist/hDist, and
		// the same holds for z. For example, camera y 100, player y 70 and point y 40 give a ratio
		// of 30/60 = 0.5, so a point 20 units right of the camera maps to 10. The y value is
		// always 70.
		if(up) {
			projected = new Vector3((who.x-tagertX)/hWidth*sWidth+tagertX, 70, (who.z-tagertZ)/hHeight*sHeight+tagertZ);
		} else {
			// Without up, the player's offset from the camera is scaled by the inverse ratio
			// hDist/sDist.
			projected = new Vector3((sourceX-tagertX)/sWidth*hWidth+tagertX, 70, (sourceZ-tagertZ)/sHeight*hHeight+tagertZ);
		}
		return projected;
	}

	public enum L2Boss3State {
		Static,	
		StartMove,
		State1,
		State2,
		Dead,
	}
}
