// Stand-in for NGUI's UITweener: once enabled, goes from its start (factor 0) to its end
// (factor 1) over duration seconds after delay, on real time (NGUI ignores timeScale),
// then disables itself. Reset rewinds to the start; Play enables it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	bool begun;
	float startTime;

	public void Reset()
	{
		begun = false;
		Sample(0f);
	}

	public void Play()
	{
		enabled = true;
	}

	// Protected, not private, so reflection on a subclass still finds it.
	protected void Update()
	{
		float now = Time.realtimeSinceStartup;
		if (!begun) { begun = true; startTime = now + delay; }
		if (now < startTime) return;
		float f = duration > 0f ? (now - startTime) / duration : 1f;
		if (f < 1f) { Sample(f); return; }
		Sample(1f);
		enabled = false;
	}

	protected abstract void Sample(float factor);
}
