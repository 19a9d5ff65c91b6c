// Stand-in for NGUI's UIPanel: holds its alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
