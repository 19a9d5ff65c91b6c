/*
 * A level button; a click asks its MENU to load levelName.
 */
using UnityEngine;

public class nwLevelButton : MonoBehaviour
{
	public string levelName;
	public MENU menu;

	private void OnClick()
	{
		menu.LOAD_LEVEL(levelName);
	}
}
