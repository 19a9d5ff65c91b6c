// Stand-in for Unity Ads' Advertisement: always ready; a shown blank ad finishes one second later.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get { return true; } }

		public static bool isReady(string zone = null) { return true; }

		public static void Show(string zone = null, ShowOptions options = null)
		{
			if (options != null && options.resultCallback != null) Host.After(1f, () => options.resultCallback(ShowResult.Finished));
		}
	}
}
