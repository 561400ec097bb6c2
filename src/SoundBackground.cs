/*
 * Background music player driven every frame by UIManager.UIStated and the volume switch.
 * Menu-type screens play bgMain. GameRun plays a random bgLevel clip, or bgBoss between
 * BossWarBegin and BossWarEnd, and picks a new random level clip whenever playback stops. The
 * store and pause screens mute the source without stopping it.
 */
using UnityEngine;

public class SoundBackground : MonoBehaviour {
	public AudioClip bgMain;
	public AudioClip bgBoss;
	public AudioClip[] bgLevel;
	public AudioSource audioSource;     //音频源
	
	bool _bgPlay;
	bool _bossWar;

	// Use this for initialization
	void Awake ()
	{
		if (!audioSource && audio) {
			audioSource = audio;
		}
		audioSource.clip = bgMain;
		// Looping stays off so a finished clip stops; Update relies on isPlaying turning false to
		// restart bgMain or pick the next level clip.
		audioSource.loop = false;
		audioSource.volume = 1f;
		
		
		_bgPlay = false;
		_bossWar = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		// With sound off, playback stops and the method returns before any clip switching happens.
		// In GameRun the switch below starts the next clip itself.
		if (UIManager.volumeSwitch) {
			audioSource.volume = 1f;
			if (!audioSource.isPlaying && UIManager.UIStated != UIState.GameRun) {
				audioSource.Play ();          
			}
		} else {            
			if (audioSource.isPlaying) {          
				audioSource.Stop();
			}
			audioSource.volume = 0f;
			return;
		}
		
		switch (UIManager.UIStated) {
		case UIState.MainMenu:
		case UIState.SelectLevel:
		case UIState.SelectPlane:
		case UIState.Loading:
		case UIState.ScoreStatistics:
		case UIState.HighScore:
		case UIState.Info:			
			
			// Compares against the literal name "bgMain", so the assigned clip must carry that
			// name or this branch reassigns it every frame.
			if(audioSource.clip.name!="bgMain")
			{
				audioSource.clip = bgMain;
				_bgPlay = false;
			}
			
			if (!audioSource.isPlaying && !AudioListener.pause) {
				    audioSource.Play ();          
			}
			break;
			
		case UIState.GameRun:
			if(!_bossWar){
				foreach (AudioClip item in bgLevel)
				{
					if (item.name == audioSource.clip.name)
					{
						// _bgPlay is cleared only by switching to the main or the boss clip.
						_bgPlay = true;
						break;
					}
				}
				
				if(!_bgPlay){
					
					// The int form of Random.Range excludes its upper bound, so the index runs
					// from 0 to Length-1; an empty bgLevel makes this index throw.
					int clipIndex = Random.Range (0, bgLevel.Length);
	     	        audioSource.clip = bgLevel[clipIndex];
					audioSource.Play ();
				
				}
				
				
				// After a level clip ends, another random one is chosen, possibly the same clip
				// again.
				if (!audioSource.isPlaying && !AudioListener.pause) {
					int clipIndex = Random.Range (0, bgLevel.Length);
	     	        audioSource.clip = bgLevel[clipIndex];
					audioSource.Play ();               
				}
			}else{
				
				if(audioSource.clip.name!=bgBoss.name)
				{
					audioSource.clip = bgBoss;
					_bgPlay = false;
				}
	
				if (!audioSource.isPlaying && !AudioListener.pause)
				{
					audioSource.Play ();               
				}
				
			}
			break;
			
		case UIState.Freshman:
			
			break;
			
		// Only the volume is zeroed and the clip keeps playing; each frame the volume branch above
		// sets it back to 1, and this case zeroes it again.
		case UIState.GameStore:
			audioSource.volume = 0f;
			break;
			
		case UIState.GamePause:
			audioSource.volume = 0f;
			break;
			
		case UIState.GameOver:
			
			break;
			
		default:			
			break;
		}
	}
	/// <summary>
	/// Sets the flag read by the GameRun case, which switches to bgBoss on its next frame; returns
	/// the new flag value.
	/// </summary>
	public bool BossWarBegin()
	{
		_bossWar = true;
		return _bossWar;
	}
	/// <summary>
	/// Clears the flag; on the next GameRun frame bgBoss is not found in bgLevel, so _bgPlay stays
	/// false and a random level clip is picked.
	/// </summary>
	public bool BossWarEnd()
	{
		_bossWar = false;
		return _bossWar;
	}
}
