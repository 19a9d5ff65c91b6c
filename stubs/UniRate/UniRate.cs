// Stand-in for the UniRate plugin: counts logged events and holds the rate-attempt listeners.
public class UniRate
{
	public delegate void OnUserAttemptToRateDelegate();
	public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
	public int eventCount;

	static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }
	static UniRate() { UnityEngine.Host.Resetting += () => instance = null; }

	public void LogEvent(bool canPromptForRating) { eventCount++; }
}
