/*
 * On enable, places this object 0.4 units below the character.
 */
using UnityEngine;

public class moveGuide : MonoBehaviour 
{
    public nwGUI uiNW;

    void OnEnable()
    {
        transform.position = (uiNW.charScript.transform.position - (Vector3.up / 2.5f));
    }
}
