/*
 * Runs a popup that offers to unlock a galaxy, using tweens and a character that slides in and
 * out. enablePopup fills in the galaxy's texture and name, resets the popup to a tenth of its
 * size, and plays the open and character tweens. close plays the closing tweens and briefly blocks
 * reopening. thankYou shows a thank-you text, then closes and hides the popup.
 */
using System.Collections;
using UnityEngine;

public class nwBuyPopup : MonoBehaviour
{
	public GameObject popup;

	public TweenPosition closeTween;

	public TweenScale openTween;

	public TweenPosition charTween;

	public TweenPosition charCloseTween;

	public UILabel galaxyName;

	public Renderer buyMat;

	public UILabel textLabel;

	private bool panelClosed = true;

	private void Start()
	{
		charTween.gameObject.SetActive(false);
	}

	public void enablePopup(Galaxy G)
	{
		// panelClosed is false only during closePanel's 0.5-second animation, so calls made then
		// are ignored.
		if (panelClosed)
		{
			// Writing to sharedMaterial changes the texture for every renderer using that
			// material.
			buyMat.sharedMaterial.mainTexture = G.galaxyTexture;
			galaxyName.text = "Unlock [ff0000]" + G.galaxyName;
			popup.transform.localPosition = Vector3.zero;
			popup.transform.localScale = Vector3.one / 10f;
			charTween.gameObject.SetActive(true);
			charTween.enabled = true;
			charTween.Reset();
			charTween.Play();
			openTween.enabled = true;
			openTween.Reset();
			openTween.Play();
			popup.SetActive(true);
		}
	}

	private void rate()
	{
		Debug.Log("Rated");
		StartCoroutine(thankYou());
	}

	private void rated()
	{
		StartCoroutine(thankYou());
	}

	private IEnumerator thankYou()
	{
		textLabel.text = "THANK YOU!";
		yield return new WaitForSeconds(2f);
		closeTween.enabled = true;
		yield return new WaitForSeconds(1f);
		popup.SetActive(false);
	}

	public void close()
	{
		StartCoroutine(closePanel());
	}

	private IEnumerator closePanel()
	{
		panelClosed = false;
		// Closing stores -1 under "rate".
		PlayerPrefs.SetInt("rate", -1);
		closeTween.enabled = true;
		charCloseTween.enabled = true;
		charCloseTween.Reset();
		charCloseTween.Play();
		yield return new WaitForSeconds(0.5f);
		panelClosed = true;
		// The character object is hidden again, as in Start, so the next enablePopup starts it
		// fresh.
		charTween.gameObject.SetActive(false);
	}
}
