/*
 * Fills the attached popup list with the names of the localization language assets, selects the
 * current language, and logs each newly chosen value.
 */
using UnityEngine;

public class nwDebugGameMode : MonoBehaviour {
	UIPopupList mList;
	void Start () {
		mList = GetComponent<UIPopupList>();
		
		// If no languages are loaded, the popup keeps its existing items.
		if ( Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0 ) {
			mList.items.Clear();
			
			for ( int i = 0 , imax = Localization.instance.languages.Length ; i < imax ; i++ ) {
				TextAsset asset = Localization.instance.languages[i];
				if ( asset != null ) mList.items.Add ( asset.name );
			}
			mList.value = Localization.instance.currentLanguage;
		}
		EventDelegate.Add ( mList.onChange , OnChange );
	}
	void OnChange () {
		if ( Localization.instance != null ) Debug.Log ( UIPopupList.current.value );
	}
}
