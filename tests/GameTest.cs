using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the stand-in engine's reset with a fresh persistent folder, boots through
/// GameManager as the player does, and reads what the stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string m_Dir = Directory.CreateTempSubdirectory("game").FullName;
    readonly StringWriter m_Out = new StringWriter();
    readonly TextWriter m_Console = Console.Out;

    protected GameTest()
    {
        PlayerLoop.Reset();
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Application.persistentDataPath = m_Dir;
        Console.SetOut(m_Out);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        PlayerLoop.Reset();
        Directory.Delete(m_Dir, true);
    }

    protected void Boot(bool firstRun = false)
    {
        if (!firstRun) Save("NotFirstRun", true);
        new GameObject("GameManager").AddComponent<GameManager>();
        PlayerLoop.Frame();
    }

    /// <summary>What the stand-ins printed since the last call.</summary>
    protected string Printed()
    {
        string text = m_Out.ToString();
        m_Out.GetStringBuilder().Clear();
        return text;
    }

    protected static void Save(string key, object value)
    {
        GameDataManager.SetSerializeData(AppConst.GameGlobalFile, key, value.ToString());
    }

    protected static string Saved(string key)
    {
        return GameDataManager.GetSerializeData(AppConst.GameGlobalFile, key, null);
    }

    protected static void Wait(float seconds)
    {
        PlayerLoop.Run(seconds);
    }

    protected static T Window<T>(WindowName name) where T : WindowBase
    {
        return WindowManager.Instance.GetWindow<T>(name);
    }

    protected static bool IsOpen(WindowName name)
    {
        WindowBase window = Window<WindowBase>(name);
        return window != null && window.gameObject.activeInHierarchy;
    }

    protected static Window_Game Game
    {
        get { return Window<Window_Game>(WindowName.Window_Game); }
    }

    /// <summary>The blank prefab of a level, for a test to give it the scene data it needs.</summary>
    protected static T LevelPrefab<T>(int index) where T : LevelBase
    {
        return AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "L" + index).GetComponent<T>();
    }

    /// <summary>Pages the browser to a level and taps start, as the player does.</summary>
    protected static LevelBase StartLevel(int index)
    {
        Game.Btn_NextPrev(index - Game.m_LevelIndex);
        Game.Btn_Start();
        return Game.m_LevelNow;
    }
}
