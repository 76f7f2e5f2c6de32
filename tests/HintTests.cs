/*
 * Check how hints unlock through the Window_CW box on level 13. The first locked hint asks for an
 * ad, the second for a review, and later ones play a rewarded ad at once. Unlocked or bought hints
 * open with no box or ad, and closing the box unlocks nothing.
 */
using UnityEngine;
using Xunit;

// Job 9 (hints, through Window_CW).
public class HintTests : GameTest
{
    static Window_Hint Hint
    {
        get { return Window<Window_Hint>(WindowName.Window_Hint); }
    }

    static Window_CW CW
    {
        get { return Window<Window_CW>(WindowName.Window_CW); }
    }

    LevelBase StartWithHints()
    {
        Save(AppConst.KeyLevelNow, 13);
        Boot();
        return StartLevel(13);
    }

    [Fact]
    public void LockedHintsGoThroughAnAdThenAReviewThenRewardedAds()
    {
        // A locked hint opens Window_CW instead of Window_Hint.
        StartWithHints();
        Game.Btn_Help();
        Assert.False(IsOpen(WindowName.Window_Hint));
        Assert.True(IsOpen(WindowName.Window_CW));
        Assert.Equal("Watch a short video to unlock this hint?", CW.m_ContentText.text);

        Printed();
        // OK plays a rewarded ad, saves KeyTipAD, shows hint L13H0 and sets timeScale to 0 while
        // the hint is open.
        CW.Btn_OK();
        Assert.Contains("[Ads] rewarded", Printed());
        Assert.Equal("True", Saved(AppConst.KeyTipAD));
        Assert.True(IsOpen(WindowName.Window_Hint));
        Assert.Equal("L13H0", Hint.m_HintPic.sprite.name);
        Assert.True(Hint.m_WatchADSign.enabled);
        Assert.Equal(0, Time.timeScale);

        Hint.Btn_NextPrev(1);
        Assert.Equal("Leave us a review to unlock this hint?", CW.m_ContentText.text);
        CW.Btn_OK();
        Assert.Contains("OpenURL " + AppConst.LikeUrl, Printed());
        Assert.Equal("True", Saved(AppConst.KeyAppraise));
        Assert.Equal("L13H1", Hint.m_HintPic.sprite.name);

        // The third hint skips the box and plays the ad directly, and as the last hint it disables
        // the first of m_NextPrevs.
        Hint.Btn_NextPrev(1);
        Assert.False(IsOpen(WindowName.Window_CW));
        Assert.Contains("[Ads] rewarded", Printed());
        Assert.Equal("L13H2", Hint.m_HintPic.sprite.name);
        Assert.False(Hint.m_NextPrevs[0].enabled);
        Assert.True(Hint.m_NextPrevs[1].enabled);

        // Closing the hint restores timeScale to 1 and saves KeyGuide.
        Hint.Btn_CloseWindow();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("True", Saved(AppConst.KeyGuide));
    }

    [Fact]
    public void TheHintShownIsTheStepNowAndUnlockedOnesNeedNoAd()
    {
        LevelBase level = StartWithHints();
        // With L13H1 saved and m_StepNow at 0, help opens on L13H1 and prints no ad.
        Save("L13H1", true);
        level.m_StepNow = 0;
        Printed();
        Game.Btn_Help();
        Assert.Equal("L13H1", Hint.m_HintPic.sprite.name);
        Assert.DoesNotContain("[Ads]", Printed());
        Hint.Btn_NextPrev(-1);
        Assert.Equal("L13H0", Hint.m_HintPic.sprite.name);
    }

    [Fact]
    public void ClosingTheAdBoxUnlocksNothing()
    {
        StartWithHints();
        Game.Btn_Help();
        CW.Btn_CloseWindow();
        Assert.Null(Saved("L13H0"));
        Assert.False(IsOpen(WindowName.Window_Hint));
    }

    [Fact]
    public void BoughtHintsUnlockAll()
    {
        // With KeyGetHint saved true, help opens the hint at once, never creates Window_CW and
        // hides the ad sign.
        Save(AppConst.KeyGetHint, true);
        StartWithHints();
        Game.Btn_Help();
        Assert.True(IsOpen(WindowName.Window_Hint));
        Assert.Null(CW);
        Assert.False(Hint.m_WatchADSign.enabled);
    }
}
