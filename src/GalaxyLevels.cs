[System.Serializable]
public class GalaxyLevels
{
	public string GalaxyName;

	// Comma-separated level ids, e.g. "S_00, K_01, K_29".
	public string LEVEL_STRING;
}
