// Stand-in for the Unity 4 engine (UnityEngine): Object (null rules, Instantiate, Destroy, DontDestroyOnLoad),
// GameObject (components, lookup, tags, active state, SendMessage), Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NGUI")]

namespace UnityEngine
{
	public class Object
	{
		internal string objName;
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c is not null && c.go is not null ? c.go.objName : objName; }
			set { Component c = this as Component; if (c is not null && c.go is not null) c.go.objName = value; else objName = value; }
		}

		internal static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xd = Dead(x), yd = Dead(y);
			if (xd || yd) return xd && yd;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		/// <summary>
		/// Equals is plain reference identity here, so a destroyed object does not equal null,
		/// while Unity's Equals uses the same destroyed-counts-as-null rule as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Components have no objName of their own, so a Component prints with no name and the
		/// short type name here, while Unity prints the GameObject's name and the full type name,
		/// such as "(UnityEngine.Transform)".
		/// </summary>
		public override string ToString() { return objName + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, true, position, rotation); }
		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		public static void DestroyObject(Object obj) { Engine.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component c ? c.go : null);
			if ((object)go != null) go.Root.kept = true;
		}
		internal object ShallowCopy() { return MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal Transform tr;
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, wasActive, kept, isAsset;
		internal string tagName = "Untagged";
		internal int layerIndex;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			objName = name;
			isAsset = asset;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			if (!asset) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public string tag { get { return tagName; } set { tagName = value; } }
		public int layer { get { return layerIndex; } set { layerIndex = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		// Unity 4: true when this object and all its parents are active.
		public bool active
		{
			get { return ActiveInHierarchy; }
			set { selfActive = value; Engine.Refresh(this); }
		}
		public void SetActiveRecursively(bool state)
		{
			SetFlags(this, state);
			Engine.Refresh(this);
		}
		static void SetFlags(GameObject g, bool state)
		{
			g.selfActive = state;
			foreach (Transform c in g.tr.children.ToArray()) SetFlags(c.go, state);
		}

		internal bool ActiveInHierarchy
		{
			get { for (Transform t = tr; t is not null; t = t.parentT) if (!t.go.selfActive) return false; return true; }
		}
		internal GameObject Root { get { Transform t = tr; while (t.parentT is not null) t = t.parentT; return t.go; } }
		internal bool IsAsset { get { return Root.isAsset; } }
		internal bool InScene { get { return !destroyed && !IsAsset; } }
		internal bool Running { get { return InScene && ActiveInHierarchy; } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.type != null && (object)FindComponent(rc.type) == null) AddComponent(rc.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(this, false);
			return c;
		}
		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			Engine.Register(c);
		}

		internal Component FindComponent(Type t)
		{
			foreach (Component c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)FindComponent(typeof(T)); }
		public T GetComponentInChildren<T>() where T : Component
		{
			Component c = FindComponent(typeof(T));
			if (c is not null) return (T)c;
			foreach (Transform ch in tr.children)
			{
				if (!ch.go.ActiveInHierarchy) continue;
				T r = ch.go.GetComponentInChildren<T>();
				if (r is not null) return r;
			}
			return null;
		}
		internal T[] ComponentsOf<T>() where T : Component
		{
			List<T> l = new List<T>();
			foreach (Component c in comps) if (!c.destroyed && c is T t) l.Add(t);
			return l.ToArray();
		}
		internal T[] ComponentsInChildren<T>() where T : Component
		{
			List<T> l = new List<T>();
			Collect(this, l, true);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> l, bool self) where T : Component
		{
			if (!self && !g.ActiveInHierarchy) return;
			foreach (Component c in g.comps) if (!c.destroyed && c is T t) l.Add(t);
			foreach (Transform ch in g.tr.children) Collect(ch.go, l, false);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (!g.Running || g.objName != parts[parts.Length - 1]) continue;
				Transform t = g.tr;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parentT;
					ok = t is not null && t.go.objName == parts[i];
				}
				if (ok && rooted && t.parentT is not null) ok = false;
				if (ok) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// Any string is accepted as a tag here, so an undefined tag simply finds nothing, and the
		/// tag setters accept any value too, while Unity throws for a tag that is not defined in
		/// its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Engine.objects) if (g.tagName == tag && g.Running) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in Engine.objects) if (g.tagName == tag && g.Running) l.Add(g);
			return l.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, true); }
		public void SendMessageUpwards(string methodName)
		{
			bool any = false;
			for (Transform t = tr; t is not null; t = t.parentT) any |= t.go.Deliver(methodName, null, false);
			if (!any) Engine.Log("SendMessage " + methodName + " has no receiver!");
		}
		internal void Send(string methodName, object arg, bool hasArg, bool requireReceiver)
		{
			if (!Deliver(methodName, arg, hasArg) && requireReceiver) Engine.Log("SendMessage " + methodName + " has no receiver!");
		}
		// Calls the method on every MonoBehaviour (disabled ones too); false when none has it.
		internal bool Deliver(string methodName, object arg, bool hasArg)
		{
			if (!Running) return false;
			bool any = false;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) any |= Messages.Call(mb, methodName, arg, hasArg);
			return any;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public string tag { get { return go.tagName; } set { go.tagName = value; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return go.GetComponent<ParticleEmitter>(); } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.ComponentsOf<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.ComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		// Called on a fresh clone after its fields were copied from the original.
		internal virtual void OnCloned(Component original) { }
		// Called once a frame (after Update) for the engine's own components that keep time.
		internal virtual void Tick(float dt) { }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb) Engine.UpdateOn(mb);
			}
		}
	}

	/// <summary>
	/// Only the one-type constructor exists here, while Unity's RequireComponent also takes two or
	/// three types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : System.Attribute
	{
		internal Type type;
		public RequireComponent(Type t) { type = t; }
	}
}
