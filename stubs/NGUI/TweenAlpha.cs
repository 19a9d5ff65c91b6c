// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget (else the panel) on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); return w != null ? w.alpha : p != null ? p.alpha : 1f; }
		set { UIWidget w = GetComponent<UIWidget>(); UIPanel p = GetComponent<UIPanel>(); if (w != null) w.alpha = value; else if (p != null) p.alpha = value; }
	}

	protected override void Sample(float factor) { alpha = Mathf.Lerp(from, to, factor); }
}
