/*
 * Builds the level buttons for Galaxy.currentGalaxy. It finds the GalaxyLevels entry with that
 * name, ignoring case, clears the grid and adds one button per id labelled with its best stars,
 * such as "K_01  2/3". It saves the galaxy's scene names joined by "&" as galaxy_history, which
 * nwMAIN reads to detect the galaxy's last level. xStart must run before FIRST_PAGE, which returns
 * the grid to the saved spot.
 */
using UnityEngine;

public class nwLevelSelection : MonoBehaviour
{
	public GalaxyLevels[] Galaxies;
	public UILabel galaxyTitle;
	public GameObject levelGrid;
	public MENU menu;

	private Vector3 startPosition;

	public void xStart()
	{
		startPosition = levelGrid.transform.localPosition;
	}

	public void FIRST_PAGE()
	{
		levelGrid.transform.localPosition = startPosition;
	}

	public void INIT_LEVELS()
	{
		GalaxyLevels galaxyLevels = null;
		for (int i = 0; i < Galaxies.Length; i++) {
			if (Galaxies[i].GalaxyName.ToLower() == Galaxy.currentGalaxy.galaxyName.ToLower()) {
				galaxyLevels = Galaxies[i];
				break;
			}
		}
		if (galaxyLevels == null) {
			return;
		}
		for (int i = 0; i < levelGrid.transform.childCount; i++) {
			// Destroy takes effect only after the current frame's updates, so childCount stays the
			// same throughout this loop.
			Object.Destroy(levelGrid.transform.GetChild(i).gameObject);
		}
		string history = string.Empty;
		string[] ids = galaxyLevels.LEVEL_STRING.Split(',');
		for (int i = 0; i < ids.Length; i++) {
			string id = ids[i].Trim();
			// Empty ids, such as one left by a trailing comma, are skipped and get no button and
			// no history entry.
			if (id.Length < 1) {
				continue;
			}
			GameObject button = new GameObject("LVL_" + id);
			button.transform.parent = levelGrid.transform;
			UILabel label = button.AddComponent(typeof(UILabel)) as UILabel;
			label.text = id + "  " + PlayerPrefs.GetInt("LVL_" + id + "_stars", 0) + "/3";
			nwLevelButton levelButton = button.AddComponent(typeof(nwLevelButton)) as nwLevelButton;
			levelButton.levelName = "LVL_" + id;
			levelButton.menu = menu;
			// Scene names, as MENU.LOAD_LEVEL maps them: S_00 is the scene "lvl1_start".
			string scene = "LVL_" + id;
			if (id == "S_00") {
				scene = "lvl1_start";
			}
			if (history.Length > 0) {
				history += "&";
			}
			history += scene;
		}
		PlayerPrefs.SetString("galaxy_history", history);
	}
}
