// Stand-in for the NGUI UI library: the widgets, buttons and tweens that the scripts use, keeping their
// values as NGUI does; nothing is drawn.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = new Color(1f, 1f, 1f, 1f);
	public Pivot pivot = Pivot.Center;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 16;
	public UIFont bitmapFont;
	public Color gradientTop, gradientBottom;

	// The printed width: each character shown, colour tags left out, is half the font size wide.
	public int width { get { return Regex.Replace(text, @"\[([0-9a-fA-F]{6}|-)\]", string.Empty).Length * fontSize / 2; } }
}

public class UIButton : MonoBehaviour
{
	public string normalSprite, hoverSprite;
}

// Moves the widget's alpha from `from` to `to` along the curve over `duration` seconds.
public class TweenAlpha : MonoBehaviour
{
	public float from, to = 1f, duration = 1f, tweenFactor;
	public AnimationCurve animationCurve;
	bool _playing;

	public void PlayForward() { _playing = true; }

	void Update()
	{
		if (!_playing) return;
		tweenFactor = Math.Min(1f, tweenFactor + Time.deltaTime / duration);
		GetComponent<UIWidget>().alpha = from + (to - from) * animationCurve.Evaluate(tweenFactor);
		_playing = tweenFactor < 1f;
	}
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}

public class UIRoot : MonoBehaviour { }

public class UIFont : MonoBehaviour { }
