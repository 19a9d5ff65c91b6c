/*
 * Start removes this component. OnPress measures how long the control was held. A hold strictly
 * between 2 and 10 s resets Game Center achievements when signed in, zeroes the listed progress
 * keys, clears "achieved" and reloads the level. A hold over 10 s clears Unibiller transactions
 * and every PlayerPrefs key, then reloads. A hold of 2 s or less does nothing.
 */
using UnityEngine;

public class nwDebugReset : MonoBehaviour {    
    private float pressTime;
	void Start () {
		Destroy( this );
	}
    static System.Action<bool> gd;

    	/// ******* Reseting achievements ******************
        private void OnPress(bool down)
        {
            if (down)
            {
                pressTime = Time.time;
            }
            else
            {
                float actionTime = Time.time - pressTime;
                if (actionTime > 2f && actionTime < 10f)
                {
					if(Social.localUser.authenticated)
					{
							UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(delegate(bool result)
							{
							});
					}
					
					PlayerPrefs.SetInt ("V_HG" , 0 );
					PlayerPrefs.SetInt ("V_EA" , 0 );
					PlayerPrefs.SetInt ("V_CO" , 0 );
					PlayerPrefs.SetInt ("V_TR" , 0 );
					PlayerPrefs.SetInt ("professor" , 0 );
					PlayerPrefs.SetInt ("spacecadet" , 0 );
					PlayerPrefs.SetInt ("theone" , 0 );

					PlayerPrefs.SetString ("achieved" , string.Empty);
					Application.LoadLevel( Application.loadedLevel );
                }
				else if ( actionTime > 10f ) {
					Unibiller.clearTransactions();
					PlayerPrefs.DeleteAll();
					Application.LoadLevel( Application.loadedLevel );
				}
            }
        }
}
