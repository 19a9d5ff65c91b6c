/*
 * Records unlocked achievements and shows an in-game popup for them. ReportProgress ignores
 * progress under 99 and shows the popup itself only when no platform user is signed in. It then
 * maps the local name to a platform ID, adds that ID once to a comma-separated list in
 * PlayerPrefs, and forwards it through Social when signed in. showAchievement fills the popup from
 * the matching entry and starts achievementProcedure. That procedure restores the widget alphas
 * saved in Start, waits five seconds and sets hide, so that Update fades the widgets out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class achievement
{
    /// <summary>
    /// The name is also the image path under ach/ in Resources, and it must match the name given to
    /// showAchievement.
    /// </summary>
    public string name; //item id on local name id   
    public string full_name; //display name for ach notif  
    public string description; //display description for ach notif
}


public class nwAchievements : MonoBehaviour
{
    public UIWidget[] widgets;
    /// <summary>
    /// These alphas are captured in Start, and achievementProcedure restores them before each
    /// popup.
    /// </summary>
    float[] widgetAlpha;

	public UILabel title;
	public UILabel desc;
	public UITexture image;

	public TweenPosition posTweener;

	public ParticleSystem PS;

    int testId = 0;

    public achievement[] achievements;

    bool hide = false;
    float achTime;
    public float fadeTime = 4f;
    public float fadeSpeed = 1f;

	// Use this for initialization
	void Start () 
    {
        // These lines overwrite any inspector values of the two public fields.
        fadeTime = 4f;
        fadeSpeed = 1f;

		Vector3 position = posTweener.gameObject.transform.localPosition;
		// Parks the popup panel off-screen at y = 500 before hiding it.
		position.y = 500;
		posTweener.transform.localPosition = position;

		posTweener.gameObject.SetActive(false);
		PS.gameObject.SetActive(false);

        widgetAlpha = new float[widgets.Length];
        for (int i = 0; i < widgets.Length; i++)
            widgetAlpha[i] = widgets[i].alpha;

	}

    /// <summary>
    /// Shows and reports achievements[testId], then advances to the next entry.
    /// </summary>
    void achTest()
    {
        showAchievement(achievements[testId].name, 100f); 
        ReportProgress(achievements[testId].name, 0, null);
        testId++;
    }

	// Update is called once per frame
	void Update () 
    {
        if (hide)
        {
            if (Time.time - achTime > fadeTime)
            {
                if (PS.gameObject.activeSelf)
                    PS.gameObject.SetActive(false);

                // Each frame moves alpha by deltaTime·3·fadeSpeed toward 0. At 60 fps with
                // fadeSpeed 1 that is 5% a frame, so an alpha of 1 falls under 0.01 after about 90
                // frames, roughly 1.5 s.
                for (int i = 0; i < widgets.Length; i++)
                    widgets[i].alpha = Mathf.Lerp(widgets[i].alpha, 0, (Time.deltaTime * 3f * fadeSpeed));

                // Only widgets[0] decides when the fade is over.
                if ((Time.time - achTime > fadeTime) && widgets[0].alpha < 0.01f)
                {
                    hide = false;
                    posTweener.gameObject.SetActive(false);
                }
            }
        }
	}

    public void ReportProgress(string aname, double perc, System.Action<bool> callBack)
    {
        // Progress from 99 up to 100 passes here, but showAchievement still rejects anything below
        // 100.
        if ((float)perc < 99f)
            return;

        // The popup looks up the local name, so it must run before aname is replaced by the
        // platform ID.
        if (!Social.localUser.authenticated)
            showAchievement(aname, (float)perc);

        print("reporting :  " + aname + " ( " + perc + " ) ");

        string id = string.Empty;
        if (aname == "spacecadet")
            id = "ACHIEVEMENT_ID_SPACECADET";
        else if (aname == "redshift")
            id = "ACHIEVEMENT_ID_REDSHIFT";
        else if (aname == "qgrav")
            id = "ACHIEVEMENT_ID_QGRAV";
        else if (aname == "mverse")
            id = "ACHIEVEMENT_ID_MVERSE";
        else if (aname == "voyager")
            id ="ACHIEVEMENT_ID_VOYAGER";
        else if (aname == "operator")
            id = "ACHIEVEMENT_ID_OPERATOR";
        else if (aname == "super")
            id = "ACHIEVEMENT_ID_SUPER";
        else if (aname == "hyper")
            id = "ACHIEVEMENT_ID_HYPER";
        else if (aname == "one")
            id = "ACHIEVEMENT_ID_ONE";
        else if (aname == "infinity")
            id = "ACHIEVEMENT_ID_INFINITY";
        else if (aname == "jackpot")
            id = "ACHIEVEMENT_ID_JACKPOT";
        else if (aname == "animal")
            id = "ACHIEVEMENT_ID_ANIMAL";
        else if (aname == "darwin")
            id = "ACHIEVEMENT_ID_DARWIN";
        else if (aname == "horizon")
            id = "ACHIEVEMENT_ID_HORIZON";
        else if (aname == "singularity")
            id = "ACHIEVEMENT_ID_SINGULARITY";
        else if (aname == "velocity")
            id = "ACHIEVEMENT_ID_VELOCITY";
        else if (aname == "traveller")
            id = "ACHIEVEMENT_ID_TRAVELLER";
        else if (aname == "walker")
            id = "ACHIEVEMENT_ID_WALKER";
        else if (aname == "nucleo")
            id = "ACHIEVEMENT_ID_NUCLEO";
        else if (aname == "bang")
            id = "ACHIEVEMENT_ID_BANG";
        else if (aname == "heisenberg")
            id = "ACHIEVEMENT_ID_HEISENBERG";
        else if (aname == "boson")
            id = "ACHIEVEMENT_ID_BOSON";
        else if (aname == "bridge")
            id = "ACHIEVEMENT_ID_BRIDGE";
        else if (aname == "lightyear")
            id = "ACHIEVEMENT_ID_LIGHTYEAR";

        aname = id;

        string stored = PlayerPrefs.GetString("achieved", string.Empty);
        string[] allAch = stored.Split(',');

        string res = string.Empty;

        bool alreadyAchieved = false;
        int count = 0;
        // Rebuilds the list with trimmed entries. An empty store splits into one empty entry, so
        // res stays empty and the new ID is added without a comma.
        foreach (string entry in allAch)
        {
            if (entry == aname)
                alreadyAchieved = true;

            if (count > 0)
                res += ",";

            res += entry.Trim();

            count++;
        }


        if (!alreadyAchieved)
        {
            // A comma is added only when res already holds more than three characters, which is
            // true for any stored ID.
            if (res.Length > 3)
                res += ",";

            res += aname;

        }

        PlayerPrefs.SetString("achieved", res);

        print("new ach: " + res);

        // Platform errors are swallowed, and the local record above is already saved.
        try
        {
            if (Social.localUser.authenticated)
                Social.ReportProgress(aname, perc, callBack);
        }
        catch
        {

        }
    }

    public void showAchievement(string achievementId, float progress = 100f)
    {
        int index = -1;
        for (int i = 0; i < achievements.Length; i++)
        {
            if (achievements[i].name == achievementId)
            {
                index = i;
                break;
            }
        }

        if (index < 0)
            return;

        // Progress below 100 shows nothing, even for a known name.
        if (progress < 100f)
            return;

        bool failed = false; 
		try
		{
            title.text = achievements[index].full_name;
            desc.text = achievements[index].description;
			
			image.mainTexture = Resources.Load("ach/" + achievements[index].name) as Texture;
			
			posTweener.gameObject.SetActive(true);
			posTweener.Reset();
            posTweener.enabled = true;

			posTweener.Play();
			PS.gameObject.SetActive(true);
		}
		catch
		{
            failed = true;
		}

		if (!failed)
		{
			// The fade sequence starts only if every popup step above succeeded.
			StartCoroutine(achievementProcedure());
		}
	}
	
	IEnumerator achievementProcedure()
	{
        // Clearing hide stops any fade still running from an earlier popup.
        hide = false;
        try
        {
            for (int i = 0; i < widgets.Length; i++)
            {
                if (widgets[i] == null)
                    yield break;

                // widgetAlpha comes from Start. If Start has not run, the failure is caught and
                // the sequence stops.
                widgets[i].alpha = widgetAlpha[i];
            }
        }
        catch
        {
            yield break;
        }
			
		yield return new WaitForSeconds(5f);

        hide = true;

        if (PS == null)
            yield break;

		PS.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);

        if (posTweener == null)
            yield break;

		// The panel is deactivated here even if Update's fade has not finished.
		posTweener.gameObject.SetActive(false);
	}
}
