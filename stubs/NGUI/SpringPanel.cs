// Stand-in for NGUI's SpringPanel: while enabled, eases its object's local position to target.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		Transform t = transform;
		t.localPosition = Vector3.Lerp(t.localPosition, target, strength * Time.deltaTime);
		if (Vector3.Distance(t.localPosition, target) < 0.01f)
		{
			t.localPosition = target;
			enabled = false;
		}
	}
}
