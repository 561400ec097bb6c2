using UnityEngine;

/// <summary>
/// Screen and level state shared by every panel, kept in statics; sits on the object tagged
/// "Manager", which receives the LevelOver message that a level's end or boss sends.
/// </summary>
public class UIManager : MonoBehaviour {
	
	public static UIManager self;
	public static UIState UIStated;
	// The state that the quality panel returns to (NGUIManager.PreUIState is the shop's Back target).
	public static UIState PreUIStated;
	public static bool volumeSwitch = true;
	public static int firstRun;
	
	/// <summary>
	/// 1 to 16 are the normal levels; 0 is the prize challenge.
	/// </summary>
	public static int _levelIndex = 1;
	/// <summary>
	/// _levelLock[i] is true when level i+1 is open; LevelCompleteUI opens level 17's slot after
	/// level 16, hence 17 entries.
	/// </summary>
	public static bool[] _levelLock = new bool[17];
	/// <summary>
	/// The number of open levels, so the highest open level.
	/// </summary>
	public static int levelLockIndex = 1;
	public static int levelEnemyNum;
	public static int destroyEnemyNum;
	
	/// <summary>
	/// The chapter of the current level, 0 to 5: level 1 is chapter 0, then three levels a
	/// chapter (2-4, 5-7, 8-10, 11-13, 14-16), as the level scenes are named.
	/// </summary>
	public static int _levelTitleIndex {
		get { return (_levelIndex + 1) / 3; }
	}
	
	void Awake () {
		self = this;
	}
	
	/// <summary>
	/// The kill counts belong to one level: they start from nothing with each loaded scene.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		levelEnemyNum = 0;
		destroyEnemyNum = 0;
	}
	
	public static void AddEnemyCount() {
		levelEnemyNum++;
	}
	
	public static void AddDestroyCount() {
		destroyEnemyNum++;
	}
	
	/// <summary>
	/// After the last level: the run starts again from level 1.
	/// </summary>
	public void ResetGUIData() {
		_levelIndex = 1;
		ChooseLevelPanel.curLevel = 1;
		levelEnemyNum = 0;
		destroyEnemyNum = 0;
	}
	
	public void saveLevelLockIndex() {
		levelLockIndex = 0;
		for (int i = 0; i < _levelLock.Length; i++) {
			if (_levelLock[i]) {
				levelLockIndex = i + 1;
			}
		}
		PlayerPrefs.SetInt("levelLockIndex", levelLockIndex);
	}
	
	/// <summary>
	/// Ends the level once: the world stops and the level-complete screen counts up the result.
	/// </summary>
	void LevelOver() {
		if (Master.gameState == GameState.LevelOver) {
			return;
		}
		Master.gameState = GameState.LevelOver;
		UIStated = UIState.ScoreStatistics;
		NGUIManager.self.DisplayLevelCompleteUI();
	}
}
