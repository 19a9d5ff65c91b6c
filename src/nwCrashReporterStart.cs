using UnityEngine;

/// <summary>
/// CrashReporter must be on the same object, because Start reads it without a null check.
/// </summary>
[RequireComponent(typeof(CrashReporter))]
public class nwCrashReporterStart : MonoBehaviour
{
	CrashReporter CR;
	void Start () {
		CR = GetComponent( typeof(CrashReporter) ) as CrashReporter;
		CR.CrashReportingEnabled = true;
		// Marks the prompt as already shown, so reporting is turned on without asking the user.
		CR.HasPromptedUserToEnableCrashReporting = true;
	}
	void Update () {
	}
}
