/*
 * Holds game-wide static settings and state, and each frame turns Master.gameState into a
 * Time.timeScale. Awake copies inspector references into statics on Master and PlaneMaster, so
 * those statics are set only once this component has woken.
 */
using UnityEngine;

public class Master : MonoBehaviour {

	public static int GameVersion = 9;
	public static GameState gameState;
	public static float facilityValue = 1.0f;
	public static GameLevel gamelevel;
	
	public static GameObject exploed;
	public static GameObject exploedSound;
	public GameObject exploed1;
	public GameObject exploedSound1;
	public GameObject[] p;
	public GameObject miss;
	
	private float accum= 0f;
	private float timeleft;
	private float frames;
	void Awake()
	{
		exploed = exploed1;
		exploedSound = exploedSound1;
		
		PlaneMaster.plane = p;
		PlaneMaster.miss = miss;
		PlaneMaster.planeState = PlaneState.PlaneNull; 
	}
	void Update()
	{	
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if(timeleft <= 0.0)
		{
			timeleft = 4.5f;
			accum = 0f;
			frames = 0;
		}
		// States not listed here, such as GameOver, leave Time.timeScale at whatever it was last
		// set to.
		switch(gameState)
		{
			case GameState.Ready:
				// Ready freezes time while the loading screen is up and otherwise runs at normal
				// speed.
				if(UIManager.UIStated == UIState.Loading)
					Time.timeScale = 0;
				else
					Time.timeScale =1;
				break;
			case GameState.Running:
				Time.timeScale = 1;
				break;
			case GameState.Pause:
				Time.timeScale = 0;
				break;
			case GameState.BuyPlane:
				Time.timeScale = 1;
				break;
			case GameState.Pay:
				Time.timeScale = 1;
				break;
		}
	}
}
