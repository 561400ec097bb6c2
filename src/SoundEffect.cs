/*
 * Plays explodeSoundEffect once at 0.6 volume when the object wakes, but only if
 * UIManager.volumeSwitch is on. Every three seconds it destroys its own object once nothing is
 * playing. With sound off nothing starts, so the object is removed at the first check, three
 * seconds in.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {

	public AudioClip explodeSoundEffect;    //音效
    private AudioSource audioSource;        //音频源

    // Use this for initialization
    void Awake()
    {
        if (!audioSource && audio)
        {
            audioSource = audio;
        }
        audioSource.volume = 0.6f;
        audioSource.loop = false;       //非循环播放
        audioSource.clip = explodeSoundEffect;                

        if (UIManager.volumeSwitch)  //音效开
        {                       
            audioSource.Play();
        }
        InvokeRepeating("DestroySelf", 3f, 3f);
    }

    /// <summary>
    /// 3秒钟检查一次是否播放完毕
    /// 是
    /// 否删除这个游戏物体
    /// </summary>
    void DestroySelf()
    {
        if (!audioSource.isPlaying)
        {              //音效播放完毕
            CancelInvoke("DestroySelf");
            DestroyObject(gameObject);        //摧毁这个游戏物体
        }
    }       
}
