// Stand-in for the Unity 4 engine (UnityEngine): Transform, the hierarchy with local and world position,
// rotation and scale, FindChild paths, Translate/Rotate/RotateAround/LookAt.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = Quaternion.Normalized(value); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lr * Vector3.Scale(ls, p) + lp;
			return parentT is null ? v : parentT.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT is not null) p = parentT.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = Quaternion.Normalized(parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		// Reparenting keeps the world position, rotation and (as far as it can) scale.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (ReferenceEquals(value, parentT)) return;
				for (Transform t = value; t is not null; t = t.parentT) if (ReferenceEquals(t, this)) return;
				Vector3 wp = position, wl = lossyScale;
				Quaternion wr = rotation;
				if (parentT is not null) parentT.children.Remove(this);
				parentT = value;
				if (value is not null) value.children.Add(this);
				position = wp;
				rotation = wr;
				if (value is not null)
				{
					Vector3 s = value.lossyScale;
					ls = new Vector3(Div(wl.x, s.x), Div(wl.y, s.y), Div(wl.z, s.z));
				}
				else ls = wl;
				Engine.Refresh(go);
			}
		}

		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException instead.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		// "a/b/c" walks direct children step by step; inactive children are found too.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.go.objName == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo) { ApplyRotation(Quaternion.Euler(eulerAngles), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { ApplyRotation(Quaternion.AngleAxis(angle, axis), relativeTo); }
		void ApplyRotation(Quaternion r, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = lr * r;
			else rotation = r * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
