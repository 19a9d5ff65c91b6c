// Stand-in for the Chartboost SDK's Chartboost component: a blank ad is ready at a location
// once cached; showing it raises the display, and the close or complete callbacks when the
// one-second blank ad has been watched to the end. No network.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		// Test-facing switch: when true the ad network is silent and shows raise nothing.
		public static bool silent;

		public static event Action<CBLocation> didCacheInterstitial, didDisplayInterstitial,
			didCloseInterstitial, didDismissInterstitial, didClickInterstitial,
			didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		static readonly HashSet<string> interstitials = new HashSet<string>(), videos = new HashSet<string>();

		static Chartboost()
		{
			Host.Resetting += () => {
				silent = false;
				interstitials.Clear();
				videos.Clear();
				didCacheInterstitial = didDisplayInterstitial = didCloseInterstitial = didDismissInterstitial =
					didClickInterstitial = didCacheRewardedVideo = didDisplayRewardedVideo = null;
				didFailToLoadInterstitial = null;
				didCompleteRewardedVideo = null;
			};
		}

		void Awake() { DontDestroyOnLoad(gameObject); }

		public static void cacheInterstitial(CBLocation at) { interstitials.Add(at.ToString()); didCacheInterstitial?.Invoke(at); }
		public static bool hasInterstitial(CBLocation at) { return interstitials.Contains(at.ToString()); }
		public static void cacheRewardedVideo(CBLocation at) { videos.Add(at.ToString()); didCacheRewardedVideo?.Invoke(at); }
		public static bool hasRewardedVideo(CBLocation at) { return videos.Contains(at.ToString()); }

		// Each show uncaches the ad before its callbacks, so a handler may cache the next one.
		public static void showInterstitial(CBLocation at)
		{
			if (silent) return;
			if (!interstitials.Remove(at.ToString())) { didFailToLoadInterstitial?.Invoke(at, CBImpressionError.NoAdFound); return; }
			didDisplayInterstitial?.Invoke(at);
			Host.After(1f, () => {
				didCloseInterstitial?.Invoke(at);
				didDismissInterstitial?.Invoke(at);
			});
		}

		public static void showRewardedVideo(CBLocation at)
		{
			if (silent || !videos.Remove(at.ToString())) return;
			didDisplayRewardedVideo?.Invoke(at);
			Host.After(1f, () => didCompleteRewardedVideo?.Invoke(at, 1));
		}
	}
}
