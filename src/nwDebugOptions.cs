/*
 * Restores debug toggles from PlayerPrefs one second after Start, and saves changes sent by
 * nwDbugToggle. The empty-star group stays hidden until the restore finishes, and stays hidden if
 * lives mode is "LIVES".
 */
using UnityEngine;

public class nwDebugOptions : MonoBehaviour {
	public	GameObject [] toggleObjs;
	public	GameObject	livesGroup;
	public	GameObject	emptyStarGroup;
	void Start () {
		// The one-second Invoke lets the child toggles finish their own setup before their values
		// are set here.
		Invoke ( "delayedInit" , 1.0f);
		emptyStarGroup.SetActive( false );
	}
	
	bool hideEmptyStar;
	void delayedInit () {
		
		string livesMode = PlayerPrefs.GetString( "LIVES_MODE" );
		for ( int i = 0 ; i < livesGroup.transform.childCount ; i++ ) {
			Transform child = livesGroup.transform.GetChild( i );
			Debug.Log( child.name );
			UIToggle toggleScript = child.GetComponent( typeof( UIToggle ) ) as UIToggle;
			nwDbugToggle debugToggle = child.GetComponent( typeof( nwDbugToggle ) ) as nwDbugToggle;
			// Checks the first lives child whose xname equals the saved LIVES_MODE string. No
			// match leaves every toggle as it is.
			if ( debugToggle.xname == livesMode ) {
				toggleScript.value = true;
				if ( livesMode == "LIVES" ) {
					emptyStarGroup.SetActive( false );
					hideEmptyStar = true;
				}
				break;
			}
		}
		
		string emptyStar = PlayerPrefs.GetString( "EMPTY_STARUI" );
		for ( int i = 0 ; i < emptyStarGroup.transform.childCount ; i++ ) {
			Transform child = emptyStarGroup.transform.GetChild( i );
			Debug.Log( child.name );
			UIToggle toggleScript = child.GetComponent( typeof( UIToggle ) ) as UIToggle;
			nwDbugToggle debugToggle = child.GetComponent( typeof( nwDbugToggle ) ) as nwDbugToggle;
			Debug.Log( emptyStar + " vs " + debugToggle.xname );
			if ( debugToggle.xname == emptyStar ) {
				toggleScript.value = true;
				break;
			}
		}
		foreach ( GameObject obj in toggleObjs ) {
			UIToggle toggleScript = obj.GetComponent( typeof( UIToggle ) ) as UIToggle;
			nwDbugToggle debugToggle = obj.GetComponent( typeof( nwDbugToggle ) ) as nwDbugToggle;
			// -1 marks a missing key. HIDESTARUI then defaults to on, and every other toggle
			// defaults to off.
			int currentSetting = PlayerPrefs.GetInt( debugToggle.xname , -1 );
			if ( currentSetting == -1 && debugToggle.xname == "HIDESTARUI" )
				currentSetting = 1;
			toggleScript.value = currentSetting == 1;
		} 
		if ( !hideEmptyStar )
			emptyStarGroup.SetActive( true );
	}
	public	void saveCheckBox ( string name , bool val ) {
		PlayerPrefs.SetInt( name , val ? 1 : 0 );
		Debug.Log( "Saving " + name + "=" + val );
	}
	/// <summary>
	/// The string overload is used by group toggles. Any value other than LIVES_MODE = "LIVES"
	/// shows the empty-star group.
	/// </summary>
	public	void saveCheckBox ( string name , string val ) {
		PlayerPrefs.SetString( name , val );
		if ( name == "LIVES_MODE" && val == "LIVES" )
			emptyStarGroup.SetActive( false );
		else
			emptyStarGroup.SetActive( true );
		Debug.Log( "Saving " + name + "=" + val );
	}
}
