/*
 * Holds one galaxy's name, state, textures and menu; a click on its object asks that MENU to show
 * the galaxy's levels.
 */
using UnityEngine;

public class Galaxy : MonoBehaviour
{
	public enum GALAXY_STATE
	{
		AVAILABLE,
		LOCKED,
		PREVIEW,
		STORE_ITEM,
		COMING_SOON
	}

	public static Galaxy currentGalaxy;

	public string galaxyName;
	public GALAXY_STATE galaxyState;
	public Texture galaxyTexture;
	public Texture levelSelectBGTexture;
	public MENU menu;

	private void OnClick()
	{
		menu.SHOW_LEVELS(this);
	}
}
