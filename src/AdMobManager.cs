/*
 * Shows rewarded video ads and hands the outcome back to one caller at a time. Start initializes
 * the SDK, hooks the reward and close events, and preloads an ad. ShowRewardAd stores the caller's
 * two callbacks only when an ad is ready. Each handler invokes its stored callback once and then
 * clears it, and the close handler also loads the next ad.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : csSingleton<AdMobManager> {
   
	public string android_banner_id;
	public string ios_banner_id;

	public string android_interstitial_id;
	public string ios_interstitial_id;

	public string android_reward_id;
	
	private BannerView bannerView;
	private InterstitialAd interstitialAd;
	private RewardBasedVideoAd rewardBasedAd;



	private event EventHandler<Reward> m_callback_reward;
	private event EventHandler<EventArgs> m_callback_fail;

	public void Start() {
		MobileAds.Initialize("YOUR_ADMOB_APP_ID");
		rewardBasedAd = RewardBasedVideoAd.Instance;
	
		this.rewardBasedAd.OnAdRewarded += this.HandleOnRewarded;
		this.rewardBasedAd.OnAdClosed += this.HandleOnCloseReward;
		RequestRewardAd();
	}	

	
	private void RequestRewardAd() {
		print("request reward");
		
		string adUnitId = string.Empty;
		// Only the Android reward unit id is used for the request.
		adUnitId = android_reward_id;

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedAd.LoadAd(request, adUnitId);
	}



	/// <summary>
	/// Runs on every close, including after a reward, so the fail callback fires in that case too.
	/// </summary>
	public void HandleOnCloseReward(object sender, EventArgs args) {
		RequestRewardAd();
		if(m_callback_fail != null) {
			m_callback_fail(sender, args);
		}
		m_callback_fail = null;
	}
	
	public void HandleOnRewarded(object sender, Reward args) {
		print("HandleOn Rewarded received.");
		
		if(m_callback_reward != null) {
			m_callback_reward(sender, args);
		}
		m_callback_reward = null;
	}

	/// <summary>
	/// When no ad is loaded, this starts a new load and returns false without keeping either
	/// callback.
	/// </summary>
	public bool ShowRewardAd(EventHandler<Reward> callback_reward, EventHandler<EventArgs> callback_fail) {
		if (rewardBasedAd.IsLoaded()) {
			m_callback_reward = callback_reward;
			m_callback_fail = callback_fail;
			this.rewardBasedAd.Show();
			
			return true;
		} else {
			RequestRewardAd();
			return false;
		}
	}
	



}
