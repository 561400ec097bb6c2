using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J13: each boss comes when the rig reaches it, goes through its states, fires, dies of the damage
/// its hit boxes take as a bullet sends it, and ends the level once (one test per boss, by chapter
/// in BossTestsCh*.cs).
/// </summary>
public partial class BossTests : GameTest
{
	/// <summary>
	/// Counts the LevelOver messages that reach the Manager-tagged object.
	/// </summary>
	class LevelOvers : MonoBehaviour
	{
		public int count;

		void LevelOver()
		{
			count++;
		}
	}

	LevelOvers levelOvers;

	/// <summary>
	/// Into the boss's level with the player holding fire, counting the LevelOver messages.
	/// </summary>
	void EnterBossLevel(int level)
	{
		EnterLevel(level);
		HoldFire();
		levelOvers = Scene.Manager.AddComponent<LevelOvers>();
	}

	/// <summary>
	/// The level ended once, with its result shown.
	/// </summary>
	void AssertLevelOverOnce()
	{
		Type("wait 1");
		Assert.Equal(GameState.LevelOver, Master.gameState);
		Assert.True(Shown(Scene.UI.LevelCompleteUI));
		Assert.Equal(1, levelOvers.count);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Runs frames until an object of that name is about (a boss, its shot), for at most that long:
	/// by default two seconds, a burst and its pause (bullets that reach the player are gone at once).
	/// </summary>
	bool Comes(string name, float seconds = 2)
	{
		for (int i = 0; i < seconds / Program.Frame && GameObject.Find(name) == null; i++)
			Type("wait 0.05");
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// The player fires from under that hit block (at its screen x, low on the screen or at that
	/// height) for that many seconds, so that the player's own bullets make the hits, then holds fire
	/// again.
	/// </summary>
	void FireUnder(string name, int seconds, int y = 160)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		PlaneMaster.powerType = PowerType.FIRETYPE_M;
		Type("touch " + (int)p.x + " " + y, "wait " + seconds, "touch off");
		HoldFire();
	}

	/// <summary>
	/// Into the boss's level until the boss fights, one hit of that damage on it, and its attacks
	/// then.
	/// </summary>
	bool[] AttacksAfterOneHit(int level, string name, int seconds, int damage)
	{
		EnterBossLevel(level);
		GameObject boss = GameObject.Find(name);
		Attack[] attacks = boss.transform.GetComponents<Attack>();
		Type("wait " + seconds);
		Assert.Equal("Enemy", boss.tag);
		Hit(name, damage);
		Type("wait 0.1");
		return Enabled(attacks);
	}

	static bool[] Enabled(Attack[] attacks)
	{
		return attacks.Select(a => a.enabled).ToArray();
	}

	static bool OnScreen(Transform t)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(t.position);
		return p.x > 0 && p.x < Screen.width && p.y > 0 && p.y < Screen.height;
	}
}
