/*
 * Declares a component whose Start and Update are empty.
 */
using UnityEngine;

public class levelAO : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
