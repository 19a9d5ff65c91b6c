/*
 * Holds one theme's inspector-set look: character and level materials, ambient light, and the
 * arrow and timer colors.
 */
using UnityEngine;

[System.Serializable]
public class galaxyThemeIngame
{
    public galaxyThemeManager.galaxyTheme theme;

    public Material characterBody;
    public Material characterFace;

    public Material levelMaterial;  
    public Color ambientLight;

    public Color arrowColor;
    public Color arrowColorHighlight;
    public Color timerColor;
}
