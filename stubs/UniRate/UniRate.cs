// Stand-in for the UniRate plugin: counts logged events; an event that may prompt prompts the
// player, and the prompt is answered as rated on the next frame, when OnUserAttemptToRate is raised.
public class UniRate
{
	public delegate void OnUserAttemptToRateDelegate();
	public event OnUserAttemptToRateDelegate OnUserAttemptToRate;
	public int eventCount;

	static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }
	static UniRate() { UnityEngine.Host.Resetting += () => instance = null; }

	public void LogEvent(bool canPromptForRating)
	{
		eventCount++;
		if (canPromptForRating) UnityEngine.Host.After(0f, () => { if (OnUserAttemptToRate != null) OnUserAttemptToRate(); });
	}
}
