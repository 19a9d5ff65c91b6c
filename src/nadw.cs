/*
 * Fetches a promotional overlay from a remote server and shows it. Start runs the fetch only when
 * more than five levels have been played and over 100 s have passed since startup. It destroys the
 * object when the fetch is skipped or stops early. fetchAd validates the JSON reply, sizes the tap
 * colliders, downloads up to two images into placeholder textures and reveals each one after its
 * delay. openAddy opens the link that fetchAd built.
 */
using UnityEngine;
using System.Collections;

public class nadw : MonoBehaviour 
{
    public UITexture TG;
    public UITexture TI;

    public BoxCollider bCol;
    public SphereCollider sCol;

    public GameObject adObj;
    public GameObject adObj2;

    public UITweener startTween;
    public UITweener endTween;

    string app_url = string.Empty;

    WWW www;

    bool initSuccess = false;

    IEnumerator Start()
    {
        if (PlayerPrefs.GetInt("levels_played", 0) > 5 && Time.realtimeSinceStartup > 100f)
    	{
            yield return StartCoroutine(fetchAd());

            if (!initSuccess)
                Destroy(this.gameObject);
        }
    	else
    	{
            Destroy(this.gameObject);
    	}       
    }

    IEnumerator fetchAd()
    {
        // Version and platform come from the PlayerPrefs keys written by gameINFO, with defaults
        // if those keys are missing.
        string url = "http://promo-host.example/game/nwad.php?p=9jgk&v="
            + PlayerPrefs.GetFloat("gameVer", 1f)
            + "&o=" + SystemInfo.operatingSystem.ToString()
            + "&res=" + Screen.width
            + "&e=" + PlayerPrefs.GetString("targetPlatform", string.Empty);
        www = new WWW(url);    
        yield return www;

        string data = string.Empty;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            if (www.text.Length > 5)
            {
                data = www.text;
            }
            else
                yield break;
        }
        else
            yield break;

        // Every key is checked twice, first as quoted text in the raw reply and then as a key of
        // the parsed dictionary. Any miss ends the fetch.
        string[] keys = new string[]
        { "A", "B", "M", "L", "t1", "t2", "cw", "ch", "cr", "g_id", "i_id", "w_id" };

        foreach (string key in keys)
        {
            if (!www.text.Contains("\"" + key + "\""))
            {
                yield break;
            }
        }

        System.Collections.Generic.Dictionary<string, object> json = MiniJSON.Json.Deserialize(data) as System.Collections.Generic.Dictionary<string, object>;

        if (json == null || json.Count < 4)
            yield break;

        foreach (string key in keys)
        {
            if (!json.ContainsKey(key))
            {
                yield break;
            }
        }

        bool bigimage = true;
        bool smallimg = true;

        // Fields are cast to string, so a value sent as a JSON number fails the cast, and the
        // catch ends the fetch.
        try
        {
            // The ad is shown only once menu_session exceeds M and levels_played exceeds L. For
            // example, M = 3 stops at menu_session 3 and passes at 4.
            if (int.Parse((string)json["M"]) > (PlayerPrefs.GetInt("menu_session", 0) - 1))
            {
                yield break;
            }

            if (int.Parse((string)json["L"]) > (PlayerPrefs.GetInt("levels_played", 0) - 1))
            {
                yield break;
            }

            app_url = "https://play.google.com/store/apps/details?id=" + (string)json["g_id"];
            string w_id = (string)json["w_id"];
            // A w_id longer than five characters replaces the store link built from g_id.
            if (w_id.Length > 5)
            {
                app_url = "http://www.promo-host.example/" + w_id;
            }

            bCol.size = new Vector3(float.Parse((string)json["cw"]), float.Parse((string)json["ch"]), 1.0f);
            // The box spans -cw..0 in x and 0..ch in y. For example, cw 200 and ch 100 give center
            // (-100, 50).
            bCol.center = new Vector3(-float.Parse((string)json["cw"]) / 2, float.Parse((string)json["ch"]) / 2, 0f);
            sCol.radius = float.Parse((string)json["cr"]);

            endTween.delay = float.Parse((string)json["t2"]);

            // The 2x2 textures are placeholders, and LoadImageIntoTexture resizes them to the
            // downloaded image.
            Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            tex.wrapMode = TextureWrapMode.Clamp;
            TG.mainTexture = tex;

            Texture2D tex2 = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            tex2.wrapMode = TextureWrapMode.Clamp;
            TI.mainTexture = tex2;
        }
        catch
        {
            yield break;
        }

        if (((string)json["A"]).Length > 0)
        {
            www = new WWW("http://www.promo-host.example/" + json["A"].ToString() + ".png");
            yield return www;
            if (www.error == null)
            {
                www.LoadImageIntoTexture(TG.mainTexture as Texture2D);
            }
            else
                bigimage = false;
        }
        else
            bigimage = false;

        if (((string)json["B"]).Length > 0)
        {
            www = new WWW("http://www.promo-host.example/" + (string)json["B"] + ".png");
            yield return www;
            if (www.error == null)
            {
                www.LoadImageIntoTexture(TI.mainTexture as Texture2D);
            }
            else
                smallimg = false;
        }
        else
            smallimg = false;

        if (json["t1"] == null || json["t2"] == null)
            yield break;

        // The waits run in sequence, so when both images load the small one appears t1 + t2
        // seconds after the downloads.
        if (bigimage)
        {
            yield return new WaitForSeconds(float.Parse((string)json["t1"]));

            try
            {
                adObj.gameObject.SetActive(true);
                TG.gameObject.SetActive(true);
                TG.enabled = true;
            }
            catch
            {
                yield break;
            }
        }

        if (smallimg)
        {
            yield return new WaitForSeconds(float.Parse((string)json["t2"]));

            try
            {
                adObj2.gameObject.SetActive(true);
                TI.transform.parent.gameObject.SetActive(true);
                TI.enabled = true;
            }
            catch
            {
                yield break;
            }
        }

        // This is reached even when neither image loaded, so Start keeps the object in that case.
        initSuccess = true;
    }

    /// <summary>
    /// app_url stays empty until fetchAd sets it.
    /// </summary>
    public void openAddy()
    {
        print(app_url);
        Application.OpenURL(app_url);
    }
}
