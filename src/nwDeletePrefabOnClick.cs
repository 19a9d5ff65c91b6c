/*
 * On click, deletes all PlayerPrefs, then reloads the current level half a second later.
 */
using UnityEngine;
using System.Collections;

public class nwDeletePrefabOnClick : MonoBehaviour {
	IEnumerator OnClick () {
		PlayerPrefs.DeleteAll();
		yield return new WaitForSeconds( 0.5f );
		Application.LoadLevel ( Application.loadedLevel );
	}
}
