// Stand-in for NGUI's UIGrid: holds its reposition flag.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
}
