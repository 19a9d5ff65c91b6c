// Stand-in for the Vungle SDK's VungleAndroid: a video is always available; it ends one second after it starts.
public static class VungleAndroid
{
	public static bool isVideoAvailable() { return true; }

	public static void playIncentivizedAd(string user) { UnityEngine.Host.After(1f, VungleAndroidManager.AdEnded); }
}
