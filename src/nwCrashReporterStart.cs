/*
 * On Start, turns on crash reporting in the required CrashReporter and sets its prompted flag to
 * true.
 */
using UnityEngine;

[RequireComponent(typeof(CrashReporter))]
public class nwCrashReporterStart : MonoBehaviour
{
	CrashReporter reporter;
	void Start () {
		reporter = GetComponent( typeof(CrashReporter) ) as CrashReporter;
		reporter.CrashReportingEnabled = true;
		reporter.HasPromptedUserToEnableCrashReporting = true;
	}
	void Update () {
	}
}
