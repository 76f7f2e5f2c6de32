/*
 * Holds read-only settings shared across the game: feature flags, the key names under which
 * GameDataManager persists player settings, ad placement and app identifiers, and outbound page
 * addresses. All members are static, so nothing here needs an instance of the MonoBehaviour, and
 * nothing changes at runtime.
 */
using UnityEngine;

public class AppConst : MonoBehaviour 
{
	public static readonly bool HideStore = true;
	public static readonly bool ShowSpecialBanner = true;
	public static readonly float ResultTweenerTime = 1f;

	/// <summary>
	/// These strings are the key names stored inside GameGlobalFile. Changing one makes previously
	/// saved values unreachable, so reads then fall back to their defaults.
	/// </summary>
	public static readonly string KeyCoTop = "ShowTop";
	public static readonly string KeyLevelNow = "LevelNow";
	public static readonly string KeyTipAD = "TipAD";
	public static readonly string KeyLanguage = "Language";
	public static readonly string KeyShake = "Shake";
	public static readonly string KeySoundBGM = "SoundBGM";
	public static readonly string KeySoundEffect = "SoundEffect";
	public static readonly string KeyGetHint = "GetHint";
	public static readonly string KeyRemoveAD = "RemoveAD";
	public static readonly string KeyAppraise = "Appraise";
	public static readonly string KeyGuide = "Guide";

	/// <summary>
	/// Name of the persisted data file that every key above is read from and written to.
	/// </summary>
	public static readonly string GameGlobalFile = "GameGlobal";

	/// <summary>
	/// Placement identifiers for rewarded and interstitial video ads.
	/// </summary>
	public static readonly string UnityRewardPlaceId = "rewardedVideo";
	public static readonly string UnityInterPlaceId = "video";

	public static readonly bool HideMoreGame = false;
	public static readonly bool HideAppraise = false;
	public static readonly bool HideQRCode = false;
	public static readonly string LikeUrl = "https://apps.example/a/like.htm";
	public static readonly string MoreGameUrl = "https://apps.example/cp/moregames.html";
	public static readonly string DontHomework = "https://apps.example/a/otherapp.htm";

	public static readonly string UnityAdId = "YOUR_UNITY_GAME_ID";
	public static readonly string AdMobID = "YOUR_ADMOB_APP_ID";
	public static readonly string AdMobBannerMedID = "YOUR_ADMOB_BANNER_UNIT_ID";
	public static readonly string AdMobInterID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public static readonly string AdMobRewardID = "YOUR_ADMOB_REWARDED_UNIT_ID";

	public static readonly string ByteDanceAppID = "YOUR_BYTEDANCE_APP_ID";
	public static readonly string ByteDanceAppName = "暑假是一定要写作业的！_android";
    public static readonly string ByteDanceMedID = "YOUR_BYTEDANCE_BANNER_ID";
    public static readonly string ByteDanceInterID = "YOUR_BYTEDANCE_INTERSTITIAL_ID";
    public static readonly string ByteDanceRewardVideoID = "YOUR_BYTEDANCE_REWARDED_VIDEO_ID";
}
