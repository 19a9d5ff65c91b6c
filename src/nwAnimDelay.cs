/*
 * Holds an animation almost still for delay seconds, then plays it at normal speed and removes
 * this component.
 */
using System.Collections;
using UnityEngine;

public class nwAnimDelay : MonoBehaviour
{
	public Animation anim;

	public float delay;

	private IEnumerator Start()
	{
		Debug.Log(anim.clip.name);
		// A speed of 0.01 keeps the clip close to its first frame while the delay runs.
		anim[anim.clip.name].speed = 0.01f;
		yield return new WaitForSeconds(delay);
		anim[anim.clip.name].speed = 1f;
		anim.Play();
		Object.Destroy(this);
	}
}
