/*
 * Moves play from the current scene to the next, optionally showing an interstitial ad in between.
 * Start counts levels played, finds the main, character and interface components by object name
 * and, when a Chartboost object exists, binds its interstitial events and caches an ad. nextLevel
 * may preset level_to_load to "MAIN", then cleanup reads the '&'-separated galaxy_history to pick
 * the scene after the current one and destroys most scene objects. nextLevel then loads that scene
 * at once or runs startNextLevel, which tries to show an ad and polls adShown before loading.
 * skipAd, the ad callbacks and reloadLevel share the adShown, cbEventsBound and cleanedUp flags.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;


public class GAMEMANAGER : MonoBehaviour
{
    private nwMAIN mainScript;
    private nwGUI guiScript;
    private nwCharacter charScript;
    GameObject levelGameObject;
    private string level_to_load=string.Empty;

    private Camera mainCam;
    private bool adShown = false;
    /// <summary>
    /// True only while the handlers are attached to the static Chartboost events; it guards the
    /// removal in skipAd and the Chartboost branch of startNextLevel.
    /// </summary>
    private bool cbEventsBound = false;
    /// <summary>
    /// Set by cleanup, which also nulls the component references, so nextLevel uses it to avoid a
    /// second cleanup reading guiScript while it is null.
    /// </summary>
    private bool cleanedUp = false;
    private bool levelLoaded = false;
    private bool galaxyCompleted = false;


    // Use this for initialization
    void Start() 
    {
        PlayerPrefs.SetInt("levels_played", PlayerPrefs.GetInt("levels_played",0) + 1);
        adShown = false;
        cleanedUp = false;
        cbEventsBound = false;
        mainScript = GameObject.Find("_MAIN SCRIPT").GetComponent(typeof(nwMAIN)) as nwMAIN;
        charScript = GameObject.Find("CHARACTER_SYSTEM").GetComponent(typeof(nwCharacter)) as nwCharacter;
        guiScript = GameObject.Find("USER INTERFACE").GetComponent(typeof(nwGUI)) as nwGUI;
        levelGameObject = GameObject.Find("LEVEL");

		mainCam = Camera.main;

        if (GameObject.Find("Chartboost") != null)
        {
            Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
            Chartboost.didDismissInterstitial += didDismissInterstitial;
            Chartboost.didCloseInterstitial += didCloseInterstitial;
            Chartboost.didClickInterstitial += didClickInterstitial;
            Chartboost.didCacheInterstitial += didCacheInterstitial;
            Chartboost.didDisplayInterstitial += didDisplayInterstitial;
            cbEventsBound = true;
            // Caching now lets Chartboost.hasInterstitial report true by the time startNextLevel
            // checks the same location.
            Chartboost.cacheInterstitial(CBLocation.GameScreen);
        }
    }

    void ISLoaded()
    {
    }



    /// <summary>
    /// Marks the ad step done and detaches the handlers, since the static Chartboost events would
    /// otherwise keep referring to this component after the scene changes. Repeat calls only set
    /// adShown again.
    /// </summary>
    private void skipAd()
    {
        adShown = true;

        if (cbEventsBound)
        {
            try
            {
                Chartboost.didFailToLoadInterstitial  -= didFailToLoadInterstitial;
                Chartboost.didDismissInterstitial -= didDismissInterstitial;
                Chartboost.didCloseInterstitial   -= didCloseInterstitial;
                Chartboost.didClickInterstitial   -= didClickInterstitial;
                Chartboost.didCacheInterstitial   -= didCacheInterstitial;
                Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
                cbEventsBound = false;
            }
            catch { }
    	}
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
    }

    void didDismissInterstitial(CBLocation location)
    {
        // Dismiss, close and click all end the ad step, so startNextLevel stops waiting and loads
        // level_to_load.
        skipAd();
        Debug.Log("didDismissInterstitial: " + location);
    }

    void didCloseInterstitial(CBLocation location)
    {
        skipAd();
        Debug.Log("didCloseInterstitial: " + location);
    }

    void didClickInterstitial(CBLocation location)
    {
        skipAd();
        Debug.Log("didClickInterstitial: " + location);
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
    }

    void didDisplayInterstitial(CBLocation location)
    {
        Debug.Log("didDisplayInterstitial: " + location);
    }


	public void reloadLevel()
	{
		// Time.timeScale is global and survives a scene load, so a paused value is reset before
		// reloading.
		Time.timeScale = 1f;

		// An exception from any destroy call ends this block and skips the destroys after it; the
		// next block still runs.
		try
		{
			if(mainCam.transform.parent.gameObject != null ) { UnityEngine.Object.Destroy( mainCam.transform.parent.gameObject );  }
			if(mainScript.levelContainer != null ) { UnityEngine.Object.Destroy( mainScript.levelContainer  );  }
			if(mainScript.gameObject != null ) { UnityEngine.Object.Destroy( mainScript.gameObject  );  }
			if(charScript.gameObject != null ) { UnityEngine.Object.Destroy(charScript.gameObject  );  }
			if(guiScript.gameObject != null ) { UnityEngine.Object.Destroy( guiScript.gameObject  );  }
		}
		catch { }

		try
		{
			mainScript = null;
			charScript = null;
			guiScript = null;
			
			if(levelGameObject != null ) { UnityEngine.Object.Destroy(levelGameObject); }
			System.GC.Collect();
		}
		catch { }

		Application.LoadLevel(Application.loadedLevel );
	}



    #region SCENE CHANGE FUNCTIONS

    private void cleanup()
    {
        //disposing of GHOST GUI/ mainScr/ charSCRIPT. DO NOT DESTROY THIS SCRIPT's GAMEOBJECT !!!!!!!

        //level completion issues
        bool galaxyHasBeenCompleted = guiScript.galaxyCompleted;
        PlayerPrefs.SetString("previousLevel", Application.loadedLevelName);

        //work out what level to load
        String history = PlayerPrefs.GetString("galaxy_history", string.Empty);
        // With history "A&B&C", leaving B selects C, and leaving C, the last entry, selects
        // "MAIN"; a scene not found leaves null, which becomes "MAIN" below.
        string[] portions = history.Split('&');
        // Holds the value nextLevel may have set before the loop overwrites it; a "MAIN" here
        // overrides the history lookup.
        string previewLimit = level_to_load;
        level_to_load = null;

        for (int i = 0; i < portions.Length; i++)
        {
            if (portions[i] == Application.loadedLevelName) //process portion 
            {
                if (portions.Length <= i + 1)
                {
                    level_to_load = "MAIN";
                }
                else
                {
                    level_to_load = portions[i + 1]; //this is our level to load...
                }

                break; //break out of for loop
            }
        }


        //handle null level to load (error state); also holds the preview limit ("MAIN") set in nextLevel;
        if (level_to_load == string.Empty || level_to_load == null || previewLimit == "MAIN")
        {
            level_to_load = "MAIN";
        }



        //trigger new galaxy and game end testing here...
        if (level_to_load != null && galaxyHasBeenCompleted)
        {

            // For a completed galaxy, freemium players with contentAvailable at most 5 reach
            // "gameEnd" after "earth", everyone else after "tr0n"; names are compared with spaces
            // turned to underscores and lowercased.
            if (PlayerPrefs.GetInt("paymodel", 0) == (int)gameINFO.paymentModel.FREEMIUM && PlayerPrefs.GetInt("contentAvailable", 0) <= 5)
            {
                if (PlayerPrefs.GetString("currentGalaxy", string.Empty).Replace(" ", "_").ToLower() == "earth")
                { level_to_load = "gameEnd"; }
            }
            else
            {
                if (PlayerPrefs.GetString("currentGalaxy", string.Empty).Replace(" ", "_").ToLower() == "tr0n")
                { level_to_load = "gameEnd"; }
            }

        }


        cleanedUp = true;

        //DESTROY THIS
        if (mainCam != null && mainCam.transform.parent != null) { UnityEngine.Object.Destroy(mainCam.transform.parent.gameObject); }
        if (mainScript != null)
        {
            if (mainScript.levelContainer != null) { UnityEngine.Object.Destroy(mainScript.levelContainer); }
            if (mainScript.gameObject != null) { UnityEngine.Object.Destroy(mainScript.gameObject); }
        }

        if (charScript != null) { UnityEngine.Object.Destroy(charScript.gameObject); }
        if (guiScript != null) { UnityEngine.Object.Destroy(guiScript.gameObject); }




        //zeroize
        mainScript = null;
        charScript = null;
        guiScript = null;


        try
        {
            // Every GameObject except this one and the listed names is destroyed; this one must
            // remain because startNextLevel runs as a coroutine on it after cleanup.
            object[] obs = FindObjectsOfType(typeof(GameObject));
            foreach (object o in obs)
            {
                GameObject go = (GameObject)o;

                if (go != this.gameObject && go.name != "CrashReporter" && go.name != "_VUNGLE" && go.name != "Chartboost" && go.name != "prime[31]" && go.name != "VungleAndroidManager" && go.name != "nwAnalytics" && go.name != "_nwAdManager" && go.name != "SupersonicEvents" && go.name != "GameCircleManager" && go.name != "unityAds" && go.name != "New Game Object")
                {
                    UnityEngine.Object.Destroy(go);
                }

            }
        }
        catch (UnityException uexc) { Debug.LogWarning("exception: " + uexc.ToString());}
            
    }


    //coroutine to show an interstitial or video ad, then proceed to load the next level
    IEnumerator startNextLevel()
    {

bool skipCB =false;

    // Chooses between the two ad networks. With the default adPref 5, r1 is 6 and ratio 1.2, so xr
    // is 1 once the random value reaches about 0.42; adPref 0 or less forces 0, 8 or more forces
    // 1. xr 1 with "pictureZone" ready skips Chartboost.
    int freq = PlayerPrefs.GetInt("adPref", 5);
    float r1 = freq + 1;
    float ratio = r1 / 5.0f;
    int xr = Mathf.RoundToInt(UnityEngine.Random.Range(0.0f, 1.0f) * ratio);
    if (r1 <= 1) { xr = 0; }
    if (r1 >= 9) { xr = 1; }
    if (xr==1 && UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.isReady("pictureZone")) { skipCB = true; 
    
    }




        //so as not to lose our AUDIO SOURCE
        try
        {
            // Gives the screen a camera with a black background after cleanup destroyed the main
            // camera's parent.
            GameObject xcam = new GameObject("xcam");
            Camera cam = xcam.AddComponent(typeof(Camera)) as Camera;
            cam.backgroundColor = Color.black;
        }
        catch { }


        // Lets the current frame finish so the Destroy calls from cleanup take effect before an ad
        // is requested.
        yield return new WaitForEndOfFrame();


        
        // If neither network has an ad ready, skipAd sets adShown and the wait below ends at once.
        if (cbEventsBound && !skipCB && Chartboost.hasInterstitial(CBLocation.GameScreen))
        {
            yield return new WaitForSeconds(0.2f);
            yield return new WaitForEndOfFrame();
            Chartboost.showInterstitial(CBLocation.GameScreen);
        }
        else if (UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.isReady("pictureZone"))
                {
                    try
                    {
                        UnityEngine.Advertisements.Advertisement.Show("pictureZone", new UnityEngine.Advertisements.ShowOptions()
                        {
                            pause = true,
                            resultCallback = (result) =>
                            {
                                Debug.Log(result.ToString());
                                adShown = true;
                            }
                        });
                    }
                    catch { }
                } 
                else
                {
                    skipAd();
                }


        yield return new WaitForEndOfFrame();


        // Polls every half second for at most 20 checks, so loading waits about 10 seconds at most
        // for an ad to finish.
        int c = 0;
        while (c < 20)
        {
            if (adShown) { break; }
            yield return new WaitForSeconds(0.5f);
            c++;
        }

        Application.LoadLevel(level_to_load);
    }



    public void nextLevel()
    {
        //handle first galaxy quit business
        if (PlayerPrefs.GetInt("all_bought", 0) != 123 && PlayerPrefs.GetInt("contentAvailable", 0) <= 5)
        {
            // When all_bought is not 123 and contentAvailable is at most 5, the "tr0n" and "core"
            // galaxies with a positive V_TR or V_CO count return to "MAIN" once the current scene
            // is at index 2 or later in the history; for "A&B&C&D" that applies from C on, and
            // cleanup keeps that "MAIN".
            String history = PlayerPrefs.GetString("galaxy_history", string.Empty);
            string[] portions = history.Split('&');

            if (PlayerPrefs.GetString("currentGalaxy", string.Empty).Replace(" ", "_").ToLower() == "tr0n")
            {
                if (PlayerPrefs.GetInt("V_TR", 0) > 0)
                {
                    for (int i = 0; i < portions.Length; i++)
                    {
                        if (portions[i] == Application.loadedLevelName && i >= 2) //2 is the first CHECKPOINT on home world
                        {
                            level_to_load = "MAIN";
                            break;
                        }
                    }
                }
            }
            else if (PlayerPrefs.GetString("currentGalaxy", string.Empty).Replace(" ", "_").ToLower() == "core")
            {
                if (PlayerPrefs.GetInt("V_CO", 0) > 0)
                {
                    for (int i = 0; i < portions.Length; i++)
                    {
                        if (portions[i] == Application.loadedLevelName && i >= 2)
                        {
                            level_to_load = "MAIN";
                            break;
                        }
                    }
                }
            }

        }

        if (guiScript != null)
        {
            // Read before cleanup, which sets guiScript to null.
            galaxyCompleted = guiScript.galaxyCompleted;
        }

        // Setting adShown here means the ad path below is never taken.
        if (PlayerPrefs.GetInt("all_bought", 0) == 123) { skipAd(); }

        if ( ! cleanedUp )
        {   cleanup(); }
        


        int levelsPlayed = PlayerPrefs.GetInt("levels_played", 1);
        // With adInterval 3, levels_played values 3, 6 and 9 qualify, provided ads are enabled,
        // the galaxy was not just completed, no ad was marked shown and the build index exceeds
        // adStart + 3.
        if (nwAdManager.adsEnabled && ! galaxyCompleted && ! adShown && Application.loadedLevel > nwAdManager.adStart + 3 && (levelsPlayed) % nwAdManager.adInterval == 0)
        { 
            StartCoroutine(startNextLevel());
        }
        else
        {
            Application.LoadLevel(level_to_load);
        }
        
    }

    /// <summary>
    /// Runs a transition without player input: pauses through the interface, restores time, shows
    /// the pause panel, then cleans up; skipAd runs before startNextLevel so its wait loop does not
    /// hold the load.
    /// </summary>
    IEnumerator debugProtocol()
    {
        yield return new WaitForSeconds(1f);
        
        guiScript = GameObject.Find("USER INTERFACE").GetComponent(typeof(nwGUI)) as nwGUI;
        guiScript.pauseMenu2(true);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(1f);
        guiScript.pausePanel.gameObject.SetActive(true);

        if (GameObject.Find("HIDDEN_OBJECT")) { }

        cleanup();
        skipAd();
        StartCoroutine(startNextLevel());
    }
    #endregion

}
