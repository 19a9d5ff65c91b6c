// Stand-in for the CrashReporter plugin's component: holds its two settings.
using UnityEngine;

public class CrashReporter : MonoBehaviour
{
	public bool CrashReportingEnabled;
	public bool HasPromptedUserToEnableCrashReporting;
}
