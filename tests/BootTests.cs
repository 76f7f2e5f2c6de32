/*
 * Check start-up and the managers that run for the whole game: which windows are open after Boot,
 * the level name in the chosen language, the language button's cycle and save, saved volumes,
 * delayed effects, vibration and sharing, and the debug overlays. Each test boots fresh and
 * asserts on window fields, saved values and printed output. Printed() is often called first only
 * to drop earlier output, so the next Printed() check sees just what followed.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 (start), 14 (language), 15 (sound), 17 (device), 18 (debug overlays).
public class BootTests : GameTest
{
    [Fact]
    public void BootOpensTheBrowserAndStartsTheManagers()
    {
        Boot();

        Assert.True(IsOpen(WindowName.Window_Game));
        // Boot shows the level browser with the first level's name but does not open a level
        // window.
        Assert.False(IsOpen(WindowName.Window_Level000));
        Assert.Equal("Level 1", Game.m_LevelNameText.text);
        string printed = Printed();
        Assert.Contains("[Sound] bgm_main (loop)", printed);
        Assert.Contains("[Store] initialized: 2 products", printed);
        Assert.Contains("[Ads] initialized", printed);
    }

    [Fact]
    public void SystemLanguagePicksTheColumnAndTheLanguageButtonCyclesAndIsSaved()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Boot();
        // A zh-CN system culture picks the Chinese level name when nothing is saved.
        Assert.Equal("第1关", Game.m_LevelNameText.text);

        Game.Btn_Setting();
        Window_Setting setting = Window<Window_Setting>(WindowName.Window_Setting);
        // One press from Chinese saves 2 and shows English, and Btn_Home then shows the level name
        // in English.
        setting.Btn_Language();
        Assert.Equal("2", Saved(AppConst.KeyLanguage));
        Assert.Equal("English", setting.m_LnaguageTexts[0].text);
        setting.Btn_Home();
        Assert.Equal("Level 1", Game.m_LevelNameText.text);

        // With a saved 7 reloaded through Init, the next press saves 1, so the cycle comes back to
        // Chinese rather than going on to 8.
        Save(AppConst.KeyLanguage, 7);
        LanguageManager.Instance.Init();
        setting.Btn_Language();
        Assert.Equal("1", Saved(AppConst.KeyLanguage));
        Assert.Equal("中文", setting.m_LnaguageTexts[0].text);
    }

    [Fact]
    public void ASavedLanguageWinsOverTheSystemOne()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Save(AppConst.KeyLanguage, 2);
        Boot();
        Assert.Equal("Level 1", Game.m_LevelNameText.text);
    }

    [Fact]
    public void SavedVolumesApplyAndEffectLoopsStopWithTheLevel()
    {
        Save(AppConst.KeySoundBGM, 0.5f);
        Boot();
        Assert.Equal(0.5f, SoundManager.Instance.m_ASBGM.volume);

        // The effect loop that level 0 starts stops with BackMain.
        StartLevel(0);
        Assert.True(SoundManager.Instance.m_ASEffectLoop.isPlaying);
        Game.BackMain();
        Assert.False(SoundManager.Instance.m_ASEffectLoop.isPlaying);

        // A zero effect volume is saved as "0" and then stops effects from printing at all.
        SoundManager.Instance.SetVolumeEffect(0);
        Assert.Equal("0", Saved(AppConst.KeySoundEffect));
        Printed();
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
        Assert.DoesNotContain("effect_uiclick", Printed());
    }

    [Fact]
    public void DelayedEffectPlaysAfterItsDelay()
    {
        Boot();
        SoundManager.Instance.PlayEffectDelay(SoundName.effect_get, 1);
        Printed();
        // The one-second delay is shown to end between 0.9 s and 1.1 s of waited time.
        Wait(0.9f);
        Assert.DoesNotContain("effect_get", Printed());
        Wait(0.2f);
        Assert.Contains("[Sound] effect_get", Printed());
    }

    [Fact]
    public void DeviceShakesOnlyWithVibrationOnAndSharesTheScreenshot()
    {
        Boot();
        Printed();
        MyUtility.Shake();
        Assert.Contains(".Shake()", Printed());
        // With KeyShake saved false, Shake prints nothing.
        Save(AppConst.KeyShake, false);
        MyUtility.Shake();
        Assert.DoesNotContain("Shake", Printed());

        MyUtility.Share();
        Assert.Contains(".Share(\"\", \"\", \"" + Application.persistentDataPath + "/ScreenShot.jpg\")", Printed());
    }

    [Fact]
    public void DebugOverlaysDrawTheFpsAndTheConsoleWhoseButtonsWork()
    {
        Boot();
        Debug.LogError("broken");
        Debug.LogError("broken");
        Wait(0.2f);
        // The fps label is drawn first, then the console window, then one label for each error
        // logged.
        Assert.Equal(new[] { "label 59", "window Console" }, GUI.Drawn.Take(2));
        Assert.StartsWith("label broken\n   at ", GUI.Drawn[2]);
        Assert.Equal(2, Broken());

        // Collapse merges the two identical errors into one line, and Clear removes them.
        GUI.Click("Collapse");
        Wait(0.1f);
        Assert.Equal(1, Broken());
        GUI.Click("Clear");
        Wait(0.1f);
        Assert.Equal(0, Broken());

        // After Close a plain Log does not bring the console back, but the next error does.
        GUI.Click("Close");
        Debug.Log("plain");
        Wait(0.1f);
        Assert.DoesNotContain("window Console", GUI.Drawn);
        Debug.LogError("again");
        Wait(0.1f);
        Assert.Contains("window Console", GUI.Drawn);
    }

    /// <summary>
    /// Counts the drawn labels for the logged error, one for each entry listed.
    /// </summary>
    static int Broken() => GUI.Drawn.Count(line => line.StartsWith("label broken"));
}
