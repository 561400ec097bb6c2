using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: loads the game's first scene as Unity would, runs frames and reads typed lines.
///   &lt;object&gt; &lt;method&gt; [argument]   sends that message to that object (what a button does when clicked)
///   wait &lt;seconds&gt;                 runs frames for that long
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
		if (words.Length < 2)
			return "type: <object> <method> [argument], wait <seconds>, or quit";
		GameObject target = Scene.Find(words[0]);
		if (target == null)
			return "no active object named " + words[0];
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
