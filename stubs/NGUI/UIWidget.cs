// Stand-in for the NGUI user-interface kit: the widgets (UIWidget and the label, sprite and texture built on it,
// and the atlas a sprite names). Nothing is drawn; each widget holds what the code sets and gives it back.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;
	int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize = 16;
	public int maxLineCount;
}

public class UISprite : UIWidget
{
	// Not made blank in a placeholder: nothing reads a sprite's atlas but to hand it on.
	[System.NonSerialized] public UIAtlas atlas;
	public string spriteName;

	float mFillAmount = 1f;

	// How much of a filled sprite shows, 0 to 1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
}
