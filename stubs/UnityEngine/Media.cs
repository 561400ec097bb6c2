// Stand-in for the Unity 4 engine (UnityEngine): legacy Animation, audio and legacy particles. Nothing is heard or
// drawn; clips play for their length of game time (1 s) and then stop unless they loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0 }
	public enum WrapMode { Once = 1 }

	public sealed class AnimationState
	{
		internal bool playing;
		internal float length = 1f;
		int lay;
		float t;
		internal AnimationState() { }
		public int layer { get { return lay; } set { lay = value; } }
		public float time { get { return t; } set { t = value; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		WrapMode wrap = WrapMode.Once;
		string first;

		AnimationState State(string name)
		{
			if (name == null) name = "";
			if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
			if (first == null) first = name;
			return s;
		}
		/// <summary>
		/// Any name, unknown or null, gets a fresh state here through State, while Unity returns
		/// null for a clip name the Animation does not have.
		/// </summary>
		public AnimationState this[string name] { get { return State(name); } }
		public WrapMode wrapMode { get { return wrap; } set { wrap = value; } }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
		public bool IsPlaying(string name) { return name != null && states.TryGetValue(name, out AnimationState s) && s.playing; }

		public bool Play() { return Play(first ?? "default"); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// This always succeeds and creates a state for an unknown name, while Unity returns false
		/// for a clip it does not have.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation);
			foreach (AnimationState o in states.Values)
				if (!ReferenceEquals(o, s) && o.layer == s.layer) { o.playing = false; o.time = 0f; }
			Blend(animation);
			return true;
		}
		public void Blend(string animation)
		{
			AnimationState s = State(animation);
			if (!s.playing) { s.playing = true; s.time = 0f; }
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0f; } }
		public void Stop(string name) { if (name != null && states.TryGetValue(name, out AnimationState s)) { s.playing = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0f; }
		/// <summary>
		/// Sample does nothing here, while Unity applies the current animation state to the object
		/// at once.
		/// </summary>
		public void Sample() { }

		internal override void Tick(float dt)
		{
			if (!enabledFlag || !go.Running) return;
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += dt;
				if (s.time < s.length) continue;
				s.playing = false;
				s.time = 0f;
			}
		}
		internal override void OnCloned(Component original)
		{
			foreach (var p in ((Animation)original).states) states[p.Key] = new AnimationState { layer = p.Value.layer, length = p.Value.length };
		}
	}

	public class AudioClip : Object
	{
		internal float len = 1f;
		internal AudioClip() { objName = ""; }
		public float length { get { return len; } }
	}

	public static class AudioListener
	{
		internal static bool paused;
		public static bool pause { get { return paused; } set { paused = value; } }
	}

	// isPlaying: from Play until Stop, or until the clip's length of game time has passed (unless it loops).
	public class AudioSource : Behaviour
	{
		AudioClip c;
		float vol = 1f, elapsed;
		bool lp, playing;
		public AudioClip clip { get { return c; } set { c = value; } }
		public float volume { get { return vol; } set { vol = Mathf.Clamp(value, 0f, 1f); } }
		public bool loop { get { return lp; } set { lp = value; } }
		public bool isPlaying { get { return playing; } }
		public void Play()
		{
			elapsed = 0f;
			playing = !Dead(c) && enabledFlag && go.Running;
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
		internal override void Tick(float dt)
		{
			if (!playing) return;
			if (!enabledFlag || !go.Running) { playing = false; return; }
			if (lp || AudioListener.paused) return;
			elapsed += dt;
			if (Dead(c) || elapsed >= c.len) playing = false;
		}
		internal override void OnCloned(Component original) { playing = false; elapsed = 0f; }
	}

	public struct Particle
	{
		Vector3 pos;
		float e;
		public Vector3 position { get { return pos; } set { pos = value; } }
		public float energy { get { return e; } set { e = value; } }
	}

	// While emit is on: one particle a frame at the emitter's position, energy 1 falling by deltaTime, at most 50.
	public class ParticleEmitter : Component
	{
		readonly List<Particle> parts = new List<Particle>();
		bool em = true;
		float min = 0.1f, max = 0.1f;
		public bool emit { get { return em; } set { em = value; } }
		public float minSize { get { return min; } set { min = value; } }
		public float maxSize { get { return max; } set { max = value; } }
		public Particle[] particles
		{
			get { return parts.ToArray(); }
			set { parts.Clear(); if (value != null) parts.AddRange(value); }
		}
		internal override void Tick(float dt)
		{
			if (!go.Running) return;
			for (int i = parts.Count - 1; i >= 0; i--)
			{
				Particle p = parts[i];
				p.energy -= dt;
				if (p.energy <= 0f) parts.RemoveAt(i); else parts[i] = p;
			}
			if (em && parts.Count < 50) parts.Add(new Particle { position = transform.position, energy = 1f });
		}
	}

	public class ParticleAnimator : Component
	{
		float grow;
		public float sizeGrow { get { return grow; } set { grow = value; } }
	}
}
