using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// 广告: the banner on the result and pause windows, an interstitial when a level opens, rewarded
/// ads for hints. Once RemoveAD is bought no banner and no interstitial show; rewarded ads still do.
/// </summary>
public class AdManager 
{
	static AdManager m_Instance;
	BannerView m_BannerMed;
	InterstitialAd m_Inter;
	RewardBasedVideoAd m_RewardAd;
	Action m_RewardCallBack;
	float m_DelayPauseTime;

	public static AdManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = new AdManager();
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		m_DelayPauseTime = 0;
		MobileAds.Initialize(AppConst.AdMobID);
		m_BannerMed = new BannerView(AppConst.AdMobBannerMedID, AdSize.Banner, AdPosition.Bottom);
		m_BannerMed.LoadAd(new AdRequest.Builder().Build());

		m_Inter = new InterstitialAd(AppConst.AdMobInterID);
		m_Inter.OnAdClosed += (sender, args) => m_Inter.LoadAd(new AdRequest.Builder().Build());
		m_Inter.LoadAd(new AdRequest.Builder().Build());

		// The rewarded ad is the SDK's singleton: its handlers are set once however often Init runs.
		m_RewardAd = RewardBasedVideoAd.Instance;
		m_RewardAd.OnAdRewarded -= HandleRewarded;
		m_RewardAd.OnAdRewarded += HandleRewarded;
		m_RewardAd.OnAdClosed -= HandleRewardClosed;
		m_RewardAd.OnAdClosed += HandleRewardClosed;
		LoadRewardAd();
	}

	bool IsRemoveAD()
	{
		return GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeyRemoveAD, string.Empty).ToBool();
	}

	public void ShowBannerMed()
	{
		if(IsRemoveAD()) return;
		m_BannerMed.Show();
	}

	public void HideBannerMed()
	{
		m_BannerMed.Hide();
	}

	public void ShowInter()
	{
		if(IsRemoveAD()) return;
		if(m_Inter.IsLoaded())
		{
			m_Inter.Show();
		}
		else
		{
			m_Inter.LoadAd(new AdRequest.Builder().Build());
		}
	}

	/// <summary>
	/// The action runs when the reward is earned.
	/// </summary>
	public void ShowRewardAd(Action callBack)
	{
		if(!m_RewardAd.IsLoaded())
		{
			UIRoot.Instance.ShowFloat(LanguageID.TxtLackAD);
			LoadRewardAd();
			return;
		}
		m_RewardCallBack = callBack;
		m_RewardAd.Show();
	}

	void LoadRewardAd()
	{
		m_RewardAd.LoadAd(new AdRequest.Builder().Build(), AppConst.AdMobRewardID);
	}

	void HandleRewardClosed(object sender, EventArgs args)
	{
		LoadRewardAd();
	}

	void HandleRewarded(object sender, Reward reward)
	{
		Action callBack = m_RewardCallBack;
		m_RewardCallBack = null;
		if(callBack != null) callBack();
	}

	/// <summary>
	/// For that many seconds the app going to the background (a store dialog) opens no pause window.
	/// </summary>
	public void DelayPause(int seconds)
	{
		m_DelayPauseTime = Time.realtimeSinceStartup + seconds;
	}

	public bool IsDelayPause()
	{
		return Time.realtimeSinceStartup < m_DelayPauseTime;
	}
}
