using UnityEngine;

public class transitionFX : MonoBehaviour
{
	// Public: MENU replays the transition on every screen change.
	public void Start()
	{
		UITweener tween = GetComponent(typeof(UITweener)) as UITweener;
		tween.Reset();
		tween.enabled = true;
		CancelInvoke("hide");
		Invoke("hide", tween.delay + tween.duration);
	}

	private void hide()
	{
		gameObject.SetActive(false);
	}
}
