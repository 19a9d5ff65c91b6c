/*
 * Runs the opening cutscene and hands over to gameplay. Awake and Start hide the game camera, the
 * game panel, the music and the tutorial. Two seconds after load, once the trigger object drops
 * below y = 1, Update starts fadeRoutine, which calls end_intro eight seconds later. skipIntro
 * sets a flag that Update turns into an immediate end_intro. While activating, Update adds
 * fadeSpeed and gameFadeSpeed, which end_intro changes over time, into the two panel alphas.
 */
using UnityEngine;
using System.Collections;

public class introEnd : MonoBehaviour 
{
    public Camera GameCamera;
    public Light postIntroLight;
    public Camera introCam;
    public GameObject introScene;
    public GameObject gameScene;
    public GameObject tutorialScript;
    public UIPanel gamePanel;
    public UIPanel blackFadePanel;
    public Transform triggerObj;

    private bool activating = false;
    private float fadeSpeed;
    private float gameFadeSpeed;
    private float fadeAlpha = 0f;
    private float gameAlpha = 0f;

    public GameObject buttonNext;

    GameObject music;

	void Start () 
    {
        QualitySettings.shadowDistance = 65f;

        GameCamera.enabled = false;

        gamePanel.alpha = 0f;
	}

    bool ignoreSkip = false;
    bool skip = false;

    /// <summary>
    /// Only the first call counts, because ignoreSkip blocks any later call.
    /// </summary>
    void skipIntro()
    {
        if (!ignoreSkip)
            skip = true;

        ignoreSkip = true;
    }

    nwGUI guiScript;

    void Awake()
    {
        guiScript = GameObject.Find("USER INTERFACE").GetComponent(typeof(nwGUI)) as nwGUI;

        music = GameObject.Find("music");
        music.SetActive(false);
        tutorialScript.SetActive(false);
    }

	void Update () 
    {
        if (skip)
        {
            skip = false;
            activating = true;
            fadeAlpha = 0f;
            fadeSpeed = 2f;

            // Stopping by name works only because fadeRoutine is started by its string name below.
            StopCoroutine("fadeRoutine");

            StartCoroutine(end_intro());
        }

        if (!activating)
        {
            if (Time.timeSinceLevelLoad < 2f)
                return;

            if (triggerObj.transform.position.y < 1.0f)
            {
                activating = true;

                StartCoroutine("fadeRoutine");

                Invoke("activateScene", 3f);
            }
        }
        else
        {
            // Both alphas are clamped to 0..1. On the unskipped path, fadeSpeed stays 0 until
            // end_intro changes it.
            fadeAlpha = Mathf.Clamp01(fadeAlpha + fadeSpeed * Time.deltaTime);
            blackFadePanel.alpha = fadeAlpha;

            gameAlpha = Mathf.Clamp01(gameAlpha + gameFadeSpeed * Time.deltaTime);
            gamePanel.alpha = gameAlpha;
        }
	}

    IEnumerator fadeRoutine()
    {
        QualitySettings.shadowDistance = 55f;
        yield return new WaitForSeconds(8f);
        StartCoroutine(end_intro());
    }

    IEnumerator end_intro()
    {
        // After a skip, a fadeSpeed of 2 reaches full black within 0.5 s, so the scene swap below
        // happens behind the black panel.
        yield return new WaitForSeconds(1f);
        fadeSpeed = 0f;

        // Clearing the tag stops Camera.main from returning the intro camera.
        introCam.tag = string.Empty;
        introCam.enabled = false;
        yield return new WaitForSeconds(0.1f);

        gameScene.SetActive(true);
        introScene.SetActive(false);
        tutorialScript.SetActive(true);
        buttonNext.SetActive(false);

        QualitySettings.shadowDistance = 25f;

        GameCamera.enabled = true;
        postIntroLight.gameObject.SetActive(true);

        guiScript.timeSubtract = Time.timeSinceLevelLoad;

        yield return new WaitForSeconds(0.1f);
        // A speed of -2 clears the black panel in 0.5 s. After that, the game panel fades in over
        // 1 s.
        fadeSpeed = -2f;

        yield return new WaitForSeconds(0.5f);
        music.SetActive(true);

        gameFadeSpeed = 1f;

        yield return null;
    }

    void activateScene()
    {
    }
}
