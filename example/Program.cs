using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: loads the game's first scene as Unity would, runs frames and reads typed lines.
///   &lt;object&gt; &lt;method&gt; [argument]   a tap: sends that message to that UI object, as a shown, enabled button does
///   wait &lt;seconds&gt;                 runs frames for that long
///   key &lt;name&gt;                     presses a key for a frame (Escape: the phone's back key)
///   touch &lt;x&gt; &lt;y&gt; | touch off       holds a finger moving at that screen point, or lifts it
///   shake                          shakes the phone (its accelerometer jumps for a frame)
///   quit                           ends
/// After each line it prints one status line; the game's own log lines come out as they happen.
/// </summary>
public static class Program
{
	public const float Frame = 0.05f;

	public static void Main()
	{
		Scene.Start();
		Engine.Run(1f, Frame);
		Console.WriteLine(Status());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			if (line == "quit")
				break;
			string answer = Do(line);
			if (answer != null)
				Console.WriteLine(answer);
			Console.WriteLine(Status());
		}
	}

	/// <summary>
	/// Carries out one typed line; returns what went wrong, or null.
	/// </summary>
	public static string Do(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "wait")
		{
			float seconds;
			if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				return "wait takes a number of seconds";
			Engine.Run(seconds, Frame);
			return null;
		}
		if (words[0] == "key")
		{
			KeyCode key;
			if (words.Length < 2 || !Enum.TryParse(words[1], out key))
				return "key takes a key name (Escape, Home)";
			Engine.KeyDown(key);
			Engine.Step(Frame);
			return null;
		}
		if (words[0] == "shake")
		{
			Engine.Acceleration = new Vector3(3, 3, 3);
			Engine.Step(Frame);
			Engine.Acceleration = Vector3.zero;
			Engine.Step(Frame);
			return null;
		}
		if (words[0] == "touch")
		{
			Engine.Touches.Clear();
			float x, y;
			if (words.Length > 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				Engine.Touches.Add(Engine.MakeTouch(new Vector2(x, y), TouchPhase.Moved));
				Engine.MousePosition = new Vector3(x, y, 0);
			}
			else if (words.Length < 2 || words[1] != "off")
				return "touch takes screen x and y, or off";
			Engine.Step(Frame);
			return null;
		}
		if (words.Length < 2)
			return "type: <object> <method> [argument], wait <seconds>, key <name>, touch <x> <y> | off, shake, or quit";
		GameObject target = Scene.Find(words[0]);
		if (target == null)
			return "no active object named " + words[0];
		string refused = Scene.Refuses(target, words[1]);
		if (refused != null)
			return refused;
		object argument;
		string error = Argument(target, words[1], words.Length > 2 ? words[2] : null, out argument);
		if (error != null)
			return error;
		if (words.Length > 2)
			target.SendMessage(words[1], argument);
		else
			target.SendMessage(words[1]);
		Engine.Step(Frame);
		return null;
	}

	/// <summary>
	/// The typed argument in the type that the receiving method takes.
	/// </summary>
	static string Argument(GameObject target, string method, string text, out object argument)
	{
		argument = text;
		if (text == null)
			return null;
		foreach (MonoBehaviour mb in target.transform.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == 1)
					{
						Type type = m.GetParameters()[0].ParameterType;
						try
						{
							if (type == typeof(Vector2))
							{
								string[] xy = text.Split(',');
								argument = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
							}
							else if (type != typeof(string) && type != typeof(object))
								argument = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
							return method + " takes a " + type.Name;
						}
						return null;
					}
		return null;
	}

	public static string Status()
	{
		List<string> shown = new List<string>();
		foreach (GameObject panel in Scene.Panels())
			if (panel.active)
				shown.Add(panel.name);
		return "[" + UIManager.UIStated + " | game " + Master.gameState + " | money " + Read(() => PlaneMaster.Money)
			+ " | lives " + Read(() => PlaneMaster.Life) + " | score " + Read(() => PlaneMaster.TotalScores)
			+ " | plane " + PlaneMaster.planeState + " hp " + PlaneMaster.Health + " | kills " + UIManager.destroyEnemyNum + "/" + UIManager.levelEnemyNum
 + " | sound " + (UIManager.volumeSwitch ? "on" : "off")
			+ " | shown: " + string.Join(", ", shown) + "]";
	}

	static string Read(Func<int> value)
	{
		try
		{
			return value().ToString();
		}
		catch (Exception)
		{
			return "-";
		}
	}
}
