// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no network and no ads shown.
// A requested rewarded ad is ready from the next frame on; Show plays it at once: reward, then close.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; } = "reward";
		public double Amount { get; set; } = 1;
	}

	public class BannerView { }

	public class InterstitialAd { }

	public class RewardBasedVideoAd
	{
		internal static RewardBasedVideoAd s_instance;
		public static RewardBasedVideoAd Instance { get { return s_instance ?? (s_instance = new RewardBasedVideoAd()); } }

		int m_readyFrame = -1;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId) { m_readyFrame = Time.frameCount + 1; }
		public bool IsLoaded() { return m_readyFrame >= 0 && Time.frameCount >= m_readyFrame; }
		public void Show()
		{
			if (!IsLoaded()) return;
			m_readyFrame = -1;
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
