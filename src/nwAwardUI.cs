/*
 * Builds the award screen shown after a galaxy. Awake hands the 2D camera to the layout anchors
 * and hides the completion effects. Start adds up stars over the galaxy history, sizes progress
 * bars, works out an award level from 0 to 2, places cup markers and picks cup art. It then shows
 * praise and reports achievement progress, or the galaxy-completed display if galaxyFinished ran
 * before Start. Update pulses the blinking widgets in grey.
 */
using System;
using UnityEngine;

public class nwAwardUI : MonoBehaviour
{
	private bool galaxyCompleted;

	public UILabel praise;

	public UILabel praiseH;

	public UILabel progressLabel;

	public UIWidget[] blinkingStuff;

	public UIWidget[] progressBars;

	public UITexture[] bigCups;

	public Texture[] awards;

	public UITexture[] cupTextures;

	public Texture[] characterTextures;

	public UITexture character;

	[NonSerialized]
	public nwGUI nUI;

	public nwAchievements nwSocial;

	public AudioClip cupSound;

	public AudioClip galaxySound;

	public ParticleSystem galaxyCompleteParticles;

	public UITexture awardBG;

	public UIAnchor[] anchors;

	private string[] praiseString = new string[3] { "You have found half the Stars!", "You have found most of the Stars!", "You have found all the Stars!" };

	private string[] praiseHeader = new string[3] { "Nice work!", "Impressive!", "Amazing!" };

	private Color blinkColor;

	private static Action<bool> ga;

	public void nextLevel2()
	{
		nUI.nextLevel2();
	}

	/// <summary>
	/// Has effect only if called before Start, which reads the flag once.
	/// </summary>
	public void galaxyFinished()
	{
		galaxyCompleted = true;
	}

	private void Awake()
	{
		GameObject cameraObject = GameObject.Find("2D Camera");
		if (cameraObject != null)
		{
			Camera camera = cameraObject.GetComponent(typeof(Camera)) as Camera;
			if (camera != null)
			{
				// Each anchor and any UIStretch on it use the 2D camera, so layout matches that
				// camera's view.
				foreach (UIAnchor anchor in anchors)
				{
					anchor.uiCamera = camera;
					if (anchor.GetComponent(typeof(UIStretch)) != null)
					{
						(anchor.GetComponent(typeof(UIStretch)) as UIStretch).uiCamera = camera;
					}
				}
			}
		}
		awardBG.gameObject.SetActive(false);
		galaxyCompleteParticles.gameObject.SetActive(false);
	}

	private void Start()
	{
		string galaxy = PlayerPrefs.GetString("currentGalaxy", string.Empty).Replace(" ", "_").ToLower();
		Debug.Log("CurrentGalaxy:" + galaxy);
		if (galaxy == "hello_world")
		{
			character.material.mainTexture = characterTextures[0];
		}
		else if (galaxy == "high_grounds")
		{
			character.material.mainTexture = characterTextures[1];
		}
		else if (galaxy == "earth")
		{
			character.material.mainTexture = characterTextures[2];
		}
		else if (galaxy == "tr0n")
		{
			character.material.mainTexture = characterTextures[3];
		}
		else if (galaxy == "core")
		{
			character.material.mainTexture = characterTextures[0];
		}
		blinkColor.a = 1f;
		string history = PlayerPrefs.GetString("galaxy_history", string.Empty);
		// An empty history still splits into one empty entry, giving galaxyCount 1 and maxStars 3.
		string[] galaxies = history.Split('&');
		int galaxyCount = 0;
		int totalStars = 0;
		foreach (string entry in galaxies)
		{
			galaxyCount++;
			int stars = PlayerPrefs.GetInt(entry.Trim() + "_stars");
			totalStars += stars;
		}
		// Each galaxy can give up to 3 stars; for example 5 galaxies give maxStars 15, and 9 stars
		// make each bar 9/15 * 600 = 360 wide.
		int maxStars = galaxies.Length * 3;
		for (int i = 0; i < progressBars.Length; i++)
		{
			progressBars[i].width = (int)((float)totalStars / maxStars * 600f);
			progressLabel.text = totalStars + "/" + maxStars;
		}
		// Counting from -1 and adding one per threshold reached turns two reached thresholds into
		// level 1; with no stored threshold, each defaults to 100.
		int awardLevel = -1;
		for (int i = 0; i < cupTextures.Length; i++)
		{
			int threshold = PlayerPrefs.GetInt("award" + i, 100);
			if (totalStars >= threshold)
			{
				awardLevel++;
			}
		}
		// The clamp keeps the index inside the three-entry praise arrays and the awards lookup,
		// even when no thresholds or more than three are reached.
		awardLevel = Mathf.Clamp(awardLevel, 0, 2);
		for (int i = 0; i < cupTextures.Length; i++)
		{
			Vector3 localPosition = cupTextures[i].transform.localPosition;
			// Cups sit along a 480-unit track at their threshold (default 30, 45, 60) nudged by
			// (i-1)*5.
			localPosition.x = (PlayerPrefs.GetInt("award" + i, 30 + i * 15) + (i - 1) * 5) * (480f / maxStars);
			cupTextures[i].transform.localPosition = localPosition;
		}
		for (int i = 0; i < bigCups.Length; i++)
		{
			bigCups[i].mainTexture = awards[awardLevel];
		}
		if (!galaxyCompleted)
		{
			praiseH.text = praiseHeader[awardLevel];
			praise.text = praiseString[awardLevel];
			base.audio.clip = galaxySound;
			// Galaxies not listed here report to the "redshift" achievement.
			string achievementId = "redshift";
			if (galaxy == "high_grounds")
			{
				achievementId = "qgrav";
			}
			else if (galaxy == "earth")
			{
				achievementId = "mverse";
			}
			// Progress is 0, 30 or 60 for award levels 0 to 2; errors from the social platform are
			// swallowed so the screen still shows.
			float progress = awardLevel * 30f;
			try
			{
				if (Social.localUser.authenticated)
				{
					nwSocial.ReportProgress(achievementId, progress, delegate
					{
					});
				}
			}
			catch
			{
			}
		}
		else
		{
			base.audio.clip = cupSound;
			praise.text = galaxy.ToUpper().Replace("_", " ") + "- COMPLETED!";
			praiseH.text = "Well done!";
			awardBG.gameObject.SetActive(true);
			galaxyCompleteParticles.gameObject.SetActive(true);
		}
		base.audio.Play();
	}

	private void Update()
	{
		// Red, green and blue share one value that moves between 0 and 1 as (sin(5t) + 1) / 2,
		// with alpha set to 1 in Start.
		for (int i = 0; i < blinkingStuff.Length; i++)
		{
			blinkColor.r = (Mathf.Sin(Time.time * 5f) + 1f) / 2f;
			blinkColor.b = blinkColor.r;
			blinkColor.g = blinkColor.r;
			blinkingStuff[i].color = blinkColor;
		}
	}
}
