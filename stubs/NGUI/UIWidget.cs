// Stand-in for NGUI's UIWidget: holds its colour (alpha is the colour's a) and width.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }
}
