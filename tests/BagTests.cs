/*
 * Drive the bag window and the objects that take bag items, through booting the game and starting
 * levels, then asserting on the windows' fields. Items fill slots, a deleted item's slot is hidden
 * and reused by the next item got, and tapping a selected item unselects it. Item targets act only
 * while their item is selected, and dragging acts only after a press. Pops stack over a level,
 * close from the top and are destroyed with the level. Target builds a level object that takes an
 * item, with every list empty, so each test sets only the fields it needs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs 7 (bag) and 8 (pops inside a level).
public class BagTests : GameTest
{
    /// <summary>
    /// Looked up through Window on every access rather than kept, so it always reads the bag window
    /// that exists at that moment.
    /// </summary>
    static Window_Bag Bag
    {
        get { return Window<Window_Bag>(WindowName.Window_Bag); }
    }

    /// <summary>
    /// Gives null when no busy slot holds that name, which the tests use to assert that an item is
    /// gone.
    /// </summary>
    static BagItem Item(string name)
    {
        return Bag.m_BusyItems.FirstOrDefault(item => item.m_Info.m_ItemName == name);
    }

    static PointerEventData Pointer()
    {
        return new PointerEventData(EventSystem.current);
    }

    /// <summary>A scene object of the level that takes an item, as the level's scene would hold.</summary>
    static OperationGetSet Target(string selectItemName, string operationName)
    {
        GameObject go = new GameObject("Target");
        // Parented under the running level, so the target sits with that level's objects.
        go.transform.SetParent(Game.m_LevelNow.transform, false);
        go.AddComponent<Image>();
        OperationGetSet target = go.AddComponent<OperationGetSet>();
        target.m_SelectItemName = selectItemName;
        target.m_OperationName = operationName;
        // The chained assignments share one empty array among several fields; tests replace a
        // field with a new array rather than filling the shared one, so the others stay empty.
        target.m_GetItemNames = target.m_DeleteItemNames = new string[0];
        target.m_InVisiable = target.m_Visiable = target.m_Raycast = target.m_InRaycast = new MaskableGraphic[0];
        target.m_Active = target.m_InActive = new GameObject[0];
        return target;
    }

    [Fact]
    public void GotItemsFillSlotsAndADeletedSlotIsReusedWithItsIcon()
    {
        Save(AppConst.KeyLevelNow, 5);
        Boot();
        StartLevel(5);
        // Level 5 starts with L5Coin already in the bag, with no GetItem call.
        BagItem coin = Item("L5Coin");
        Assert.True(coin.m_Icon.enabled);
        Assert.Equal("L5Coin", coin.m_Icon.sprite.name);

        // Deleting empties m_BusyItems but only deactivates the slot, and the next GetItem at 330
        // takes that same slot and swaps its sprite.
        Bag.DeleteItem("L5Coin");
        Assert.Empty(Bag.m_BusyItems);
        Assert.False(coin.gameObject.activeSelf);

        Bag.GetItem("L5Converter");
        Assert.Same(coin, Item("L5Converter"));
        Assert.True(coin.m_Icon.enabled);
        Assert.Equal("L5Converter", coin.m_Icon.sprite.name);

        // Going back and starting level 0 leaves the bag empty, so items do not carry from one
        // level to the next.
        Game.BackMain();
        StartLevel(0);
        Assert.Empty(Bag.m_BusyItems);
    }

    [Fact]
    public void AnItemTargetActsOnlyWhileItsItemIsSelected()
    {
        Boot();
        StartLevel(0);
        Bag.GetItem("L5Coin");
        OperationGetSet target = Target("L5Coin", "CloseTV");
        target.m_GetItemNames = new string[] { "L10Helmet" };
        target.m_DeleteItemNames = new string[] { "L5Coin" };
        target.m_SetpNow = 0;
        target.m_Active = new GameObject[] { new GameObject("Shown") };
        // Starts inactive so that the check at 365 proves the click switched it on.
        target.m_Active[0].SetActive(false);

        // Clicked while L5Coin is only in the bag, not selected: nothing is got, deleted or saved.
        target.OnPointerClick(Pointer());
        Assert.NotNull(Item("L5Coin"));
        Assert.Null(Item("L10Helmet"));
        Assert.Null(Saved("L0H0"));

        Bag.SelectItem(Item("L5Coin"));
        Assert.True(Bag.IsSelect("L5Coin"));
        // Output so far is read and dropped, so the check at 367 sees only what the click printed.
        Printed();
        target.OnPointerClick(Pointer());
        Assert.Null(Item("L5Coin"));
        Assert.NotNull(Item("L10Helmet"));
        Assert.Null(Bag.m_SelectedItem);
        Assert.True(target.m_Active[0].activeSelf);
        Assert.Equal("True", Saved("L0H0"));
        Assert.Contains(".Shake()", Printed());
        // The result window is asserted only once 2.1 seconds have passed after the click.
        Wait(2.1f);
        Assert.True(IsOpen(WindowName.Window_Result));
    }

    [Fact]
    public void TappingASelectedItemUnselectsItAndABagPopOpensItsPop()
    {
        Save(AppConst.KeyLevelNow, 17);
        Boot();
        StartLevel(17);
        Bag.GetItem("L5Coin");
        Bag.SelectItem(Item("L5Coin"));
        // Selecting the same item a second time clears m_SelectedItem and leaves its icon at scale
        // one.
        Bag.SelectItem(Item("L5Coin"));
        Assert.Null(Bag.m_SelectedItem);
        Assert.Equal(Vector3.one, Item("L5Coin").m_Icon.rectTransform.localScale);

        // Got with the second argument true; selecting it then shows the pop of the same name.
        Bag.GetItem("L17TVRemote", true);
        Bag.SelectItem(Item("L17TVRemote"));
        PopBase pop = Game.GetPop<PopBase>("L17TVRemote");
        Assert.True(pop.gameObject.activeInHierarchy);

        // The level's OpenTV operation both hides that pop and clears the selection.
        Game.m_LevelNow.Operation("OpenTV");
        Assert.False(pop.gameObject.activeInHierarchy);
        Assert.Null(Bag.m_SelectedItem);
    }

    [Fact]
    public void ACupIsDraggedOntoItsTargetAndDroppedOnRelease()
    {
        Save(AppConst.KeyLevelNow, 3);
        Boot();
        StartLevel(3);
        Bag.GetItem("L3CupTea");
        Bag.GetItem("L5Coin");
        OperationGetSet target = Target("L3CupTea", "SetL3CupTea");
        target.m_DeleteItemNames = new string[] { "L3CupTea" };

        // Dragging L5Coin starts no drag while dragging L3CupTea does; in this test the cup
        // differs only by name and by having a target made for it.
        Item("L5Coin").OnDrag(Pointer());
        Assert.False(Bag.m_IsDraged);

        Item("L3CupTea").OnDrag(Pointer());
        Assert.True(Bag.m_IsDragItemNow);
        // The drag icon follows the mouse on the next frame: a mouse at (100, 200) gives an
        // anchoredPosition of (100, 200).
        Input.mousePosition = new Vector3(100, 200, 0);
        PlayerLoop.Frame();
        Assert.Equal(new Vector2(100, 200), Bag.m_DragIcon.rectTransform.anchoredPosition);
        // Leaving the target with no press keeps the cup; after PlayerLoop.Press the same exit
        // uses it up, and the next frame ends the drag and hides the icon.
        target.OnPointerExit(Pointer());
        Assert.NotNull(Item("L3CupTea"));

        PlayerLoop.Press();
        target.OnPointerExit(Pointer());
        Assert.Null(Item("L3CupTea"));
        PlayerLoop.Frame();
        Assert.False(Bag.m_IsDraged);
        Assert.False(Bag.m_DragIcon.enabled);
    }

    [Fact]
    public void PopsOpenReopenOnTopCloseFromTheTopAndGoWithTheLevel()
    {
        Boot();
        // With no pop open the close trigger stays disabled; opening one enables it.
        Assert.False(Game.m_PopCloseTrigger.enabled);
        LevelBase level = StartLevel(0);
        level.Btn_OpenPop("L17TVRemote");
        PopBase pop = Game.GetPop<PopBase>("L17TVRemote");
        Assert.True(pop.gameObject.activeInHierarchy);
        Assert.True(Game.m_PopCloseTrigger.enabled);

        // Opening a pop that is already open keeps the same instance.
        pop.Btn_Open();
        Assert.Same(pop, Game.GetPop<PopBase>("L17TVRemote"));
        Game.Btn_ClosePop();
        Assert.False(pop.gameObject.activeInHierarchy);
        Assert.False(Game.m_PopCloseTrigger.enabled);

        level.Btn_OpenPop("L17TVRemote");
        // BackMain drops the pop from GetPop at once, but the object is only destroyed by the next
        // frame.
        Game.BackMain();
        Assert.Null(Game.GetPop<PopBase>("L17TVRemote"));
        PlayerLoop.Frame();
        // Uses == rather than Assert.Null because a destroyed Object is still a live C# reference
        // that only compares equal to null through Object's operator.
        Assert.True(pop == null);
    }
}
