using UnityEngine;

/// <summary>
/// A rating prompt handler.
/// </summary>
public class nwEndScreenRate : MonoBehaviour
// Ocenianie
{
	void rate () {
		Debug.Log ( "Rated" );
		
		try {
			UniRate.Instance.LogEvent(true);
			// Subscribes once however often it is called. If UniRate throws, the rated path runs at once.
			UniRate.Instance.OnUserAttemptToRate -=new UniRate.OnUserAttemptToRateDelegate(rated);
			UniRate.Instance.OnUserAttemptToRate +=new UniRate.OnUserAttemptToRateDelegate(rated);
		} catch {
			rated ();
		}
		// 10 is stored no matter which path ran.
		PlayerPrefs.SetInt ( "rate" , 10 );
	}
	void rated () {
		Debug.Log ( "user has rated" );
	}
}
