// Stand-in for the Heyzap ads SDK (namespace Heyzap): there is no ad network, so starting and the
// banner calls only print to standard output, and an interstitial never shows: Show tells the display
// listener "failed".
using System;

namespace Heyzap
{
	/// <summary>
	/// SDK start-up.
	/// </summary>
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int flags)
		{
			UnityEngine.Engine.Print("[heyzap] start " + publisherId);
		}
	}

	/// <summary>
	/// Full-screen ads. The display listener hears the ad's state ("failed" here) and its tag.
	/// </summary>
	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		private static AdDisplayListener displayListener;

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			displayListener = listener;
		}

		public static void Show()
		{
			UnityEngine.Engine.Print("[heyzap] interstitial: no ad to show");
			if (displayListener != null)
			{
				displayListener("failed", "");
			}
		}
	}

	/// <summary>
	/// Banner ads: each call only prints.
	/// </summary>
	public static class HZBannerAd
	{
		public static void ShowAsBanner()
		{
			UnityEngine.Engine.Print("[heyzap] banner shown");
		}

		public static void Hide()
		{
			UnityEngine.Engine.Print("[heyzap] banner hidden");
		}

		public static void Destroy()
		{
			UnityEngine.Engine.Print("[heyzap] banner destroyed");
		}
	}
}
