/*
 * Refreshes the galaxy buttons: AVAILABLE and PREVIEW show at full alpha and every other state at
 * half. A label widget also shows its state name, such as STORE_ITEM. galaxyInstanceObject must
 * match galaxies index for index.
 */
using UnityEngine;

public class nwGalaxyManager : MonoBehaviour
{
	public Galaxy[] galaxies;
	public GameObject[] galaxyInstanceObject;

	public void initGalaxyGraphics()
	{
		for (int i = 0; i < galaxies.Length; i++) {
			UIWidget widget = galaxyInstanceObject[i].GetComponent(typeof(UIWidget)) as UIWidget;
			Galaxy.GALAXY_STATE state = galaxies[i].galaxyState;
			if (state == Galaxy.GALAXY_STATE.AVAILABLE || state == Galaxy.GALAXY_STATE.PREVIEW) {
				widget.alpha = 1f;
			} else {
				widget.alpha = 0.5f;
			}
			UILabel label = widget as UILabel;
			if (label != null) {
				label.text = state.ToString();
			}
		}
	}
}
