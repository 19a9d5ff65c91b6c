/*
 * Deactivates obj after waitTime seconds, then removes this component from its object.
 */
using UnityEngine;
using System.Collections;

public class nwDisableObject : MonoBehaviour
{
	public float waitTime;
	public GameObject obj;
	IEnumerator Start () {
		yield return new WaitForSeconds ( waitTime );
		obj.SetActive ( false );
		Destroy ( this );
	}	
}
