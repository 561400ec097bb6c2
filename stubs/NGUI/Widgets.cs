// Stand-in for the NGUI 2.x UI library: widgets (UIWidget, UISprite, UISlicedSprite, UILabel) and the panel and
// sprite-animation types. Nothing is drawn; they keep what is set.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	Color c = Color.white;
	public Color color { get { return c; } set { c = value; } }
	public float alpha { get { return c.a; } set { c.a = value; } }
}

public class UISprite : UIWidget
{
	string sprite = "";
	public string spriteName { get { return sprite; } set { sprite = value; } }
}

public class UISlicedSprite : UISprite { }

public class UILabel : UIWidget
{
	string t = "";
	public string text { get { return t; } set { t = value ?? ""; } }
}

public class UIPanel : MonoBehaviour { }

public class UISpriteAnimation : MonoBehaviour { }
