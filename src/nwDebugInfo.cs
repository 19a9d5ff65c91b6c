/*
 * Shows the quality level, anti-aliasing and frame rate in a UILabel. With timeScale 1 and
 * deltaTime 0.02, FPS reads 50.
 */
using UnityEngine;

public class nwDebugInfo : MonoBehaviour {
	void Start () {
		infoLabel = GetComponent( typeof( UILabel ) ) as UILabel;
	}
	void Update () {
		if ( Time.time - last < 0.001f )
			return;
		last = Time.time;
		infoLabel.text = " Quality: " + QualitySettings.GetQualityLevel() + "    I    AA:" + QualitySettings.antiAliasing + "x    I    FPS: " + ( Time.timeScale / Time.deltaTime).ToString( "f0" ) ;
	}
	UILabel infoLabel;
	float last;
}
