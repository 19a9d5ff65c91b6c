/*
 * Starts the game's ad and startup settings once, keeps them across scene loads, and publishes
 * them through static fields. Start gives a new install a UID and reports a new-user event. Unless
 * the stored "crashed" count is above 10, it then applies the cached five-digit adString and
 * begins checkOnline. checkOnline stores a valid server reply, or the default on a network error,
 * then applies the string again and sets adManagerReady. Other code reads adInterval, adStart,
 * adsEnabled and the PlayerPrefs values written here.
 */
using System;
using System.Collections;
using UnityEngine;

public class nwAdManager : MonoBehaviour
{
	private static bool _adsEnabled = true;

	public static int adInterval = 3;

	public static int adStart = 5;

	public static bool uniAds = false;

	public static bool adManagerReady = false;

	public static bool vungleInitialized = false;

	public static bool cbVidReady = false;

	public static bool superSonicAdReady = false;

	public static bool superSonicVidReady = false;

	public static bool superSonicAdInitialized = false;

	public static bool vungleVidReady = false;

	public static nwAdManager instance;

	private float ratio = 0.5f;

	public static bool adsEnabled
	{
		get
		{
			return _adsEnabled;
		}
		set
		{
			_adsEnabled = value;
		}
	}

	private void Start()
	{
		PlayerPrefs.SetInt("menu_session", 0);
		DontDestroyOnLoad(base.gameObject);
		instance = this;
		// A UID shorter than two characters counts as missing, so a new GUID is stored and one
		// NEW_USER event is sent.
		if (PlayerPrefs.GetString("UID", string.Empty).Length < 2)
		{
			Guid guid = Guid.NewGuid();
			PlayerPrefs.SetString("UID", guid.ToString());
			nwAnalytics.Instance.sendEventWith("USER_EVENT", "NEW_USER", "NEW_USER", 1L);
		}
		if (PlayerPrefs.GetInt("crashed") <= 10)
		{
			StartCoroutine(checkOnline());
			// int.Parse throws on a non-digit character in a stored string; the empty catch keeps
			// Start running, and checkOnline applies the string again later.
			try
			{
				applyAdString(true);
			}
			catch
			{
			}
			if (Debug.isDebugBuild)
			{
				Unibiller.clearTransactions();
				PlayerPrefs.SetInt("V_HG", 0);
				PlayerPrefs.SetInt("V_EA", 0);
				PlayerPrefs.SetInt("V_CO", 0);
				PlayerPrefs.SetInt("V_TR", 0);
			}
		}
		else
		{
			// Past 10 crashes there is no network check and applyAdString is not called, so the
			// static ad fields keep their defaults for this session.
			PlayerPrefs.SetString("adString", "99999");
			PlayerPrefs.SetInt("all_bought", 123);
		}
	}

	/// <summary>
	/// Reads the adString by position: [0] adStart, [1] adInterval, [3] contentAvailable, [4]
	/// adPref. The default "55505" gives adStart 5, adInterval 5, contentAvailable 0 and adPref 5.
	/// </summary>
	private void applyAdString(bool fullinit = true)
	{
		string adString = PlayerPrefs.GetString("adString", "55505");
		// A string shorter than five characters would make the fixed indexes below go out of
		// range, so it is replaced by the default.
		if (adString.Length < 5)
		{
			adString = "55505";
		}
		adInterval = int.Parse(adString[1].ToString());
		adStart = int.Parse(adString[0].ToString());
		PlayerPrefs.SetInt("contentAvailable", int.Parse(adString[3].ToString()));
		PlayerPrefs.SetInt("adPref", int.Parse(adString[4].ToString()));
		// A 9 in position 3 switches ads off; this method never sets adsEnabled back to true.
		if (int.Parse(adString[3].ToString()) == 9)
		{
			adsEnabled = false;
		}
	}

	private IEnumerator checkOnline()
	{
		string url = "http://eltalio.example/TP2.php?o=" + PlayerPrefs.GetString("targetPlatform", string.Empty) + "&v=" + PlayerPrefs.GetFloat("gameVer", 1f).ToString();
		WWW www = new WWW(url);
		yield return www;
		// A network error resets the stored string to the default, so a stale value is not kept
		// offline.
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			string response = www.text;
			// Only a reply of exactly five digits is stored; any other reply keeps the previous
			// adString.
			if (System.Text.RegularExpressions.Regex.IsMatch(response, "^[0-9]{5}$"))
			{
				PlayerPrefs.SetString("adString", www.text);
			}
		}
		else
		{
			PlayerPrefs.SetString("adString", "55505");
		}
		applyAdString(true);
		adManagerReady = true;
	}
}
