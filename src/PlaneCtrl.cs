/*
 * Drives the player plane each frame from Master.gameState and PlaneMaster.planeState. It flies
 * the plane in, steers it toward a touch point, blinks it while invincible, and plays a crash that
 * ends in a respawn or the buy-a-life screen. Steering takes the gap between the touch target and
 * the plane's screen position and turns it into movement along the parent's right axis and the
 * plane's forward axis, plus a bank roll. The timed phases share _countTime and _flickerFrame, and
 * each phase resets them when it hands over to the next state.
 */
using UnityEngine;

public class PlaneCtrl : MonoBehaviour {

	private Transform thisTransform;
	private float _rotateSpeed;
	public  float moveSpeed = 30;
	private float _angle;
	private float _lastAngle;
	public GameObject body;
	
	// Use this for initialization
	void Start () {
		thisTransform=transform;
		_rotateSpeed = 0.04f;
		// Replaces the inspector value of 30 each time the plane starts.
		moveSpeed	 = 100;
		
		// Until the first drag, the target sits at mid width, a fifth of the way up the screen.
		touchTarget.x =  Screen.width * 0.5f;
		touchTarget.y =  Screen.height * 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		switch (Master.gameState) {
		case GameState.Ready:
			break;
		case GameState.Running:
			// Steering runs only in the invincible, war and shield states. The entry, exit and
			// death phases move the plane by themselves.
			switch (PlaneMaster.planeState) {
			case PlaneState.PlaneIntoScreen:
				IntoScreen();
				break;		
			case PlaneState.PlaneInvincible:
				Ctrl();
				Invincible();
				break;	
			case PlaneState.PlaneWar:
				Ctrl();
				break;
			case PlaneState.PlaneShield:
				Ctrl();
				break;
			case PlaneState.PlaneOutScreen:
				OutoffScreen();
				break;
			case PlaneState.PlaneDead:
				PlaneDead();
				break;
			}
			break;
		case GameState.BuyPlane:
		switch(PlaneMaster.planeState){
			case PlaneState.PlaneDeadWaitBuy:
			ShowBuyPlaneLife();
			break;
		}
			break;
		case GameState.Pause:
			break;
		case GameState.LevelOver:
			break;
		case GameState.GameOver:
			break;
		default:
			break;
		}
	}
	
	public GameObject   explodeParticle;
	
	Vector2  touchTarget;
	
	bool firstPress    = false;
	bool stopTouch     = false;
	private bool windows     = false;
	private Touch touch;
	
	
	void Ctrl(){
		
		
		if (UIManager.UIStated == UIState.GamePause) {
			return;		
		}
			
		
		// Only a dragging first finger moves the target, and only while it is above 0 and below
		// 88% of the screen height.
		if(Input.touchCount>0&&Input.GetTouch(0).phase==TouchPhase.Moved) {
			touch=Input.GetTouch(0);
			if(touch.position.y>0){
				if (touch.position.y<Screen.height * 0.88f) {
					stopTouch=false;
					if(!firstPress){			
						if(touch.position.x>Screen.width*0.17f){
							if(touch.position.y<Screen.height*0.88f){
								if(!(GameRunPanel.isSkillTipVisible&&touch.position.x>Screen.width*0.55f&&touch.position.y>Screen.height*0.6875f&&touch.position.y<Screen.height*0.8125f)){
									firstPress=true;
								}
							}
						}
					}
					if (!stopTouch) {
						
						
						touchTarget.x = touch.position.x;
						if(Input.mousePosition.y<Screen.height * 0.88f){
						   // The target is set a tenth of the screen height above the finger, then
						   // capped at the top edge.
						   touchTarget.y = touch.position.y + Screen.height *0.1f;
						}else{
							touchTarget.y = touch.position.y;
						}
						
						if (touchTarget.y > Screen.height) {
							 touchTarget.y = Screen.height;
						}
					}					
				}
			}			
		}else {
			if (!windows) {
				firstPress=false;
				stopTouch=false;
			}
		}
		
	 	// The plane's screen position is clamped to the screen before the gaps are taken, so a
	 	// plane drawn off screen still steers back at a bounded rate.
	 	Vector3 point = Camera.mainCamera.WorldToScreenPoint(transform.position);
		
		Vector3 velocity=new Vector3();
		
		// Each axis is the gap as a fraction of screen size times _rotateSpeed. For example, on an
		// 800-pixel-tall screen, a target at 600 and a plane at 200 give 0.04*400/800 = 0.02.
		velocity.x=_rotateSpeed*((touchTarget.y-Mathf.Clamp(point.y	,0,Screen.height))/Screen.height);
		velocity.z=-_rotateSpeed*((touchTarget.x-Mathf.Clamp(point.x,0,Screen.width))/Screen.width);
		velocity.y=0;
		
		
		// Bank angle grows with horizontal distance: a gap of a quarter screen width gives
		// 0.25*200 = 50 degrees. Both sides are capped at 80.
		_angle=(touchTarget.x-point.x) / Screen.width * 50f * 4;
		
		if (_angle>80) {
			_angle=80;
		} else if (_angle<-80) {
			_angle=-80;
		}
		
	 	
		 
		// Banking happens only above quality level 1. On lower settings the plane moves without
		// rolling.
		if(QualitySetting.GameQuality>1){
			// Rolls toward a larger bank twice as fast as it rolls back, using the previous
			// frame's angle stored in _lastAngle.
			if (Mathf.Abs(_angle)>Mathf.Abs(_lastAngle)) {
					thisTransform.rotation=Quaternion.Slerp(
					thisTransform.rotation,
					Quaternion.Euler(
					thisTransform.rotation.eulerAngles.x,
					thisTransform.rotation.eulerAngles.y,
					-_angle
					),
					Time.deltaTime*20);
			}else{
					thisTransform.rotation=Quaternion.Slerp(
					thisTransform.rotation,
					Quaternion.Euler(
					thisTransform.rotation.eulerAngles.x,
					thisTransform.rotation.eulerAngles.y,
					-_angle
					),
					Time.deltaTime*10);
			}
		}
		
		// velocity.z holds the negated horizontal gap, so this minus sends the plane toward the
		// target along the parent's axis set by PlaneMaster.PlaneBirth. The *60 gives a 60 fps
		// rate: 0.02 times moveSpeed 100 moves 0.02*100*60 = 120 units per second.
		thisTransform.position+=-thisTransform.parent.right*velocity.z*moveSpeed*Time.deltaTime*60;
		thisTransform.position+=thisTransform.forward*velocity.x*moveSpeed*Time.deltaTime*60;
		
	
	_lastAngle=_angle;
	}
	
	/// <summary>
	/// Flies forward at 15 units per second and blinks: the counter hides the body on counts 6 and
	/// 7 and shows it on 8. After 1.5 s the plane switches to PlaneInvincible with both counters
	/// cleared.
	/// </summary>
	public void IntoScreen() {	
		_countTime+=Time.deltaTime;
		_flickerFrame++;
		thisTransform.Translate (thisTransform.forward*Time.deltaTime*15,Space.World);
		if (_flickerFrame > 5) {
			body.renderer.enabled=false;
		}
		if (_flickerFrame > 7) {
			body.renderer.enabled=true;
			_flickerFrame = 0;
		}
		if (_countTime > 1.5f) {
			PlaneMaster.planeState = PlaneState.PlaneInvincible;
			body.renderer.enabled=true;
			_countTime = 0;
			_flickerFrame = 0;
		}
	}
	
	/// <summary>
	/// Runs every frame while leaving, keeping the plane level, moving forward and with the laser
	/// hidden. It sets no next state itself.
	/// </summary>
	public void OutoffScreen(){
		thisTransform.Translate (thisTransform.forward*Time.deltaTime*15 ,Space.World);

		thisTransform.localRotation=Quaternion.identity;
		BulletMaster.HideLaser();
	}
	
	
	
	private float _countTime;
	private int _flickerFrame;
	private float _planeAngle;
	
	/// <summary>
	/// Shares _countTime and _flickerFrame with IntoScreen; both reset them on exit so the 7 s
	/// invincibility starts from zero.
	/// </summary>
	public void Invincible(){
		_countTime+=Time.deltaTime;
		_flickerFrame++;
		if (_flickerFrame > 5) {
			body.renderer.enabled=false;
		}
		if (_flickerFrame > 7) {
			body.renderer.enabled=true;
			_flickerFrame = 0;
		}
		if (_countTime > 7) {
			PlaneMaster.planeState = PlaneState.PlaneWar;
			body.renderer.enabled=true;
			_countTime = 0;
			_flickerFrame = 0;
		}
	}
	
	
	
	/// <summary>
	/// The plane sinks at 20 units per second, drifts along the parent's forward axis, and rolls to
	/// the side given by the sign of the last bank angle. After 0.5 s it explodes.
	/// </summary>
	public void PlaneDead() {
		_countTime += Time.deltaTime;
		if (_planeAngle < 90) {
			_planeAngle += Time.deltaTime * 30;
		}
		if (_angle<0) {
			thisTransform.rotation=Quaternion.Lerp(thisTransform.rotation,Quaternion.Euler(60,0,90),Time.deltaTime);
		}else {
			thisTransform.rotation=Quaternion.Lerp(thisTransform.rotation,Quaternion.Euler(60,0,-90),Time.deltaTime);
		}
		
		thisTransform.Translate (-Vector3.up*Time.deltaTime*20,Space.World);
		thisTransform.Translate(thisTransform.parent.forward * Time.deltaTime * 10, Space.World);
		BulletMaster.HideLaser();
		
		if (_countTime > 0.5f) {
			Instantiate(explodeParticle , thisTransform.position, Quaternion.identity);
			// LifeDown returns false at one life left, so this branch is the respawn. Unity
			// applies Destroy at the end of the frame, so the lines below can still read
			// thisTransform.
			if (PlaneMaster.LifeDown()) {
				Destroy(gameObject);
				PlaneMaster.Health = PlaneMaster.MAXHEALTH;
				PlaneMaster.planeState = PlaneState.PlaneDeadNull;
				PlaneSkill.coolDown = 0;
				AwardMaster.self.CreateAmmo(new Vector3(thisTransform.position.x, 70, thisTransform.position.z), 1);
				PlaneMaster.PlaneBirth();
			}else {
				PlaneMaster.planeState = PlaneState.PlaneDeadWaitBuy;
				Master.gameState = GameState.BuyPlane;
				AwardMaster.self.CreateAmmo(new Vector3(thisTransform.position.x, 70, thisTransform.position.z), 3);
				// Cleared so that ShowBuyPlaneLife counts a full second from here.
				_countTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Parks the plane at y -100 for one second, then removes it. In infinity mode it commits the
	/// score and opens the revive prompt; otherwise it opens the buy-a-life panel.
	/// </summary>
	void ShowBuyPlaneLife(){
		
		_countTime += Time.deltaTime;
		thisTransform.position=new Vector3(0,-100,0);
		if (_countTime > 1) {
			print ("ShowBuyPlaneLife");
		Destroy(gameObject);
		PlaneMaster.planeState = PlaneState.PlaneDeadNull;
		UIManager.UIStated = UIState.BuyPlaneLife;
		if (PlaneMaster.isInfinity) {
			CommunityInsUnity.Instance.CommitScore(PlaneMaster.totalScores);
			NGUIManager.self.DisplayConfirmReviveUI();
		}else {
			NGUIManager.self.DisplayBuyPlayLife();
		}
		
		_countTime=0;
		}
	}
	
	
	void OnTriggerEnter(Collider other){
		if (other.tag == "Enemy") {
			// A tenth of MAXHEALTH, which is 10 at the default of 100. ApplyDamage ignores it
			// outside PlaneWar and may turn it into a miss or reduce it by armour.
			PlaneMaster.ApplyDamage((int)(PlaneMaster.MAXHEALTH * 0.1f));
		}
	}
}
