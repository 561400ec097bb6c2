/*
 * A boss bullet that, while Running, flies along its forward at bulletSpeed and steps a 3×3
 * texture sheet every 0.05 s. It destroys itself after 5 s alive, or on touching the player, to
 * whom it deals Demage through PlaneMaster.
 */
using UnityEngine;

public class level02BossBullet : MonoBehaviour
{
	public int Demage=5;
	public float bulletSpeed=100.0f;
	public Transform plan;
	private Transform _thisTransfrom;
	private float _creartTime;
	private Material mat;
	private int index=0;
	private float t=0;
	void Start () 
	{
		_creartTime=0;
		_thisTransfrom=transform;
		//切片式设置贴图方式，制作飞行效果
		mat=plan.renderer.material;
		mat.mainTextureScale=new Vector2(0.333f,0.333f);
	}

	void Update ()
	{
		switch (Master.gameState)
		{
		case GameState.Running:
			break;
		default:
		return;
		}
		t+=Time.deltaTime;
		if(t>0.05f)
		{
			index+=1;
			t=0;
		}
		// The column is index % 3 and the row drops by a third every three frames. For example,
		// index 4 gives (0.333, 0).
		mat.mainTextureOffset=new Vector2(index%3*(0.333f),0.333f-index/3*0.333f);

		_thisTransfrom.Translate(_thisTransfrom.forward*Time.deltaTime*bulletSpeed,Space.World);
		_creartTime+=Time.deltaTime;
		if(_creartTime>5.0f)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			PlaneMaster.ApplyDamage(Demage);
			Destroy(gameObject);
		}
	}
}
