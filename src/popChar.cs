/*
 * SHOW activates this object, then plays its Animation component's default clip.
 */
using UnityEngine;

public class popChar : MonoBehaviour
{
	public void SHOW()
	{
		gameObject.SetActive(true);
		(GetComponent(typeof(Animation)) as Animation).Play();
	}
}
