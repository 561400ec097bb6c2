// Stand-in for the Unity 4 engine (UnityEngine): Engine is the host-only side of the stand-in (not a Unity API).
// It runs the frame loop, builds and loads scenes, and feeds input. Host API:
//   Engine.Step(float seconds)                 runs one frame of that (real) length
//   Engine.Run(float seconds, float frame=0.05f) runs Step(frame) until that much host time has passed
//   Engine.BuildScene(Action build)            runs build with Awake/OnEnable held back, then Awake all, then OnEnable all
//   Engine.Fill(Component c)                   fills c's null public fields as a loaded scene would (children, placeholders, "")
//   Engine.Asset<T>(string name)              a blank placeholder asset (texture, clip, material...) with that name
//   Engine.Prefab(string name)                 a new asset GameObject (no messages, not found, never destroyed; Instantiate it)
//   Engine.Clear()                             destroys every scene object at once, resets time, input, loads, timers, Errors, prefs cache
//   Engine.LoadScene                           Action<int, string> hook: builds the scene (index, name) that the game loads
//   Engine.SceneNames                          string[]: scene names by index, for LoadLevel(name) and loadedLevel
//   Engine.Log                                 Action<string> for Debug.Log/print and engine messages (default Console.WriteLine)
//   Engine.Errors                              List<string>: exceptions thrown by game code that the engine called
//   Engine.Seed(int seed)                      seeds UnityEngine.Random
//   Engine.QuitRequested                       bool, set by Application.Quit()
//   Engine.UnscaledDeltaTime                   the last frame's real length (what NGUI's tweens use)
//   Engine.Touches                             List<Touch> behind Input.touchCount/GetTouch (the host fills it)
//   Engine.MakeTouch(Vector2 pos, TouchPhase p) builds a Touch for Engine.Touches
//   Engine.KeyDown(KeyCode key)                Input.GetKeyDown/GetKey(key) are true during the next frame only
//   Engine.MousePosition, Engine.Acceleration  Vector3s behind Input.mousePosition and Input.acceleration
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> Log = Console.WriteLine;
		public static List<string> Errors = new List<string>();
		public static string[] SceneNames = new string[0];
		public static Action<int, string> LoadScene;
		public static bool QuitRequested;
		public static float UnscaledDeltaTime { get; private set; }
		public static List<Touch> Touches = new List<Touch>();
		public static Vector3 MousePosition;
		public static Vector3 Acceleration;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> tickers = new List<Component>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<KeyCode> keysQueued = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();
		internal static int holding, frameCount;
		internal static PendingLoad pendingLoad;

		// Timers compare with a little slack, so that e.g. 20 frames of 0.05 s count as 1 s despite float rounding.
		const float Epsilon = 1e-4f;
		// Unity's Time.fixedDeltaTime (0.02 s, in scaled time), and the scaled time that the fixed steps have not used yet.
		const float FixedStep = 0.02f;
		static float fixedLeft;

		internal sealed class PendingLoad { internal int index; internal string name; internal readonly List<AsyncOperation> ops = new List<AsyncOperation>(); }
		sealed class Invocation { internal MonoBehaviour mb; internal string name; internal float due, rate; internal bool cancelled; }

		// ---- host API ----
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }
		public static Touch MakeTouch(Vector2 position, TouchPhase phase) { return new Touch(position, phase); }
		public static void KeyDown(KeyCode key) { keysQueued.Add(key); }
		internal static bool KeyIsDown(KeyCode key) { return keysNow.Contains(key); }
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		public static void Run(float seconds, float frame = 0.05f)
		{
			if (frame <= 0f) return;
			int n = (int)Math.Ceiling(seconds / frame - 1e-4);
			for (int i = 0; i < n; i++) Step(frame);
		}

		public static void Step(float seconds)
		{
			frameCount++;
			UnscaledDeltaTime = seconds;
			Time.dt = seconds * Time.scale;
			Time.t += Time.dt;
			HashSet<KeyCode> k = keysNow; keysNow = keysQueued; keysQueued = k; keysQueued.Clear();

			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.on && !mb.started && !mb.destroyed) StartNow(mb);
			// As in Unity: as many fixed steps as the frame holds, the remainder carried on, each step
			// FixedUpdate (with Time.deltaTime the fixed step) and then the trigger checks.
			float frameDelta = Time.dt;
			for (fixedLeft += frameDelta; fixedLeft >= FixedStep - Epsilon; fixedLeft -= FixedStep)
			{
				Time.dt = FixedStep;
				Phase("FixedUpdate", false);
				Triggers();
			}
			Time.dt = frameDelta;
			Phase("Update", true);
			RunInvokes();
			RunCoroutines();
			foreach (Component c in tickers.ToArray()) if (!c.destroyed && !c.go.IsAsset) c.Tick(Time.dt);
			Phase("LateUpdate", false);
			Phase("OnGUI", false);
			EndOfFrame();
			keysNow.Clear();
		}

		public static void BuildScene(Action build)
		{
			holding++;
			try { if (build != null) build(); }
			finally { holding--; }
			if (holding > 0) return;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && !mb.awoken && mb.go.Running) { mb.awoken = true; Messages.Call(mb, "Awake", null, false); }
			foreach (MonoBehaviour mb in behaviours.ToArray()) UpdateOn(mb);
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && !g.IsAsset) RefreshNode(g, false);
		}

		public static void Fill(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
				else if (t == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
				else if (t == typeof(Transform) || t == typeof(Component)) f.SetValue(c, Child(c, f.Name).tr);
				else if (typeof(Component).IsAssignableFrom(t))
				{
					if (!t.IsAbstract && t != typeof(Behaviour) && t != typeof(MonoBehaviour)) f.SetValue(c, Child(c, f.Name).AddComponent(t));
				}
				else if (typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !t.IsAbstract) f.SetValue(c, Asset(t, f.Name));
			}
		}
		public static T Asset<T>(string name) where T : Object { return (T)Asset(typeof(T), name); }
		static Object Asset(Type t, string name)
		{
			Object a = (Object)Activator.CreateInstance(t, true);
			a.objName = name;
			return a;
		}
		static GameObject Child(Component c, string name)
		{
			GameObject g = new GameObject(name);
			g.tr.parentT = c.go.tr;
			c.go.tr.children.Add(g.tr);
			return g;
		}

		public static void Clear()
		{
			foreach (GameObject g in objects.ToArray()) if (!g.IsAsset) Mark(g);
			objects.RemoveAll(g => g.destroyed);
			Compact();
			invokes.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			touching.Clear();
			pendingLoad = null;
			Application.loaded = 0;
			Errors.Clear();
			Time.t = 0f; Time.dt = 0f; Time.scale = 1f;
			fixedLeft = 0f;
			UnscaledDeltaTime = 0f;
			frameCount = 0;
			holding = 0;
			Touches.Clear();
			keysQueued.Clear(); keysNow.Clear();
			MousePosition = Vector3.zero; Acceleration = Vector3.zero;
			QuitRequested = false;
			AudioListener.paused = false;
			PlayerPrefs.Drop();
		}

		// ---- lifecycle ----
		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c is Collider col) colliders.Add(col);
			if (c is Camera cam) cameras.Add(cam);
			if (c is Animation || c is AudioSource || c is ParticleEmitter) tickers.Add(c);
		}

		// Sends Awake/OnEnable/OnDisable as the active state of go (and its subtree) now asks for.
		internal static void Refresh(GameObject go, bool recurse = true)
		{
			if (holding > 0 || go.destroyed) return;
			if (go.IsAsset) { Silence(go); return; }
			RefreshNode(go, recurse);
		}
		static void RefreshNode(GameObject go, bool recurse)
		{
			bool act = go.ActiveInHierarchy;
			if (!act && go.wasActive) foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner.go, go)) co.done = true;
			go.wasActive = act;
			foreach (Component c in go.comps.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (!mb.awoken && go.Running) { mb.awoken = true; Messages.Call(mb, "Awake", null, false); }
				UpdateOn(mb);
			}
			if (recurse) foreach (Transform ch in go.tr.children.ToArray()) if (!ch.go.destroyed) RefreshNode(ch.go, true);
		}
		// An object moved under an asset leaves the scene: its behaviours stop, without messages.
		static void Silence(GameObject go)
		{
			foreach (Component c in go.comps) if (c is MonoBehaviour mb) mb.on = false;
			foreach (Transform ch in go.tr.children) Silence(ch.go);
		}
		internal static void UpdateOn(MonoBehaviour mb)
		{
			if (holding > 0) return;
			bool want = !mb.destroyed && mb.awoken && mb.enabledFlag && mb.go.Running;
			if (want == mb.on) return;
			mb.on = want;
			Messages.Call(mb, want ? "OnEnable" : "OnDisable", null, false);
		}
		static void StartNow(MonoBehaviour mb)
		{
			mb.started = true;
			Messages.Call(mb, "Start", null, false);
		}
		// As in Unity, a behaviour switched on during a pass takes no part in the rest of it.
		static void Phase(string message, bool startFirst)
		{
			foreach (MonoBehaviour mb in behaviours.FindAll(b => b.on))
			{
				if (!mb.on || mb.destroyed) continue;
				if (!mb.started) { if (!startFirst) continue; StartNow(mb); if (!mb.on || mb.destroyed) continue; }
				if (Messages.Has(mb.GetType(), message)) Messages.Call(mb, message, null, false);
			}
		}

		internal static void QueueDestroy(Object o) { if ((object)o != null) pendingDestroy.Add(o); }
		static void EndOfFrame()
		{
			DestroyPending();
			if (pendingLoad != null) DoLoad();
			Compact();
		}
		static void DestroyPending()
		{
			for (int guard = 0; pendingDestroy.Count > 0 && guard < 100; guard++)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.IsAsset) { Log("Destroying assets is not permitted to avoid data loss: " + g.objName); return; }
				Disable(g);
				if (g.destroyed) return;
				Mark(g);
				if (g.tr.parentT is not null) g.tr.parentT.children.Remove(g.tr);
			}
			else if (o is Component c)
			{
				if (c is Transform) { Log("Can't destroy Transform component of '" + c.go.objName + "'."); return; }
				if (c.go.IsAsset) return;
				if (c is MonoBehaviour mb && mb.on) { mb.on = false; Messages.Call(mb, "OnDisable", null, false); }
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Disable(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour mb && mb.on) { mb.on = false; Messages.Call(mb, "OnDisable", null, false); }
			foreach (Transform ch in g.tr.children.ToArray()) Disable(ch.go);
		}
		static void Mark(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.comps) { c.destroyed = true; if (c is MonoBehaviour mb) mb.on = false; }
			foreach (Transform ch in g.tr.children) Mark(ch.go);
		}
		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(c => c.destroyed);
			tickers.RemoveAll(c => c.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			cameras.RemoveAll(c => c.destroyed);
			invokes.RemoveAll(i => i.cancelled || i.mb.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		static void DoLoad()
		{
			PendingLoad load = pendingLoad;
			pendingLoad = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.tr.parentT is null && !g.isAsset && !g.kept) { Disable(g); Mark(g); }
			Compact();
			Application.loaded = load.index;
			BuildScene(delegate { if (LoadScene != null) LoadScene(load.index, load.name); });
			// As Unity does: after the new scene's Awake and OnEnable, before its Start.
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.on && !mb.destroyed) Messages.Call(mb, "OnLevelWasLoaded", load.index, true);
			foreach (AsyncOperation op in load.ops) op.done = true;
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate)
		{
			invokes.Add(new Invocation { mb = mb, name = name, due = Time.t + delay, rate = rate });
		}
		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			foreach (Invocation i in invokes) if (ReferenceEquals(i.mb, mb) && (name == null || i.name == name)) i.cancelled = true;
		}
		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				for (int n = 0; n < 1000 && !i.cancelled && !i.mb.destroyed && i.due <= Time.t + Epsilon; n++)
				{
					if (i.rate < 0f) i.cancelled = true;
					else i.due = i.rate > 0f ? i.due + i.rate : Time.t + 1e-6f;
					MethodInfo m = Messages.Lookup(i.mb.GetType(), i.name)[0];
					if (m == null)
					{
						Log("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
						i.cancelled = true;
					}
					else Messages.Invoke(i.mb, m, null);
				}
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string byName)
		{
			if (routine == null) return null;
			if (!mb.go.Running)
			{
				Log("Coroutine couldn't be started because the the game object '" + mb.go.objName + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine, byName = byName };
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static Coroutine StartRoutineByName(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Messages.Lookup(mb.GetType(), name);
			MethodInfo m = hasArg && ms[1] != null ? ms[1] : ms[0] ?? ms[1];
			if (m == null) { Log("Coroutine '" + name + "' couldn't be started!"); return null; }
			if (!mb.go.Running)
			{
				Log("Coroutine couldn't be started because the the game object '" + mb.go.objName + "' is inactive!");
				return null;
			}
			// As in Unity, the method runs even when it returns no IEnumerator (a void method runs once).
			object r = Messages.Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { hasArg ? arg : null } : null);
			return StartRoutine(mb, r as IEnumerator, name);
		}
		internal static void StopRoutines(MonoBehaviour mb, string name)
		{
			foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, mb) && co.byName == name) co.done = true;
		}
		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.wait = y;
			co.waitFrame = frameCount;
			if (y is WaitForSeconds w) co.until = Time.t + w.seconds;
		}
		static bool Ready(Coroutine co)
		{
			if (frameCount <= co.waitFrame) return false;
			object y = co.wait;
			if (y is WaitForSeconds) return Time.t >= co.until - Epsilon;
			if (y is WWW www) return www.isDone;
			if (y is Coroutine c) return c.done;
			if (y is AsyncOperation op) return op.isDone;
			return true;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.Running) { co.done = true; continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- physics ----
		internal static bool Bounds(Collider c, out Vector3 centre, out Vector3 half)
		{
			centre = c.transform.position;
			Vector3 s = Vector3.Scale(c.size, c.transform.lossyScale);
			half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			return !c.destroyed && c.go.Running;
		}
		static bool Related(GameObject a, GameObject b)
		{
			for (Transform t = a.tr; t is not null; t = t.parentT) if (ReferenceEquals(t.go, b)) return true;
			for (Transform t = b.tr; t is not null; t = t.parentT) if (ReferenceEquals(t.go, a)) return true;
			return false;
		}
		static void Triggers()
		{
			List<Collider> live = new List<Collider>();
			List<Vector3> cs = new List<Vector3>(), hs = new List<Vector3>();
			foreach (Collider c in colliders)
				if (Bounds(c, out Vector3 ce, out Vector3 h)) { live.Add(c); cs.Add(ce); hs.Add(h); }
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> enters = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Vector3 d = cs[i] - cs[j], h = hs[i] + hs[j];
					if (Math.Abs(d.x) >= h.x || Math.Abs(d.y) >= h.y || Math.Abs(d.z) >= h.z) continue;
					if (Related(live[i].go, live[j].go)) continue;
					var key = (live[i], live[j]);
					now.Add(key);
					if (!touching.Contains(key)) enters.Add(key);
				}
			touching = now;
			foreach (var (a, b) in enters)
			{
				if (!a.destroyed) a.go.Deliver("OnTriggerEnter", b, true);
				if (!b.destroyed) b.go.Deliver("OnTriggerEnter", a, true);
			}
		}

		// ---- errors ----
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string text = e.GetType().Name + ": " + e.Message;
			string at = GameFrame(e);
			if (at != null) text += " (at " + at + ")";
			Errors.Add(text);
			Log(text);
		}
		static string GameFrame(Exception e)
		{
			string first = null;
			foreach (StackFrame f in new StackTrace(e, true).GetFrames())
			{
				MethodBase m = f.GetMethod();
				if (m == null || m.DeclaringType == null) continue;
				string where = m.DeclaringType.FullName + "." + m.Name + (f.GetFileName() != null ? " " + System.IO.Path.GetFileName(f.GetFileName()) + ":" + f.GetFileLineNumber() : "");
				if (first == null) first = where;
				string asm = m.DeclaringType.Assembly.GetName().Name;
				if (asm == "UnityEngine" || asm == "NGUI" || asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm == "netstandard" || asm == "mscorlib") continue;
				return where;
			}
			return first;
		}
	}

	// Finds and calls methods by name, as Unity's messages do: any access level, declared or inherited.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// [0] the nearest method of that name with no parameter, [1] with one parameter.
		internal static MethodInfo[] Lookup(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] r)) return r;
			r = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n < 2 && r[n] == null) r[n] = m;
				}
			cache[(type, name)] = r;
			return r;
		}
		internal static bool Has(Type type, string name) { MethodInfo[] r = Lookup(type, name); return r[0] != null || r[1] != null; }

		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Lookup(mb.GetType(), name);
			if (ms[0] == null && ms[1] == null) return false;
			object r = null;
			if (hasArg && ms[1] != null && Accepts(ms[1], arg)) r = Invoke(mb, ms[1], new object[] { arg });
			else if (ms[0] != null) r = Invoke(mb, ms[0], null);
			else Engine.Log("Failed to call function " + name + " of class " + mb.GetType().Name + ": the parameter does not match.");
			// A message method that returns IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
			if (r is IEnumerator it) Engine.StartRoutine(mb, it, null);
			return true;
		}
		static bool Accepts(MethodInfo m, object arg)
		{
			Type p = m.GetParameters()[0].ParameterType;
			return arg == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(arg);
		}
		// Calls m; an exception is logged and recorded, as Unity does, and the engine carries on.
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Engine.Report(e); return null; }
		}
	}
}
