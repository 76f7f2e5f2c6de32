/*
 * Tests the settings, store, pause and ad windows by opening them through the game's buttons and
 * checking saved keys, sound volumes, timeScale and the lines the purchase and ad layers print.
 * Settings and Store fetch their window anew on each access, so they follow windows reopened
 * during a test. PlayerLoop.Reset followed by Boot simulates a restart that keeps saved values.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Jobs 10 (settings), 11 (store), 12 (pause), 16 (ads).
public class MenuTests : GameTest
{
    static Window_Setting Setting
    {
        get { return Window<Window_Setting>(WindowName.Window_Setting); }
    }

    static Window_Store Store
    {
        get { return Window<Window_Store>(WindowName.Window_Store); }
    }

    [Fact]
    public void SettingTogglesAreSavedAndApplied()
    {
        Boot();
        Game.Btn_Setting();
        // An open settings window stops game time. At home the in-level section stays hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Setting.m_GameShowGo.activeSelf);

        Setting.Btn_Shake();
        Setting.Btn_SoundBGM();
        Setting.Btn_SoundEffect();
        Assert.Equal("False", Saved(AppConst.KeyShake));
        Assert.Equal(0, SoundManager.Instance.m_ASBGM.volume);
        Assert.Equal(0, SoundManager.Instance.m_ASEffect.volume);
        // After the three toggles each of the three mute markers is on, and closing restores
        // timeScale 1.
        Assert.True(Setting.m_Close[0].enabled && Setting.m_Close[1].enabled && Setting.m_Close[2].enabled);
        Setting.Btn_CloseWindow();
        Assert.Equal(1, Time.timeScale);

        PlayerLoop.Reset();
        Boot();
        // After the restart the saved music setting still mutes music, so only the saved value
        // carries over.
        Assert.Equal(0, SoundManager.Instance.m_ASBGM.volume);
        Game.Btn_Setting();
        Assert.True(Setting.m_Close[1].enabled);
        Setting.Btn_SoundBGM();
        Setting.Btn_Shake();
        Assert.Equal(1, SoundManager.Instance.m_ASBGM.volume);
        Assert.Equal("True", Saved(AppConst.KeyShake));
        // Music and shake turn back on, so their markers go off, while effects stay muted.
        Assert.False(Setting.m_Close[0].enabled || Setting.m_Close[1].enabled);
    }

    [Fact]
    public void SettingsInALevelRestartGoHomeAndShare()
    {
        Boot();
        LevelBase first = StartLevel(0);
        Game.Btn_Setting();
        // Inside a level the settings window shows its in-level section.
        Assert.True(Setting.m_GameShowGo.activeSelf);

        Setting.Btn_Restart();
        // Restart builds a new level 0 instance and resumes time.
        Assert.NotSame(first, Game.m_LevelNow);
        Assert.IsType<Level00>(Game.m_LevelNow);
        Assert.Equal(1, Time.timeScale);
        Wait(0.1f);

        Game.Btn_Setting();
        Printed();
        // Share hides the settings window while the screenshot is taken and shows it again one
        // frame later.
        Setting.Btn_Share();
        Assert.False(Setting.gameObject.activeSelf);
        PlayerLoop.Frame();
        Assert.True(Setting.gameObject.activeSelf);
        Assert.Contains(".Share(", Printed());

        Setting.Btn_Home();
        Assert.Null(Game.m_LevelNow);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StorePricesRefreshAndPurchasesAreDeclined()
    {
        Boot();
        Game.Btn_Store();
        Store.OnOpen();
        // The empty orange tag shows no price text filled in for either product.
        Assert.Equal("Unlock all hints <color=orange> </color>", Store.m_LnaguageTexts[0].text);
        Assert.Equal("Remove ads <color=orange> </color>", Store.m_LnaguageTexts[1].text);

        UIRoot.Instance.m_LoadingBG.raycastTarget = true;
        // With no approval the purchase is declined: no hint key is saved and the loading overlay
        // stops blocking input.
        Store.Btn_Purchase(0);
        Assert.Null(Saved(AppConst.KeyGetHint));
        Assert.False(UIRoot.Instance.m_LoadingBG.raycastTarget);

        Store.Btn_RestorePurchase();
        Assert.Equal("Restore failed", UIRoot.Instance.m_FloatText.text);
    }

    [Fact]
    public void AnApprovedPurchaseSavesItsKey()
    {
        Boot();
        Game.Btn_Store();
        // Approval is set before each of the two purchases.
        UnityPurchasing.ApproveNextPurchaseForTest();
        Store.Btn_Purchase(0);
        Assert.Equal("True", Saved(AppConst.KeyGetHint));
        UnityPurchasing.ApproveNextPurchaseForTest();
        Store.Btn_Purchase(1);
        Assert.Equal("True", Saved(AppConst.KeyRemoveAD));
        Assert.Equal("Remove ads", UIRoot.Instance.m_FloatText.text);
    }

    [Fact]
    public void GoingToTheBackgroundInALevelPausesUntilThePauseWindowCloses()
    {
        Boot();
        // Going to the background at home opens no pause window.
        PlayerLoop.ApplicationPause(true);
        Assert.Null(Window<Window_Pause>(WindowName.Window_Pause));

        StartLevel(0);
        Printed();
        // A pause and resume inside a level opens the pause window, stops time and shows a banner.
        PlayerLoop.ApplicationPause(true);
        PlayerLoop.ApplicationPause(false);
        Window_Pause pause = Window<Window_Pause>(WindowName.Window_Pause);
        Assert.True(IsOpen(WindowName.Window_Pause));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("[Ads] banner", Printed());
        // Forty seconds pass the 30 s level timer, yet the level survives because time is stopped.
        Wait(40);
        Assert.NotNull(Game.m_LevelNow);

        pause.Btn_CloseWindow();
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[Ads] banner hidden", Printed());
    }

    [Fact]
    public void ClosingPauseKeepsTimeStoppedWhileSettingsAreOpen()
    {
        Boot();
        StartLevel(0);
        Game.Btn_Setting();
        PlayerLoop.ApplicationPause(true);
        // The open settings window keeps time stopped even after the pause window closes.
        Window<Window_Pause>(WindowName.Window_Pause).Btn_CloseWindow();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AStoreDialogDelaysThePause()
    {
        Boot();
        StartLevel(0);
        Game.Btn_Store();
        // The purchase dialog blocks the pause, and after a 5.1 s wait a new pause opens the
        // window.
        Store.Btn_Purchase(1);
        PlayerLoop.ApplicationPause(true);
        Assert.Null(Window<Window_Pause>(WindowName.Window_Pause));
        Wait(5.1f);
        PlayerLoop.ApplicationPause(true);
        Assert.True(IsOpen(WindowName.Window_Pause));
    }

    [Fact]
    public void AnInterstitialFollowsALevelOpenAndBannersShowOnResults()
    {
        Boot();
        Printed();
        StartLevel(0);
        Assert.DoesNotContain("[Ads] interstitial", Printed());
        // The interstitial comes one frame after the level opens, not during StartLevel.
        PlayerLoop.Frame();
        Assert.Contains("[Ads] interstitial", Printed());

        Game.m_LevelNow.Failed(0, 0, 0);
        Wait(0.1f);
        // The result window shows the banner with the AdMobBannerMedID id.
        Assert.Contains("[Ads] banner " + AppConst.AdMobBannerMedID + " shown", Printed());
    }

    [Fact]
    public void AfterRemoveAdOnlyRewardedAdsShow()
    {
        Save(AppConst.KeyRemoveAD, true);
        Boot();
        StartLevel(0);
        Wait(0.1f);
        Game.m_LevelNow.Failed(0, 0, 0);
        Wait(0.1f);
        string printed = Printed();
        Assert.DoesNotContain("[Ads] interstitial", printed);
        // With the remove-ads key set, neither the interstitial nor any banner is shown.
        Assert.DoesNotContain("shown at", printed);

        bool rewarded = false;
        // Rewarded ads still run, and the callback fires before the call returns.
        AdManager.Instance.ShowRewardAd(() => rewarded = true);
        Assert.True(rewarded);
    }
}
