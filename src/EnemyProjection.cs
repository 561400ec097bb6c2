/*
 * Keeps a shadow object under an enemy, moves it every frame, and creates it only once a player
 * exists.
 */
using UnityEngine;

public class EnemyProjection : MonoBehaviour {
	
	GameObject shadow;
	Transform _thisTransform;
	Vector3 scale;
	
	void Update(){
		UpdateShadowPos();
	}
	
	/// <summary>
	/// Must run before the first Update while a player exists, because GetShadowPos reads the
	/// transform stored here.
	/// </summary>
	public void Init(Transform trans,Vector3 shadowScale){
		_thisTransform = trans;
		scale = shadowScale;
	}
	
	
	//创建敌机阴影
	public void CreateShadow(){
		Vector3 shadowPos = GetShadowPos();
		// Vector3.zero marks a missing player; UpdateShadowPos tries again on the next frame.
		if(shadowPos == Vector3.zero) return;
		shadow = Instantiate(BulletMaster.ShadowObject, shadowPos, Quaternion.identity) as GameObject;
		// Without a scale from Init or SetShadowScale, the shadow copies the enemy's x and y scale
		// with z flattened to 0.
		if(scale == Vector3.zero){
			shadow.transform.localScale = new Vector3(_thisTransform.localScale.x,_thisTransform.localScale.y,0);
		}else {
			shadow.transform.localScale = scale;
		}
	}
	
	//设置阴影的缩放
	public void SetShadowScale(Vector3 shadowScale){
		// Until a shadow exists, the new scale is not stored either.
		if(shadow){
			shadow.transform.localScale = shadowScale;
			scale = shadowScale;
		}
	}
	
	//计算阴影的位置
	//计算从屏幕发射一条射线的向量和竖直向下之间的夹角
	//通过该角度和两个飞机的竖直高度差确定
	Vector3 GetShadowPos(){
		if(PlaneMaster.Player){
			Vector3 player_pos = PlaneMaster.Player.transform.position;
			Vector3 enemy_pos = _thisTransform.position;
			
			Vector3 this_screen_pos = Camera.mainCamera.WorldToScreenPoint(_thisTransform.position);
			
			Ray ray = Camera.mainCamera.ScreenPointToRay(this_screen_pos);
			Vector3 ray_dir = ray.direction;
			
			float angle = Vector3.Angle( ray_dir, -Vector3.up );
			
			float height = player_pos.y - enemy_pos.y;
			// Steps back along the camera ray through the enemy until it reaches the player's
			// height. The ray's downward part is cos(angle), so moving by -length changes y by
			// exactly height. Example: enemy y 10, player y 0, angle 60° gives length -20, a point
			// 20 units along the ray and 10 lower, at y 0.
			float length = height/Mathf.Cos(angle*Mathf.Deg2Rad);
			
			ray.origin = _thisTransform.position; 
			
			return ray.GetPoint(-length);
		}else {
			return Vector3.zero;
		}
	}
	
	//调整阴影的位置
	void UpdateShadowPos(){
		if(shadow)shadow.transform.position = GetShadowPos();
		else CreateShadow();
	}
	
	
	//销毁
	public void Destroy(){
		print("Destroy Shadow");
		Destroy(shadow);
		Destroy(gameObject);
	}
}
