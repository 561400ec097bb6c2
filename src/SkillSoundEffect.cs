/*
 * Plays skillSoundEffect once when the object wakes, at full volume or muted according to
 * UIManager.volumeSwitch. Every three seconds it checks playback and destroys its own object once
 * the clip has stopped.
 */
using UnityEngine;

public class SkillSoundEffect : MonoBehaviour
{

	public AudioClip skillSoundEffect;
	private AudioSource audioSource;

	// Use this for initialization
	void Awake ()
	{
		// Falls back to the object's own AudioSource component when none is assigned.
		if (!audioSource && audio) {
			audioSource = audio;
		}                
		if (UIManager.volumeSwitch) {                       //音效开
		    audioSource.volume = 1f;
		} else {
			audioSource.volume = 0f;
		}

		audioSource.loop = false; 
		audioSource.clip = skillSoundEffect;
		audioSource.Play ();

		InvokeRepeating ("DestroySelf", 3f, 3f);
	}


	/// <summary>
	/// 3秒钟检查一次是否播放完毕
	/// 是
	/// 否删除这个游戏物体
	/// </summary>
	void DestroySelf ()
	{
		if (!audioSource.isPlaying) {              //音效播放完毕
			CancelInvoke ("DestroySelf");
			DestroyObject (gameObject);        //摧毁这个游戏物体
		}
	}       
}
