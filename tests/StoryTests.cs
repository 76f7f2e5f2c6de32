/*
 * Tests the first-run intro and the ending after the last level by driving their window handlers
 * and pointer input directly. Pointer positions go through Input.mousePosition, so the drag
 * handlers read the position from input, not from the event data. Wait advances simulated time so
 * the staged texts and animations can be checked between steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Jobs 2 (the intro on a first run) and 13 (the ending after the last level).
public class StoryTests : GameTest
{
    static Window_Level000 Intro
    {
        get { return Window<Window_Level000>(WindowName.Window_Level000); }
    }

    static void PointerAt(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
    }

    /// <summary>A drag on the intro's drag area from one point to the next.</summary>
    static void Drag(float fromX, float fromY, float toX, float toY)
    {
        // One event object serves all three calls; only the input position changes between them.
        BaseEventData data = new PointerEventData(EventSystem.current);
        PointerAt(fromX, fromY);
        Intro.DragStart(data);
        PointerAt(toX, toY);
        Intro.DragMove(data);
        Intro.DragEnd(data);
    }

    [Fact]
    public void TheIntroRunsFromTheSwipeToTheHomeworkAndIsNotShownAgain()
    {
        Boot(firstRun: true);
        Assert.True(IsOpen(WindowName.Window_Level000));
        // During the intro the game view sits 1624 units down, and it returns to 0 when the intro
        // ends.
        Assert.Equal(-1624, Game.GetComponent<RectTransform>().anchoredPosition.y);
        Wait(10);
        Assert.Equal("Swipe to start", Intro.m_txtStart[4].text);

        Drag(0, 0, 0, 20);
        Wait(2.5f);
        BaseEventData data = new PointerEventData(EventSystem.current);
        PointerAt(0, 0);
        Intro.DragStart(data);
        for (int i = 1; i <= 20; i++)
        {
            // The pointer alternates 20 and 0 on x over 20 moves (i = 1 gives 20, i = 2 gives 0),
            // filling the slider to 100.
            PointerAt(i % 2 * 20, 0);
            Intro.DragMove(data);
        }
        Assert.Equal(100, Intro.m_Slider.value);
        Intro.OnValueChanged();
        Assert.True(Intro.m_RoleIdea.enabled);

        Intro.GetIdea();
        Drag(0, 20, 0, 0);
        Wait(2);
        Assert.True(Intro.m_Slider.gameObject.activeSelf);
        // Twenty presses bring the slider to 0, and twenty more after OnValueChanged lead within 5
        // s to the leaving role.
        for (int i = 0; i < 20; i++) PlayerLoop.Press();
        Intro.OnValueChanged();
        Assert.Equal(0, Intro.m_Slider.value);
        for (int i = 0; i < 20; i++) PlayerLoop.Press();
        Intro.OnValueChanged();
        Wait(5);
        Assert.True(Intro.m_RoleGetOut.enabled);

        Drag(0, 0, 0, 20);
        Wait(1);
        Assert.False(Intro.gameObject.activeSelf);
        Assert.Equal(0, Game.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal("True", Saved("NotFirstRun"));

        PlayerLoop.Reset();
        // Reset keeps the saved "NotFirstRun" flag, so even a first-run boot shows no intro.
        Boot(firstRun: true);
        Assert.Null(Intro);
    }

    [Fact]
    public void TheLastLevelEndsInTheEndingWhoseTapFinishesTheGame()
    {
        Save(AppConst.KeyLevelNow, 25);
        Boot();
        Level025 level = (Level025)StartLevel(25);
        level.SetL25Address();
        Wait(13);
        Window_Ending ending = Window<Window_Ending>(WindowName.Window_Ending);
        Assert.True(IsOpen(WindowName.Window_Ending));

        Wait(1.5f);
        // The text is written out over time: 1.5 s in, the first line has started and the second
        // is still empty.
        Assert.NotEqual("", ending.m_txtEnd[0].text);
        Assert.Equal("", ending.m_txtEnd[1].text);
        Wait(7);
        Assert.Equal("The holiday is over.", ending.m_txtEnd[0].text);
        Assert.Equal("Thanks for playing!", ending.m_txtEnd[3].text);
        Assert.True(ending.m_goEnding.activeSelf);

        // Tapping with nothing selected leaves progress at 25. Only with m_goEnding selected does
        // the tap finish the game, close the ending and save 26.
        ending.OnClickEnding();
        Assert.Equal("25", Saved(AppConst.KeyLevelNow));
        EventSystem.current.SetSelectedGameObject(ending.m_goEnding);
        ending.OnClickEnding();
        Wait(0.1f);
        Assert.True(Window<Window_Result>(WindowName.Window_Result).m_FailSuccessGos[1].activeSelf);
        Assert.Null(Window<Window_Ending>(WindowName.Window_Ending));
        Assert.Equal("26", Saved(AppConst.KeyLevelNow));
    }

    [Fact]
    public void TheEndingSharesWithoutItsShareButton()
    {
        Save(AppConst.KeyLevelNow, 25);
        Boot();
        StartLevel(25);
        Window_Ending ending = WindowManager.Instance.OpenWindow<Window_Ending>(WindowName.Window_Ending);
        GameObject button = new GameObject("Share");
        // The selected object named "Share" is what OnClickShare hides before the screenshot.
        EventSystem.current.SetSelectedGameObject(button);
        Printed();
        ending.OnClickShare();
        Assert.False(button.activeSelf);
        Assert.Contains("[Device] screenshot", Printed());
        PlayerLoop.Frame();
        Assert.Contains(".Share(", Printed());
    }
}
