/*
 * Keeps an object pinned to the player while the game state is Running and scrolls the V texture
 * offset of its child renderer. Start caches the camera, renderer and the object tagged Player
 * that both update methods use.
 */
using UnityEngine;

public class IBullet : MonoBehaviour
{
	public float speed = 150;
	public int damage = 5;
	
	private Vector3 viewportPoint;
	private Transform thisTransform;
	
	public Transform ParticleFlash;
	private Transform _camera;

	public float speedUp;
	
	public float u = -0.002f;//U偏移
	public float v = -0.005f;//V偏移
	public float scale = 1.0f;//缩放

	public float t;

	private Renderer render;

	private Vector2 os = new Vector2 (0, 0);
	private GameObject player;
	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
		_camera = Camera.mainCamera.transform;
		render = gameObject.GetComponentInChildren<Renderer> ();
		player = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if(Master.gameState != GameState.Running)
			return;
		
		rayTest ();
				
		thisTransform.position = player.transform.position;

		
	}

	private RaycastHit hit;
	void rayTest()
	{
		if(_camera == null)
		{
			_camera = Camera.mainCamera.transform;
		}
		
		
		if(Physics.Raycast(player.transform.position,player.transform.forward, out hit,1000 , 256 + 2048))
		{
			if(hit.collider.tag == "Enemy")
			{
			}
		}
		
	}

	void Update()
	{
		
		if(Master.gameState != GameState.Running)
			return;

		t += Time.deltaTime;
		// Once more than 0.01 s has gathered, the offset moves by v*scale*deltaTime*60 using this
		// frame's deltaTime only: v = -0.005, scale 1 and deltaTime 1/60 give a step of -0.005.
		if(t > 0.01)
		{
			//偏移值计算
			os = new Vector2( os.x,os.y+ v*scale * Time.deltaTime * 60);
			
			//偏移属性赋值
			render.material.SetTextureOffset("_MainTex",os);
			
			t=0f;
		}
	}
}
