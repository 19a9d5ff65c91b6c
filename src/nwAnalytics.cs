/*
 * Sends gameplay events and screen views to the Google Analytics collect endpoint through a single
 * shared component. Instance creates a GameObject holding the component on first use, and Start
 * registers itself and keeps it across scene loads. sendEventWith and sendView each build a form,
 * add the shared fields from AddDefaultFields, and pass it to MakeRequest. MakeRequest posts it
 * without blocking; WaitForRequest only logs errors.
 */
using System.Collections;
using UnityEngine;

public class nwAnalytics : MonoBehaviour
{
	private static nwAnalytics _instance;

	[System.NonSerialized]
	public string dataString = string.Empty;

	private string customerID = string.Empty;

	public static nwAnalytics Instance
	{
		get
		{
			// Lazy creation lets callers such as nwAdManager send events before any nwAnalytics
			// exists in the scene.
			if (_instance == null)
			{
				GameObject gameObject = new GameObject();
				gameObject.name = "nwAnalytics";
				_instance = gameObject.AddComponent(typeof(nwAnalytics)) as nwAnalytics;
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	private void Start()
	{
		Object.DontDestroyOnLoad(this);
		Instance = this;
		customerID = SystemInfo.deviceUniqueIdentifier;
		// With no device identifier available, a hashed random "rnd." id is made from the time and
		// a random number.
		if (customerID.Length == 0)
		{
			string seed = (Time.time * 1000f).ToString() + new System.Random().Next();
			customerID = "rnd." + seed.GetHashCode();
		}
	}

	public void dispatchData()
	{
	}

	public void sendEventWith(string category, string action, string buttonName, long value)
	{
		// dataString collects pipe-separated records, but MakeRequest clears it after every send,
		// so it holds at most the last record until then.
		dataString += "|&t=e";
		dataString = dataString + "&c=" + category;
		dataString = dataString + "&a=" + action;
		dataString = dataString + "&n=" + buttonName;
		dataString = dataString + "&v=" + value;
		WWWForm form = new WWWForm();
		AddDefaultFields(ref form);
		form.AddField("t", "event");
		form.AddField("ec", category);
		form.AddField("el", buttonName);
		form.AddField("ea", action);
		form.AddField("ev", value.ToString());
		MakeRequest(form);
	}

	public void setStartSession(bool _start)
	{
	}

	public void sendView(string view)
	{
		dataString += "|&t=v";
		dataString = dataString + "&v=" + view;
		WWWForm form = new WWWForm();
		AddDefaultFields(ref form);
		form.AddField("t", "appview");
		form.AddField("cd", view);
		MakeRequest(form);
	}

	private void MakeRequest(WWWForm _params)
	{
		WWW www = new WWW("http://www.google-analytics.com/collect", _params);
		StartCoroutine(WaitForRequest(www));
		dataString = string.Empty;
	}

	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error != null)
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	/// <summary>
	/// Adds the Measurement Protocol fields each hit needs: protocol version, tracking id, client
	/// id, app name, version and app id.
	/// </summary>
	private void AddDefaultFields(ref WWWForm _params)
	{
		_params.AddField("v", 1);
		string trackingId = "UA-00000000-6";
		// Only iOS installs whose paymodel is not FREEMIUM use the second tracking id; all others
		// use the first.
		if (PlayerPrefs.GetString("targetPlatform", string.Empty) == "ios")
		{
			if (PlayerPrefs.GetInt("paymodel") == (int)gameINFO.paymentModel.FREEMIUM)
			{
				trackingId = "UA-00000000-6";
			}
			else
			{
				trackingId = "UA-00000000-1";
			}
		}
		_params.AddField("tid", trackingId);
		_params.AddField("cid", SystemInfo.deviceUniqueIdentifier);
		_params.AddField("an", "TwistyPlanets");
		_params.AddField("av", PlayerPrefs.GetFloat("gameVer", 1.1f).ToString());
		_params.AddField("aid", "com.calvatia.twistyplanets");
		_params.AddField("aiid", "com.calvatia.twistyplanets");
	}
}
