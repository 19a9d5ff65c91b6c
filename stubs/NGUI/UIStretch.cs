// Stand-in for NGUI's UIStretch: holds its camera.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public Camera uiCamera;
}
