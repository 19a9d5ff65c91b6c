/*
 * Turns on the assigned light and removes shadows from lights on direct children only.
 */
using UnityEngine;

public class iphoneLight : MonoBehaviour
{
    public Light xlight;
	// Use this for initialization
	void Start () 
    {
        if (xlight != null)
            xlight.gameObject.SetActive(true);

        for (int i = 0; i < transform.childCount; i++)
        {
            Light childLight = (transform.GetChild(i).gameObject.GetComponent(typeof(Light)) as Light);
            if (childLight != null)
            {
                childLight.shadows = LightShadows.None;
            }   
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
