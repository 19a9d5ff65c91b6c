/*
 * Applies the selected galaxy theme to the loaded level once, then removes itself. Start takes the
 * theme index from the main script, pushes that theme's colors into the GUI, hands its materials
 * to the character and main scripts, and swaps the level material onto matching renderers under
 * LEVEL MAIN through recursiveFix. It then finds the level's own mesh object by scene name, gives
 * it a collider and an ambient-occlusion texture, and destroys this component.
 */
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
    public int themeIndex = 1;
    Material globalMaterial;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        mainScript = GameObject.Find("_MAIN SCRIPT").GetComponent(typeof( nwMAIN)) as nwMAIN;
        // The cast value indexes both themes and guiScript.galaxyWinStuff, so each array needs an
        // entry for every selectable theme. The default of 1 is always overwritten here.
        themeIndex = (int)mainScript.currentTheme;
        
        LEVEL = GameObject.Find("LEVEL MAIN");

        RenderSettings.ambientLight = themes[themeIndex].ambientLight;

        // This one scene keeps a fixed ambient color instead of the theme's.
        if (Application.loadedLevelName == "LVL_J_00")
            RenderSettings.ambientLight = new Color(0.3372549f, 0.41960785f, 0.654902f);

        guiScript = GameObject.Find("USER INTERFACE").GetComponent(typeof(nwGUI)) as nwGUI;
        charScript = GameObject.Find("CHARACTER_SYSTEM").GetComponent(typeof(nwCharacter)) as nwCharacter;

        guiScript.galaxyWinStuff[themeIndex].SetActive(true);

        guiScript.rotationHighlighter.uniColor = themes[themeIndex].arrowColor;
        guiScript.rotationHighlighter.activeColor = themes[themeIndex].arrowColorHighlight;
        guiScript.rotationHighlighter.initColors();

        guiScript.ingameTimer.color = themes[themeIndex].timerColor;
        guiScript.ingameTimer.alpha = 0f;

        charScript.characterBodyMaterial = themes[themeIndex].characterBody;
        charScript.characterFaceMaterial = themes[themeIndex].characterFace;
        mainScript.charMaterials = new Material[] { themes[themeIndex].characterBody, themes[themeIndex].characterFace };

        globalMaterial = themes[themeIndex].levelMaterial;
        // Each direct child of LEVEL is passed in, so recursiveFix only tests renderers on objects
        // two or more levels below LEVEL.
        for (int i = 0; i < LEVEL.transform.childCount; i++)
            recursiveFix(LEVEL.transform.GetChild(i));

        string goName = "LVL_S_04";

        // Outside debug scenes, the target is the scene name with every lowercase c removed, so
        // LVL_S_04c gives LVL_S_04. Debug scenes use LVL_S_04.
        if (!Application.loadedLevelName.ToLower().Contains("debug")) goName = Application.loadedLevelName.Replace("c", string.Empty);

        Transform levelObject = null;

        if (GameObject.Find(goName) != null) levelObject = GameObject.Find(goName).transform;
        if (levelObject != null)
        {
            MeshFilter levelMesh = levelObject.GetComponent(typeof(MeshFilter)) as MeshFilter;
            if (levelMesh != null)
            {
                if (levelObject.gameObject.GetComponent(typeof(MeshCollider)) == null)
                {
                    MeshCollider levelCollider = levelObject.gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
                    levelCollider.sharedMesh = levelMesh.mesh;
                }
            }
            
            Renderer levelRenderer = levelObject.GetComponent(typeof(Renderer)) as Renderer;

            if (levelRenderer != null)
            {
                Texture aoMap = Resources.Load("AO/" + Application.loadedLevelName + "Ambient_Occlusion") as Texture;
                levelRenderer.material = themes[themeIndex].levelMaterial;

                // Renderer.material returns this renderer's own instance, so the AO texture is not
                // written into the shared theme material.
                if (aoMap != null)
                    levelRenderer.material.SetTexture("_AO", aoMap);
            }
        }

        mainScript.LEVEL_MATERIAL = themes[themeIndex].levelMaterial;
        // The _Alpha value is set on the shared theme material itself.
        mainScript.LEVEL_MATERIAL.SetFloat("_Alpha", 0f);

        guiScript = null;
        charScript = null;
        System.GC.Collect();
        // The references are dropped and the component is destroyed, so this setup runs once per
        // scene load.
        Destroy(this);
    }

    void recursiveFix(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.childCount > 0)
                recursiveFix(child);

            MeshRenderer childRend = child.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            if (childRend != null)
            {
                // A renderer is switched when its material uses the theme shader or its object's
                // name contains the scene name. Each child's subtree is handled before that
                // child's own renderer.
                if (childRend.material.shader == globalMaterial.shader || (child.gameObject.name).Contains(Application.loadedLevelName))
                {
                    childRend.sharedMaterial = globalMaterial;
                }
            }
        }
    }
}
