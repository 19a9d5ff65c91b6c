/*
 * Shows the tablet or the phone object depending on the physical screen width.
 */
using UnityEngine;

public class ifTablet : MonoBehaviour {

    public GameObject tabletObject;
    public GameObject phoneObject; 

	void Awake () 
    {
        // Width in pixels divided by dpi gives inches. For example, 2048 px at 264 dpi is about
        // 7.8, which picks tablet.
        if (((float)Screen.width / Screen.dpi > 5f))
        {
            if (tabletObject != null) tabletObject.SetActive(true);
            if (phoneObject != null) phoneObject.SetActive(false);
        }
        else
        {
            if (tabletObject != null) tabletObject.SetActive(false);
            if (phoneObject != null) phoneObject.SetActive(true);
        }
	}
}
