/*
 * Holds only an empty OnEnable, so attaching it adds no behaviour.
 */
using UnityEngine;

public class nwChartBoost : MonoBehaviour {	
	void OnEnable () {
	}
}
