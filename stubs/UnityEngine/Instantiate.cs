// Stand-in for the Unity 4 engine (UnityEngine): what Object.Instantiate does. It clones a GameObject with its
// children and components, copies the serialized fields and points references inside the original at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engineAsm = typeof(Object).Assembly;

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component oc ? oc.go : null);
			if (src is null)
			{
				// Any Object that is not a GameObject, Component or Material is copied member by
				// member here, so its reference-type fields are shared with the original, whereas
				// Unity copies an Object's serialized data.
				Object copy = original is Material m ? new Material(m) : (Object)original.ShallowCopy();
				copy.objName = original.objName + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Engine.holding++;
			try
			{
				root = CopyTree(src, null, map);
				foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
					if (p.Key is Component s && !(s is Transform)) CopyFields(s, (Component)p.Value, map);
				root.objName = src.objName + "(Clone)";
				root.tr.lp = place ? position : src.tr.position;
				root.tr.lr = place ? Quaternion.Normalized(rotation) : src.tr.rotation;
				root.tr.ls = src.tr.ls;
			}
			finally { Engine.holding--; }
			Engine.Refresh(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.objName);
			g.selfActive = src.selfActive;
			g.tagName = src.tagName;
			g.layerIndex = src.layerIndex;
			g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
			map[src] = g;
			map[src.tr] = g.tr;
			if (parent is not null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
			foreach (Component c in src.comps)
			{
				if (c.destroyed || c is Transform) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(d);
				map[c] = d;
			}
			foreach (Transform ch in src.tr.children) if (!ch.go.destroyed) CopyTree(ch.go, g.tr, map);
			return g;
		}

		// The engine's and NGUI's own components copy all their state; game scripts copy what Unity serializes:
		// public instance fields of serializable types.
		static void CopyFields(Component s, Component d, Dictionary<object, object> map)
		{
			if (s is Behaviour sb) ((Behaviour)d).enabledFlag = sb.enabledFlag;
			for (Type t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool own = t.Assembly == engineAsm || t.Assembly.GetName().Name == "NGUI";
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					// Game-script fields count only when public, so a private field marked
					// [SerializeField] is left at its default in the clone here, while Unity
					// copies it like a public one.
					if (!own && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType))) continue;
					f.SetValue(d, CopyValue(f.GetValue(s), map, 0));
				}
			}
			d.OnCloned(s);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == engineAsm) return t.IsValueType || t == typeof(GUIStyle) || t == typeof(GUIStyleState);
			string asm = t.Assembly.GetName().Name;
			if (asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm == "mscorlib" || asm == "netstandard") return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object r) ? r : o;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			if (t.IsValueType || depth > 8 || t.Assembly == engineAsm || !Serializable(t)) return v;
			// A [Serializable] class of the game: copied by value, field by field.
			object c;
			try { c = Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.DeclaringType.IsValueType))
						f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}
