// Stand-in for the Unity 4 engine (UnityEngine): rendering, meshes, text and immediate-mode GUI. Nothing is drawn;
// these keep what is set (materials per renderer, texture offsets, mesh data) and GUI.Button answers host clicks.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { internal Texture() { objName = ""; } }
	public class Texture2D : Texture { internal Texture2D() { } }
	public class Font : Object { internal Font() { objName = ""; } }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		internal Shader() { objName = ""; }
		/// <summary>
		/// In this stub, any non-null name gives a shader, the same object for that name on every
		/// call. Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader { objName = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		Texture tex;
		Shader sh;
		internal Material() { objName = ""; }
		internal Material(Material source) : this() { if ((object)source != null) { objName = source.objName; CopyProperties(source); } }
		internal void CopyProperties(Material source)
		{
			tex = source.tex; sh = source.sh;
			foreach (var p in source.colors) colors[p.Key] = p.Value;
			foreach (var p in source.offsets) offsets[p.Key] = p.Value;
			foreach (var p in source.scales) scales[p.Key] = p.Value;
		}

		public Color color { get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; } set { colors["_Color"] = value; } }
		public Texture mainTexture { get { return tex; } set { tex = value; } }
		public Vector2 mainTextureOffset { get { return offsets.TryGetValue("_MainTex", out Vector2 v) ? v : new Vector2(0, 0); } set { offsets["_MainTex"] = value; } }
		public Vector2 mainTextureScale { get { return scales.TryGetValue("_MainTex", out Vector2 v) ? v : new Vector2(1, 1); } set { scales["_MainTex"] = value; } }
		public Shader shader { get { return sh; } set { sh = value; } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	// One material slot. Reading material makes (once) a copy of the shared material that only this renderer uses.
	public class Renderer : Component
	{
		bool on = true, own;
		Material mat;
		public bool enabled { get { return on; } set { on = value; } }
		public Material sharedMaterial { get { return mat; } set { mat = value; own = false; } }
		public Material material
		{
			get
			{
				// The copy keeps the shared material's name unchanged here. Unity instead names
				// such a copy with an " (Instance)" suffix.
				if (!own) { mat = new Material(mat); own = true; }
				return mat;
			}
			set { mat = value; own = true; }
		}
		public Material[] materials
		{
			get { return new Material[] { material }; }
			set { if (value != null && value.Length > 0) material = value[0]; }
		}
		internal override void OnCloned(Component original) { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();
		public void SetPosition(int index, Vector3 position)
		{
			while (points.Count <= index) points.Add(Vector3.zero);
			points[index] = position;
		}
		// For the host (through InternalsVisibleTo): the positions set so far.
		internal Vector3[] Positions { get { return points.ToArray(); } }
		internal override void OnCloned(Component original) { base.OnCloned(original); points.AddRange(((LineRenderer)original).points); }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[] tris = new int[0];
		public Mesh() { objName = ""; }
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = value == null ? new int[0] : (int[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { if ((object)m == null) m = new Mesh(); return m; } set { m = value; } }
	}

	public enum TextAnchor { MiddleLeft = 3 }

	public class TextMesh : Component
	{
		string t = "";
		int size;
		TextAnchor a;
		public string text { get { return t; } set { t = value; } }
		public int fontSize { get { return size; } set { size = value; } }
		public TextAnchor anchor { get { return a; } set { a = value; } }
	}

	public class GUIStyleState
	{
		Color c = new Color(0, 0, 0, 1);
		public Color textColor { get { return c; } set { c = value; } }
	}

	public class GUIStyle
	{
		GUIStyleState n = new GUIStyleState();
		Font f;
		public GUIStyle() { }
		public GUIStyleState normal { get { return n; } set { n = value; } }
		public Font font { get { return f; } set { f = value; } }
	}

	// Immediate-mode GUI: nothing is drawn and no button is pressed.
	public static class GUI
	{
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return false;
		}
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
