// Stand-in for NGUI's UIAnchor: holds its camera.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
