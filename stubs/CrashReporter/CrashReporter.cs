// Stand-in for the CrashReporter plugin's component: holds its two settings, and lives across
// scene loads (GAMEMANAGER keeps the "CrashReporter" object).
using UnityEngine;

public class CrashReporter : MonoBehaviour
{
	public bool CrashReportingEnabled;
	public bool HasPromptedUserToEnableCrashReporting;

	void Awake() { DontDestroyOnLoad(gameObject); }
}
