/*
 * initColors paints every sprite in arrows with uniColor.
 */
using UnityEngine;

public class nwRotationHighlighter : MonoBehaviour
{
	public Color uniColor;
	public Color activeColor;
	public UISprite[] arrows;

	public void initColors()
	{
		for (int i = 0; i < arrows.Length; i++) {
			arrows[i].color = uniColor;
		}
	}
}
