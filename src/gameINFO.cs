/*
 * Writes the build settings to PlayerPrefs on Awake, where other scripts such as the ad fetcher
 * read them.
 */
using UnityEngine;

public class gameINFO : MonoBehaviour
{
    public enum paymentModel { PREMIUM, FREEMIUM, UP_FRONT = PREMIUM } 
    public enum targetPlatform { GOOGLE, IOS, AMAZON }

    public paymentModel payModel;
    public targetPlatform targetEnv;
    public float gameVer = 1.035f;
    void Awake()
    {
        // UP_FRONT is an alias of PREMIUM, so only FREEMIUM stores 1.
        PlayerPrefs.SetInt("paymodel", ((payModel == paymentModel.FREEMIUM) ? 1 : 0) );
        PlayerPrefs.SetString("targetPlatform", targetEnv.ToString().ToLower());
        PlayerPrefs.SetFloat("gameVer", gameVer);
        PlayerPrefs.SetString("crashStr", "?p=" + targetEnv.ToString() + "&v=" + gameVer.ToString());
    }
}
