/*
 * On press, sets the character's skipMove flag and shows the guide object.
 */
using UnityEngine;

public class guideEnable : MonoBehaviour
{
    public GameObject gObject;
    public nwCharacter charScript;

    void OnPress()
    {
        charScript.skipMove = true;
        gObject.SetActive(true);
    }
}
