/*
 * Loads a scene asynchronously while a black panel fades in. LOAD_LEVEL shows the panel and
 * records the start time; Update raises its alpha, and the coroutine holds scene activation until
 * at least one second has passed.
 */
using UnityEngine;
using System.Collections;

//this script loads levels asynchronously behind a black UIPanel overlay that fades in

public class LVL_SELECT : MonoBehaviour
{

    private bool _loadingLevel = false;

    public UIPanel fadeToBlack;

    public string levelToLoad;
    private float levelLoadTime;

    bool loadingLevel
    {
        get { return _loadingLevel; }
        set
        {
            // Toggling the flag also shows or hides the panel, so fadeToBlack must be assigned
            // before Start runs.
            fadeToBlack.gameObject.SetActive(value);
            _loadingLevel = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        loadingLevel = false;
    }

    // Update is called once per frame
    void Update()
    {
        if ( loadingLevel  )
        {
            // Alpha grows three times faster than elapsed time: after 0.2 seconds it is 0.6,
            // reaching full black by about a third of a second.
            fadeToBlack.alpha = (Time.time - levelLoadTime) * 3f;
        }
    }

    public void LOAD_LEVEL(string lvl)
    {
        loadingLevel = true;
        levelLoadTime = Time.time;
        levelToLoad = lvl;
        StartCoroutine("LOAD_LEVEL2");
    }

    IEnumerator LOAD_LEVEL2()
    {
        AsyncOperation async = Application.LoadLevelAsync(levelToLoad);
        async.allowSceneActivation = false;
        // If loading began 0.3 seconds ago, this waits 0.7 more; past one second it waits zero.
        yield return new WaitForSeconds(Mathf.Clamp(1f - (Time.time - levelLoadTime), 0f, 1f));
        async.allowSceneActivation = true;
        yield return async;
        Debug.Log("Loading complete");
    }
}
