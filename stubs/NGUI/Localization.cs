// Stand-in for NGUI's Localization: holds its languages; instance is the first one awake.
using UnityEngine;

public class Localization : MonoBehaviour
{
	public static Localization instance;
	public TextAsset[] languages;
	public string currentLanguage;

	static Localization() { Host.Resetting += () => instance = null; }

	void Awake() { if (instance == null) instance = this; }
	void OnDestroy() { if (instance == this) instance = null; }
}
