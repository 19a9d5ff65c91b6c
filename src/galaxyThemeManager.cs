using UnityEngine;

public class galaxyThemeManager : MonoBehaviour
{
    nwGUI guiScript;
    nwCharacter charScript;
    GameObject LEVEL;

    public enum galaxyTheme { HELLOWORLD, HIGHGROUNDS, EARTH, TRON, CORE }
    public galaxyThemeIngame[] themes;
    nwMAIN mainScript;

    [System.NonSerialized]
    public int GTI = 1;
    Material globalMaterial;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        mainScript = GameObject.Find("_MAIN SCRIPT").GetComponent(typeof( nwMAIN)) as nwMAIN;
        GTI = (int)mainScript.currentTheme;
        
        LEVEL = GameObject.Find("LEVEL MAIN");

        RenderSettings.ambientLight = themes[GTI].ambientLight;

        if (Application.loadedLevelName == "LVL_J_00")
            RenderSettings.ambientLight = new Color(0.3372549f, 0.41960785f, 0.654902f);

        guiScript = GameObject.Find("USER INTERFACE").GetComponent(typeof(nwGUI)) as nwGUI;
        charScript = GameObject.Find("CHARACTER_SYSTEM").GetComponent(typeof(nwCharacter)) as nwCharacter;

        guiScript.galaxyWinStuff[GTI].SetActive(true);

        guiScript.rotationHighlighter.uniColor = themes[GTI].arrowColor;
        guiScript.rotationHighlighter.activeColor = themes[GTI].arrowColorHighlight;
        guiScript.rotationHighlighter.initColors();

        guiScript.ingameTimer.color = themes[GTI].timerColor;
        guiScript.ingameTimer.alpha = 0f;

        charScript.characterBodyMaterial = themes[GTI].characterBody;
        charScript.characterFaceMaterial = themes[GTI].characterFace;
        mainScript.charMaterials = new Material[] { themes[GTI].characterBody, themes[GTI].characterFace };

        globalMaterial = themes[GTI].levelMaterial;
        for (int i = 0; i < LEVEL.transform.childCount; i++)
            recursiveFix(LEVEL.transform.GetChild(i));

        string goName = "LVL_S_04";

        if (!Application.loadedLevelName.ToLower().Contains("debug")) goName = Application.loadedLevelName.Replace("c", string.Empty);

        Transform interchange = null;

        if (GameObject.Find(goName) != null) interchange = GameObject.Find(goName).transform;
        if (interchange != null)
        {
            MeshFilter intInterchange = interchange.GetComponent(typeof(MeshFilter)) as MeshFilter;
            if (intInterchange != null)
            {
                if (interchange.gameObject.GetComponent(typeof(MeshCollider)) == null)
                {
                    MeshCollider interchangeCol = interchange.gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
                    interchangeCol.sharedMesh = intInterchange.mesh;
                }
            }
            
            Renderer intRend = interchange.GetComponent(typeof(Renderer)) as Renderer;

            if (intRend != null)
            {
                Texture aom = Resources.Load("AO/" + Application.loadedLevelName + "Ambient_Occlusion") as Texture;
                intRend.material = themes[GTI].levelMaterial;

                if (aom != null)
                    intRend.material.SetTexture("_AO", aom);
            }
        }

        mainScript.LEVEL_MATERIAL = themes[GTI].levelMaterial;
        mainScript.LEVEL_MATERIAL.SetFloat("_Alpha", 0f);

        guiScript = null;
        charScript = null;
        System.GC.Collect();
        Destroy(this);
    }

    void recursiveFix(Transform TT)
    {
        for (int i = 0; i < TT.childCount; i++)
        {
            Transform child = TT.GetChild(i);
            if (child.childCount > 0)
                recursiveFix(child);

            MeshRenderer childRend = child.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            if (childRend != null)
            {
                if (childRend.material.shader == globalMaterial.shader || (child.gameObject.name).Contains(Application.loadedLevelName))
                {
                    childRend.sharedMaterial = globalMaterial;
                }
            }
        }
    }
}
