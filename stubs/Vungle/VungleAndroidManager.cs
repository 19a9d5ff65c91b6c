// Stand-in for the Vungle SDK's VungleAndroidManager: raises onAdEndEvent when an ad ends.
using System;
using UnityEngine;

public class VungleAndroidManager : MonoBehaviour
{
	public static event Action onAdEndEvent;

	static VungleAndroidManager() { Host.Resetting += () => onAdEndEvent = null; }

	internal static void AdEnded() { onAdEndEvent?.Invoke(); }
}
