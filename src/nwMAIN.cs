using System.Collections.Generic;
using UnityEngine;

public class nwMAIN : MonoBehaviour
{
	public GameObject levelContainer;
	public galaxyThemeManager.galaxyTheme currentTheme;
	public Material[] charMaterials;
	public Material LEVEL_MATERIAL;
	public bool LEVEL_FINISHED;
	public Dictionary<nwCollectable, bool> starList = new Dictionary<nwCollectable, bool>();
	public bool beingRotated;
	public bool isRotating;
	public bool isDragging;
	public bool canRotate = true;
	public int starsCollected;
	public int starsCollectedMax;
	public nwCollectable lastStar;

	private void Update()
	{
		if (LEVEL_FINISHED || starList.Count < 1) {
			return;
		}
		// The level ends once every star that must be collected has been.
		foreach (KeyValuePair<nwCollectable, bool> star in starList) {
			if (star.Key.mustBeCollected && !star.Value) {
				return;
			}
		}
		finishLevel();
	}

	private void finishLevel()
	{
		LEVEL_FINISHED = true;
		nwCharacter charScript = GameObject.Find("CHARACTER_SYSTEM").GetComponent(typeof(nwCharacter)) as nwCharacter;
		charScript.inFinish = true;

		string level = Application.loadedLevelName;
		int best = Mathf.Max(PlayerPrefs.GetInt(level + "_stars", 0), starsCollected);
		PlayerPrefs.SetInt(level + "_stars", best);
		// MENU.LOAD_LEVEL plays the level S_00 as the scene lvl1_start; the menu reads the level's key.
		if (level == "lvl1_start") {
			PlayerPrefs.SetInt("LVL_S_00_stars", best);
		}

		nwGUI guiScript = GameObject.Find("USER INTERFACE").GetComponent(typeof(nwGUI)) as nwGUI;
		nwAwardUI award = guiScript.galaxyWinStuff[(int)currentTheme].GetComponentsInChildren(typeof(nwAwardUI), true)[0] as nwAwardUI;
		award.nUI = guiScript;

		// The last level of galaxy_history finishes the galaxy. This must happen before the
		// award screen is shown, since its Start reads the prefs and galaxyCompleted.
		string[] history = PlayerPrefs.GetString("galaxy_history", string.Empty).Split('&');
		if (history[history.Length - 1] == level) {
			string galaxy = PlayerPrefs.GetString("currentGalaxy", string.Empty).Replace(" ", "_").ToLower();
			PlayerPrefs.SetInt(galaxy + "_done", 1);
			guiScript.galaxyCompleted = true;
			award.galaxyFinished();
		}
		award.gameObject.SetActive(true);
	}
}
