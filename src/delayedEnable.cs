/*
 * Activates the target object once the delay in seconds has passed after Start.
 */
using UnityEngine;
using System.Collections;

public class delayedEnable : MonoBehaviour
{
	public GameObject target;
	public float delay;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(delay);
		target.SetActive(true);
	}
}
