/*
 * Keeps one persistent instance. A newer instance destroys the previous instance's GameObject and
 * survives scene loads. The recording delegates only log.
 */
using UnityEngine;

public class nwEveryPlay : MonoBehaviour {
	public static nwEveryPlay _instance;
	void Awake () {
		if ( _instance != null )
			Destroy( _instance.gameObject );
		_instance = this;
		DontDestroyOnLoad( gameObject );
	}
	void OnDestroy () {
	}
	public void RecordingStartedDelegate() {
		Debug.Log("Recording was started");
	}
	public void RecordingStoppedDelegate() {
		Debug.Log("Recording ended");
	}
}
