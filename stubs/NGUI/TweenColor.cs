// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		w.color = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f),
			Mathf.Lerp(from.b, to.b, f), Mathf.Lerp(from.a, to.a, f));
	}
}
