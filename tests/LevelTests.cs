/*
 * Tests the level browser, one level's run from start to result, the result window's buttons and
 * achievements. Each test boots the game, sometimes with saved progress, then presses the same
 * buttons a player would. It checks texts, enabled states, saved keys and output lines such as
 * opened links. Wait advances simulated time, so delays like the 30 s level timer or the roughly 2
 * s win delay are checked from both sides.
 */
using UnityEngine;
using Xunit;

// Jobs 3 (browser), 4 (a level), 5 (result), 6 (achievements).
public class LevelTests : GameTest
{
    [Fact]
    public void BrowserPagesUpToTheReachedLevelWhoseNextPageIsMoreGames()
    {
        // Progress 1 is shown as "Level 2", so page names are one above the stored index.
        Save(AppConst.KeyLevelNow, 1);
        Boot();
        Assert.Equal("Level 2", Game.m_LevelNameText.text);
        Assert.True(Game.m_NextPrevs[0].enabled);
        // One step back reaches the first page, where the backward button [1] turns off.
        Game.Btn_NextPrev(-1);
        Assert.False(Game.m_NextPrevs[1].enabled);

        // Two steps forward from page 0 land one past the reached level, on the "More games" page,
        // where the forward button [0] turns off.
        Game.Btn_NextPrev(2);
        Assert.Equal("More\ngames", Game.m_LevelNameText.text);
        Assert.False(Game.m_NextPrevs[0].enabled);

        Printed();
        // Start on the "More games" page opens its link instead of a level, so no level is running
        // and Help has no hint window to open.
        Game.Btn_Start();
        Assert.Contains("OpenURL " + AppConst.MoreGameUrl, Printed());
        Assert.Null(Game.m_LevelNow);
        Game.Btn_Help();
        Assert.Null(Window<Window_Hint>(WindowName.Window_Hint));
    }

    [Fact]
    public void BrowserLinksAndShare()
    {
        Boot();
        // Discards earlier output so only the two link presses are inspected.
        Printed();
        Game.Btn_Like();
        Game.Btn_MoreGame();
        string printed = Printed();
        Assert.Contains("OpenURL " + AppConst.LikeUrl, printed);
        Assert.Contains("OpenURL " + AppConst.MoreGameUrl, printed);

        Game.Btn_Share();
        Assert.Contains("[Device] screenshot", Printed());
        // Share takes a screenshot first and calls the share one frame later, so the frame must
        // pass before ".Share(" appears.
        PlayerLoop.Frame();
        Assert.Contains(".Share(", Printed());
    }

    [Fact]
    public void GuideShowsUntilTheHintsAreSeen()
    {
        Boot();
        // Scale is zeroed first so OnOpen must grow the guide back to 1 within 0.5 s.
        Game.m_GuidTrans.localScale = Vector3.zero;
        Game.OnOpen();
        Wait(0.5f);
        Assert.Equal(1, Game.m_GuidTrans.localScale.x);

        Game.Btn_HideGuide();
        Wait(0.5f);
        Assert.Equal(0, Game.m_GuidTrans.localScale.x);
        // Hiding the guide saves the guide key, and a later OnOpen then leaves the guide at scale
        // 0.
        Assert.Equal("True", Saved(AppConst.KeyGuide));
        Game.OnOpen();
        Wait(0.5f);
        Assert.Equal(0, Game.m_GuidTrans.localScale.x);
    }

    [Fact]
    public void TurningTheTvOffWinsLevelZeroAndAdvancesProgress()
    {
        Boot();
        LevelBase level = StartLevel(0);
        Assert.IsType<Level00>(level);
        Assert.False(Game.m_MainBG.activeSelf);

        level.Operation("CloseTV");
        // The win delay lies between 1.9 and 2.1 s: the result window is closed at 1.9 s and open
        // by 2.1 s.
        Wait(1.9f);
        Assert.False(IsOpen(WindowName.Window_Result));
        Wait(0.2f);
        Assert.True(IsOpen(WindowName.Window_Result));
        Assert.True(Window<Window_Result>(WindowName.Window_Result).m_FailSuccessGos[1].activeSelf);
        // Without saved progress, winning level 0 stores "1", the next level's index.
        Assert.Equal("1", Saved(AppConst.KeyLevelNow));
        Assert.Null(Game.m_LevelNow);
    }

    [Fact]
    public void ChangingTheChannelOrLeavingFailsWithoutProgress()
    {
        Boot();
        StartLevel(0).Operation("ChangeTV");
        // The fail path takes longer than a win, so the test waits 4.1 s before reading the
        // result.
        Wait(4.1f);
        Window_Result result = Window<Window_Result>(WindowName.Window_Result);
        Assert.True(result.m_FailSuccessGos[0].activeSelf);

        // Restart starts a fresh level 0, and "Leave" then fails it on the same 1.9 to 2.1 s
        // window as a win.
        result.Btn_Restart();
        Game.m_LevelNow.Operation("Leave");
        Wait(1.9f);
        Assert.False(IsOpen(WindowName.Window_Result));
        Wait(0.2f);
        Assert.True(result.m_FailSuccessGos[0].activeSelf);
        // A failure never writes progress, so the key stays unset.
        Assert.Null(Saved(AppConst.KeyLevelNow));
    }

    [Fact]
    public void TheLevelFailsWhenItsTimeRunsOutAndNotBefore()
    {
        Boot();
        StartLevel(0);
        Printed();
        // The time-out falls between 29.9 and 30.1 s, and the fail result follows within another
        // 1.6 s.
        Wait(29.9f);
        Assert.DoesNotContain("effect_timeOver", Printed());
        Wait(0.2f);
        Assert.Contains("effect_timeOver", Printed());
        Wait(1.6f);
        Assert.True(Window<Window_Result>(WindowName.Window_Result).m_FailSuccessGos[0].activeSelf);
    }

    [Fact]
    public void ReplayingAnEarlierLevelLeavesProgressAlone()
    {
        Save(AppConst.KeyLevelNow, 3);
        Boot();
        // Progress 3 is above the won level 0, so the saved "3" must stay untouched.
        StartLevel(0).Operation("CloseTV");
        Wait(2.1f);
        Assert.True(IsOpen(WindowName.Window_Result));
        Assert.Equal("3", Saved(AppConst.KeyLevelNow));
    }

    [Fact]
    public void RoomsMoveOnlyToEnabledRooms()
    {
        Boot();
        // Only rooms 1 and 2 are enabled. The asserts expect the level to start in room 2, whose
        // neighbour 3 is disabled (forward button [0] off) and neighbour 1 enabled (backward
        // button [1] on).
        LevelPrefab<LevelBase>(0).m_RoomEnable = new bool[] { false, true, true, false };
        LevelBase level = StartLevel(0);
        Assert.True(Game.m_LevelNextPrevs[1].enabled);
        Assert.False(Game.m_LevelNextPrevs[0].enabled);

        Game.Btn_LevelNextPrev(-1);
        Wait(0.3f);
        Assert.Equal(1, level.m_RoomIndex);
        // Stepping back to room 1 places the level at x = 750. Room 0 is disabled, so the backward
        // button turns off and the forward button on.
        Assert.Equal(750, level.m_Trans.anchoredPosition.x);
        Assert.False(Game.m_LevelNextPrevs[1].enabled);
        Assert.True(Game.m_LevelNextPrevs[0].enabled);
    }

    [Fact]
    public void ClosingALevelStopsItsCountdownScenesAndDelays()
    {
        Boot();
        StartLevel(0);
        Wait(0.5f);
        // Leaving at 0.5 s, then waiting 31 s past the 30 s timer, checks that neither the scene
        // sound, the time-out nor a result window remains.
        Game.BackMain();
        Printed();
        Wait(31);
        string printed = Printed();
        Assert.DoesNotContain("effect_hmsh", printed);
        Assert.DoesNotContain("effect_timeOver", printed);
        Assert.Null(Window<Window_Result>(WindowName.Window_Result));
        Assert.True(Game.m_MainBG.activeSelf);
        Assert.False(IsOpen(WindowName.Window_Bag));
    }

    [Fact]
    public void ResultNextRestartAndHome()
    {
        Boot();
        StartLevel(0).Operation("CloseTV");
        Wait(2.1f);
        Window_Result result = Window<Window_Result>(WindowName.Window_Result);
        // The result window stops game time, and Next restores timeScale 1 while it loads level 1.
        Assert.Equal(0, Time.timeScale);
        Assert.True(result.m_NextGo.activeSelf);

        result.Btn_Next();
        Assert.IsType<Level01>(Game.m_LevelNow);
        Assert.Equal(1, Game.m_LevelIndex);
        Assert.False(IsOpen(WindowName.Window_Result));
        Assert.Equal(1, Time.timeScale);

        // Failed(0, 0, 0) opens the result after a short delay, hence the 0.1 s wait before each
        // button.
        Game.m_LevelNow.Failed(0, 0, 0);
        Wait(0.1f);
        result.Btn_Restart();
        Assert.IsType<Level01>(Game.m_LevelNow);

        Game.m_LevelNow.Failed(0, 0, 0);
        Wait(0.1f);
        result.Btn_Other();
        Assert.Null(Game.m_LevelNow);
        Assert.True(Game.m_MainBG.activeSelf);
        // Going home keeps progress 1 from the earlier win, so the browser shows "Level 2" again.
        Assert.Equal("Level 2", Game.m_LevelNameText.text);
    }

    [Fact]
    public void ResultHintShareLinkAndSpecialBanner()
    {
        Boot();
        StartLevel(0).Operation("ChangeTV");
        Wait(4.1f);
        Window_Result result = Window<Window_Result>(WindowName.Window_Result);
        Printed();
        result.Btn_Share();
        result.Btn_DontHomework();
        // Showing special banner 1 hides the ad banner, as the "banner hidden" output shows.
        result.ShowSpecial(1);
        string printed = Printed();
        Assert.Contains(".Share(", printed);
        Assert.Contains("OpenURL " + AppConst.DontHomework, printed);
        Assert.True(result.m_SpecialBanners[1].enabled);
        Assert.Contains("[Ads] banner hidden", printed);

        // The hint button opens Window_CW here.
        result.Btn_GetHint();
        Assert.True(IsOpen(WindowName.Window_CW));
    }

    [Fact]
    public void TheLastLevelsResultHasNoNext()
    {
        // Progress 25 makes level 25 startable, and as the last level its result has no Next
        // button.
        Save(AppConst.KeyLevelNow, 25);
        Boot();
        Assert.IsType<Level025>(StartLevel(25));
        Game.m_LevelNow.Failed(0, 0, 0);
        Wait(0.1f);
        Assert.False(Window<Window_Result>(WindowName.Window_Result).m_NextGo.activeSelf);
    }

    [Fact]
    public void AnAchievementIsGrantedOnceShownInTheBrowserAndOpened()
    {
        Save(AppConst.KeyLevelNow, 1);
        Boot();
        LevelBase level = StartLevel(0);
        Printed();
        // The first grant saves key "L0A0", lights the browser icon and plays the sound. The
        // second grant finds the key set and plays nothing.
        level.GetAchieve(0);
        Assert.Equal("True", Saved("L0A0"));
        Assert.True(Game.m_Achievements[0].enabled);
        Assert.Contains("effect_defen", Printed());
        level.GetAchieve(0);
        Assert.DoesNotContain("effect_defen", Printed());

        Game.BackMain();
        Assert.True(Game.m_Achievements[0].enabled);
        Assert.True(Game.m_Achievements[0].GetComponent<Coffee.UIExtensions.UIShiny>().isPlaying);
        Assert.False(Game.m_Achievements[1].enabled);
        // Page 1 has no earned achievement, so its icon turns off, and one step back restores page
        // 0.
        Game.Btn_NextPrev(1);
        Assert.False(Game.m_Achievements[0].enabled);
        Game.Btn_NextPrev(-1);

        Game.Btn_Achievement(0);
        Assert.True(IsOpen(WindowName.Window_Achievement));
        Assert.Equal("L0A0", Window<Window_Achievement>(WindowName.Window_Achievement).m_AchievementImage.sprite.name);
        Window<Window_Achievement>(WindowName.Window_Achievement).Btn_CloseWindow();
        Assert.False(IsOpen(WindowName.Window_Achievement));

        // An unearned achievement opens no window and shows a floating text instead.
        Game.Btn_Achievement(1);
        Assert.Equal("Achievement not earned yet", UIRoot.Instance.m_FloatText.text);
        Assert.True(UIRoot.Instance.m_FloatText.gameObject.activeSelf);
    }

    [Fact]
    public void LevelElevensWinShowsTheSuccessAnimationAndText()
    {
        Save(AppConst.KeyLevelNow, 11);
        Boot();
        // The win follows about 4 s after the operation, hence the 4.1 s wait.
        StartLevel(11).Operation("SetL11Aex2");
        Printed();
        Wait(4.1f);
        Window_Result result = Window<Window_Result>(WindowName.Window_Result);
        Assert.True(result.m_FailSuccessGos[1].activeSelf);
        Assert.True(result.m_AnimGos[1].activeSelf);
        Assert.Contains("effect_hit2", Printed());
    }

    [Fact]
    public void LevelThirteensBubbleLeftAloneFailsAndStopsThePen()
    {
        Save(AppConst.KeyLevelNow, 13);
        Boot();
        Level013 level = (Level013)StartLevel(13);
        Wait(5);
        Assert.DoesNotContain("[Exception]", Printed());
        // By 5 s the pen must have turned to -180 without an exception, and the untouched bubble
        // fails the level within 2 more seconds.
        Assert.Equal(-180, level.m_rtPen.localEulerAngles.z);
        Wait(2);
        Assert.True(Window<Window_Result>(WindowName.Window_Result).m_FailSuccessGos[0].activeSelf);
    }

    [Fact]
    public void TheLevelsThatSetStepsPlayThroughThemWithoutAnException()
    {
        Save(AppConst.KeyLevelNow, 25);
        Boot();
        Level013 bubbles = (Level013)StartLevel(13);
        Wait(2.5f);
        // Bubbles are tapped 2 s apart from 2.5 s on, and the last tap saves "L13H2" before the
        // level still fails 3.1 s later.
        bubbles.OnClickBubbleTv0();
        Wait(2);
        bubbles.OnClickBubbleGame0();
        Wait(2);
        bubbles.OnClickBubbleWork0();
        Assert.Equal("True", Saved("L13H2"));
        Wait(3.1f);
        Assert.True(Window<Window_Result>(WindowName.Window_Result).m_FailSuccessGos[0].activeSelf);
        Window<Window_Result>(WindowName.Window_Result).Btn_Other();

        // Shaking drops the item in the room the level names: room 1 in level 16, room 3 in 24.
        StartLevel(16);
        Assert.True(Game.m_LevelNextPrevs[1].enabled);
        Game.Btn_LevelNextPrev(-1);
        Shake();
        Game.BackMain();
        StartLevel(24);
        Assert.True(Game.m_LevelNextPrevs[0].enabled);
        Game.Btn_LevelNextPrev(1);
        Shake();
        Assert.Equal("True", Saved("L16H1"));
        Assert.Equal("True", Saved("L24H3"));
        Assert.DoesNotContain("[Exception]", Printed());
    }

    static void Shake()
    {
        // Two up-and-down swings of the device's acceleration, 0.1 s each, taking 0.4 s in all.
        for (int i = 0; i < 2; i++)
        {
            Input.acceleration = new Vector3(0, 1, 0);
            Wait(0.1f);
            Input.acceleration = new Vector3(0, -1, 0);
            Wait(0.1f);
        }
    }

    [Fact]
    public void EveryLevelOpensAndPlaysItsOpeningScene()
    {
        Save(AppConst.KeyLevelNow, 25);
        Boot();
        for (int i = 0; i <= 25; i++)
        {
            LevelBase level = StartLevel(i);
            // The name is built as "Level0" plus the index, so i = 10 gives "Level010" and i = 25
            // gives "Level025", matching the level classes.
            Assert.Equal("Level0" + i, level.GetType().Name);
            // Two seconds are enough for each level's opening scene to print an exception or a
            // missing-language line if one occurs.
            Wait(2);
            string printed = Printed();
            Assert.DoesNotContain("[Exception]", printed);
            Assert.DoesNotContain("Language Not Found", printed);
            Game.BackMain();
        }
    }
}
