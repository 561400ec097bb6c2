// Stand-in for the Unity 4 engine (UnityEngine): a perspective Camera, the fixed Screen of a portrait phone,
// and Input as the host sets it through Engine (touches, keys, mouse position, acceleration).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	// Looks along its transform's forward; pixel (0,0) is the bottom-left of the screen; z is the distance along forward.
	public class Camera : Behaviour
	{
		float fov = 60f, asp = -1f;
		const float Near = 0.3f;
		public float fieldOfView { get { return fov; } set { fov = value; } }
		public float aspect { get { return asp > 0f ? asp : (float)Screen.width / Screen.height; } set { asp = value; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras)
					if (!c.destroyed && c.enabledFlag && c.go.tagName == "MainCamera" && c.go.Running) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fov * Math.PI / 360.0); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = TanHalf * l.z;
			if (h == 0f) return new Vector3(0.5f, 0.5f, 0f);
			return new Vector3((l.x / (h * aspect) + 1f) * 0.5f, (l.y / h + 1f) * 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			float h = TanHalf * position.z;
			Vector3 l = new Vector3(nx * h * aspect, ny * h, position.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, Near));
			return new Ray(p, p - transform.position);
		}
	}

	public enum TouchPhase { Moved = 1 }

	// The host builds touches with Engine.MakeTouch(position, phase) and puts them in Engine.Touches.
	public struct Touch
	{
		Vector2 pos;
		TouchPhase ph;
		internal Touch(Vector2 position, TouchPhase phase) { pos = position; ph = phase; }
		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return ph; } }
	}

	public enum KeyCode { Escape = 27, Home = 278 }

	public static class Input
	{
		public static int touchCount { get { return Engine.Touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }
		public static bool GetKey(KeyCode key) { return Engine.KeyIsDown(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.KeyIsDown(key); }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		public static Vector3 acceleration { get { return Engine.Acceleration; } }
	}

	// Box colliders only: the box is centred on the transform's position and sized by size * lossyScale.
	public class Collider : Component
	{
		// The host's BoxCollider size (local units, before the transform's scale).
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		Collider c;
		Vector3 p;
		internal float distance;
		internal RaycastHit(Collider collider, Vector3 point, float distance) { c = collider; p = point; this.distance = distance; }
		public Collider collider { get { return c; } }
		public Vector3 point { get { return p; } }
		public Transform transform { get { return (object)c == null ? null : c.transform; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}
		// Nearest box in front of the origin (a box the ray starts inside is not hit), within distance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0f) return false;
			bool hit = false;
			float best = distance;
			foreach (Collider c in Engine.colliders.ToArray())
			{
				if (((1 << c.go.layerIndex) & layerMask) == 0 || !Engine.Bounds(c, out Vector3 ce, out Vector3 h)) continue;
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				if (!Slab(origin.x, d.x, ce.x - h.x, ce.x + h.x, ref tmin, ref tmax)) continue;
				if (!Slab(origin.y, d.y, ce.y - h.y, ce.y + h.y, ref tmin, ref tmax)) continue;
				if (!Slab(origin.z, d.z, ce.z - h.z, ce.z + h.z, ref tmin, ref tmax)) continue;
				if (tmin < 0f || tmin > tmax || tmin > best) continue;
				best = tmin;
				hit = true;
				hitInfo = new RaycastHit(c, origin + d * tmin, tmin);
			}
			return hit;
		}
		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-12f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			if (a > b) { float t = a; a = b; b = t; }
			if (a > tmin) tmin = a;
			if (b < tmax) tmax = b;
			return tmin <= tmax;
		}
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> names = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "Enemy", 8 }
		};
		public static int NameToLayer(string layerName) { return layerName != null && names.TryGetValue(layerName, out int l) ? l : -1; }
	}
}
