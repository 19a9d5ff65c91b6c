/*
 * Places this object once, at start, relative to an anchor, then removes the component.
 */
using UnityEngine;

public class nwAlign : MonoBehaviour
{
	public UIAnchor alignBy;

	public float xOffset;

	public bool x;

	public bool y;

	private void Start()
	{
		Vector3 localPosition = base.transform.localPosition;
		if (x)
		{
			// The new x is the anchor's x times (1 - xOffset); for example an anchor at x 200 with
			// xOffset 0.25 puts this object at 150.
			localPosition.x = alignBy.transform.localPosition.x - alignBy.transform.localPosition.x * xOffset;
		}
		base.transform.localPosition = localPosition;
		Object.Destroy(this);
	}

	private void Update()
	{
	}
}
