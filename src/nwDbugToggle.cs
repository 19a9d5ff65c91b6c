/*
 * On click, sends this UIToggle's state to nwDebugOptions. A checked group toggle stores its xname
 * under groupName, and any other case stores its boolean under xname.
 */
using UnityEngine;

public class nwDbugToggle : MonoBehaviour {
	public	nwDebugOptions dbugScript;
	public	string xname;
	public	bool isGroup;
	public	string groupName;
	UIToggle toggleScript;
	void Start () {
		toggleScript = GetComponent( typeof( UIToggle ) ) as UIToggle;
	}

	void OnClick () {
		if ( toggleScript.value && isGroup ) {
			dbugScript.saveCheckBox( groupName , xname );
		} else {
			dbugScript.saveCheckBox( xname ,  toggleScript.value );
		}

	}
}
