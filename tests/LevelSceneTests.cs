/*
 * Each test drives one level's scripted scene by calling its handlers directly and advancing
 * simulated time with Wait. It then checks object states or counts sound names found in the
 * printed output. Open stores the index as reached progress before Boot and then starts that
 * level. Count tallies how often a sound name occurs in the printed text.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Job 4 (a level): what a level's own scenes start, stop and show.
public class LevelSceneTests : GameTest
{
    /// <summary>
    /// Boots with progress already at index, so levels past 0 can be started the way the other
    /// level tests start them.
    /// </summary>
    LevelBase Open(int index)
    {
        Save(AppConst.KeyLevelNow, index);
        Boot();
        return StartLevel(index);
    }

    static int Count(string printed, string sound)
    {
        // The sound name is used as a regular-expression pattern, but the names passed here hold
        // only letters and underscores, so each match is a literal occurrence.
        return Regex.Matches(printed, sound).Count;
    }

    [Fact]
    public void TeaWinsLevelThreeAndTheSleepFailureNoLongerFires()
    {
        Level03 level = (Level03)Open(3);
        // Tea is given at 25 s and the check falls at 28.2 s, so the disabled sleep behaviour is
        // measured late in the level's timed span.
        Wait(25);
        level.SetL3CupTea();
        Wait(3.2f);
        Assert.False(level.m_RoleSleepOnDesk.enabled);
    }

    [Fact]
    public void TheRainOfLevelTenRunsOnceWhenTheCloudsMoveTogether()
    {
        Level010 level = (Level010)Open(10);
        level.OnClickCloud1();
        Wait(0.1f);
        level.OnClickCloud2();
        // This call discards the output of the clicks, so the count covers only the following
        // second, in which the two clicks 0.1 s apart must give exactly one rain sound.
        Printed();
        Wait(1);
        Assert.Equal(1, Count(Printed(), "effect_rain"));
    }

    [Fact]
    public void TheBoneSendsLevelElevensDogRunning()
    {
        Level011 level = (Level011)Open(11);
        level.SetL11Bone();
        // After 0.6 s the resting dog object is hidden and its running copy is shown.
        Wait(0.6f);
        Assert.False(level.m_goXiaotianquan.activeSelf);
        Assert.True(level.m_rtXiaotianquanRun.gameObject.activeSelf);
    }

    [Fact]
    public void ABubblePoppedWhileItGrowsInDoesNotFailLevelThirteen()
    {
        Level013 level = (Level013)Open(13);
        // The bubble is tapped at 2.1 s, while it is still growing in, and the next 2.5 s must
        // bring no failure sound.
        Wait(2.1f);
        level.OnClickBubbleTv0();
        Printed();
        Wait(2.5f);
        Assert.DoesNotContain("effect_shumabaobei", Printed());
    }

    [Fact]
    public void TheFrozenPeaSlowsLevelSixteensZombies()
    {
        Save(AppConst.KeyLevelNow, 16);
        Boot();
        Level016 prefab = LevelPrefab<Level016>(16);
        // The prefab is edited before StartLevel, so the level started next is built with these
        // positions: zombies at x = -800, the frozen pea at 250 and the ice shooter at 300.
        prefab.m_goShooterIce.GetComponent<RectTransform>().anchoredPosition = new Vector2(300, 0);
        prefab.m_rtZombiesRoot.anchoredPosition = new Vector2(-800, 0);
        prefab.m_rtPeaFrozen.anchoredPosition = new Vector2(250, 0);
        Level016 level = (Level016)StartLevel(16);
        level.SetL16PeaFrozen();
        level.SetL16Kettle();
        Wait(5);
        Assert.True(level.m_goFrozenZombie.activeSelf);
        // Starting at -800, the zombie row must still be left of x = 0 after 5 s, so the frozen
        // pea slowed it.
        Assert.True(level.m_rtZombiesRoot.anchoredPosition.x < 0);
    }

    [Fact]
    public void ThePlungerDuringTheSquashStopsLevelNineteensHole()
    {
        Level019 level = (Level019)Open(19);
        // Moves one room with +1 and waits 1.1 s for the room move to finish before the takeout is
        // used.
        Game.Btn_LevelNextPrev(1);
        Wait(1.1f);
        level.SetL19TakeoutToHole();
        Wait(0.5f);
        level.SetL19Plunger();
        // Rotation is read right after the plunger, and an equal value 2 s later means the hole
        // stopped turning.
        float turn = level.m_rtBlackHoleRotate.localEulerAngles.z;
        Wait(2);
        Assert.Equal(turn, level.m_rtBlackHoleRotate.localEulerAngles.z);
    }

    [Fact]
    public void LevelTwentysCueLoopsUntilTheOutdoorRoleIsTapped()
    {
        Level020 level = (Level020)Open(20);
        level.SetL20DogFood();
        level.SetL20Number3();
        Printed();
        Wait(8);
        // More than one cue sound in 8 s shows the cue repeating while the outdoor role stays
        // untapped.
        Assert.True(Count(Printed(), "effect_qm") > 1);
    }
}
