using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and an empty PlayerPrefs folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefs);
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", prefs);
		Engine.Log = s => { };
		Engine.Clear();
		Engine.Seed(1);
	}

	public void Dispose()
	{
		Engine.Clear();
	}
}
