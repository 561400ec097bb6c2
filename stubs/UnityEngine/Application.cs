// Stand-in for the Unity 4 engine (UnityEngine): Application (scene loading through Engine.LoadScene, platform),
// Time, Debug, PlayerPrefs kept in one text file, WWW fetching for real from this machine only, AssetBundle and
// AsyncOperation placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum SystemLanguage { Chinese = 6 }

	public static class Application
	{
		internal static int loaded;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }
		public static string dataPath { get { return "/data/app/game.apk"; } }
		public static int loadedLevel { get { return loaded; } }
		public static bool isLoadingLevel { get { return Engine.pendingLoad != null; } }

		// The load happens at the end of the frame: see Engine.LoadScene.
		public static void LoadLevel(string name) { Request(Array.IndexOf(Engine.SceneNames ?? new string[0], name), name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Request(Array.IndexOf(Engine.SceneNames ?? new string[0], levelName), levelName); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			string[] names = Engine.SceneNames ?? new string[0];
			return Request(index, index >= 0 && index < names.Length ? names[index] : null);
		}
		static AsyncOperation Request(int index, string name)
		{
			Engine.PendingLoad p = Engine.pendingLoad ?? new Engine.PendingLoad();
			p.index = index;
			p.name = name;
			AsyncOperation op = new AsyncOperation();
			p.ops.Add(op);
			Engine.pendingLoad = p;
			return op;
		}
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public sealed class AsyncOperation
	{
		internal bool done;
		internal AsyncOperation() { }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
	}

	public static class Time
	{
		internal static float dt, t, scale = 1f;
		public static float deltaTime { get { return dt; } }
		public static float time { get { return t; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() { }
	}

	// Kept in memory and written through to <UNITY_PREFS_DIR or LocalApplicationData/unity-prefs>/playerprefs.txt,
	// one "key<TAB>value" a line; read on first use (and again after Engine.Clear).
	public static class PlayerPrefs
	{
		static Dictionary<string, int> cache;
		static string file;

		static void Load()
		{
			if (cache != null) return;
			cache = new Dictionary<string, int>();
			string dir = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR");
			if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-prefs");
			file = Path.Combine(dir, "playerprefs.txt");
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int tab = line.LastIndexOf('\t');
				if (tab > 0 && int.TryParse(line.Substring(tab + 1), out int v)) cache[line.Substring(0, tab)] = v;
			}
		}
		internal static void Drop() { cache = null; }

		public static void SetInt(string key, int value)
		{
			Load();
			cache[key] = value;
			List<string> lines = new List<string>();
			foreach (var p in cache) lines.Add(p.Key + "\t" + p.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, lines);
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			Load();
			return cache.TryGetValue(key, out int v) ? v : defaultValue;
		}
	}

	public class AssetBundle : Object
	{
		GameObject main;
		internal AssetBundle(string name) { objName = name; main = new GameObject(name, true); }
		public Object mainAsset { get { return main; } }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && (object)main != null) main.destroyed = true;
			destroyed = true;
		}
	}

	// Fetches in the background: HttpClient for http/https on this machine (loopback), the file system for file://.
	// Any other host fails at once, as an unreachable host would, without leaving the machine. A fetch is done the
	// first time the game asks (it waits for the answer, at most 10 s), as on a fast network.
	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly string url;
		readonly Task<(byte[], string)> task;
		byte[] data;
		string err;
		bool done;
		Texture2D tex;
		AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(() => Fetch(url));
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		static async Task<(byte[], string)> Fetch(string url)
		{
			try
			{
				Uri u = new Uri(url);
				if (u.IsFile) return (File.ReadAllBytes(u.LocalPath), null);
				if (u.Scheme != "http" && u.Scheme != "https") return (null, "Unsupported URL: " + url);
				if (!u.IsLoopback) return (null, "Cannot resolve destination host: " + u.Host);
				using (HttpResponseMessage r = await http.GetAsync(u))
				{
					byte[] b = await r.Content.ReadAsByteArrayAsync();
					return (b, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
				}
			}
			catch (Exception e) { return (null, e.Message); }
		}
		bool Check()
		{
			if (done || !task.Wait(TimeSpan.FromSeconds(10))) return done;
			(data, err) = task.Result;
			if (err == null) tex = new Texture2D { objName = FileName() };
			done = true;
			return true;
		}

		public bool isDone { get { return Check(); } }
		public float progress { get { return Check() ? 1f : 0f; } }
		public string error { get { return Check() ? err : null; } }
		public string text { get { return Check() && data != null ? Encoding.UTF8.GetString(data) : ""; } }
		public Texture2D texture { get { return Check() ? tex : null; } }
		// A placeholder whose mainAsset is a blank asset GameObject named after the url's file name.
		public AssetBundle assetBundle
		{
			get
			{
				if (!Check() || err != null) return null;
				if ((object)bundle == null) bundle = new AssetBundle(FileName());
				return bundle;
			}
		}
		string FileName() { return Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath); }
	}
}
