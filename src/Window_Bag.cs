using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包: the items got in the level now, a slot each. A tap selects or unselects an item, and cups
/// are dragged.
/// </summary>
public class Window_Bag : WindowBase
{
    // 关卡目标
    public Text m_BagText;
    // 物品格子的父节点
    public RectTransform m_ItemRoot;
    // 拖动中的图标
    public Image m_DragIcon;

    public List<BagItem> m_BusyItems = new List<BagItem>();
    public Stack<BagItem> m_FreeItems = new Stack<BagItem>();
    public BagItem m_SelectedItem { get; private set; }
    public bool m_IsDraged { get; private set; }
    public bool m_IsDragItemNow { get; private set; }

    // 物品表
    private Dictionary<string, ItemInfo> m_ItemInfos = new Dictionary<string, ItemInfo>();

    public override void Init()
    {
        base.Init();

        TextAsset text = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "GameData_" + DataFile.Items);
        GameDatas data = JsonUtility.FromJson<GameDatas>(text.text);
        for (int i = 0; i < data.Datas.Length; i++)
        {
            ItemInfo info = new ItemInfo(data.Datas[i].Data);
            m_ItemInfos.Add(info.m_ItemName, info);
        }
        m_DragIcon.enabled = false;
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Every level starts with an empty bag.
        EndDrag();
        for (int i = m_BusyItems.Count - 1; i >= 0; i--)
        {
            m_BusyItems[i].Clear();
        }
    }

    /// <summary>
    /// showEffect is for an item just got by the player, not one the level starts with.
    /// </summary>
    public void GetItem(string itemName, bool showEffect = false)
    {
        BagItem item = m_FreeItems.Count > 0 ? m_FreeItems.Pop() : NewItem();
        item.Refresh(m_ItemInfos[itemName]);

        if (showEffect)
        {
            SoundManager.Instance.PlayEffect(SoundName.effect_get);
            item.m_Icon.rectTransform.DOScale(Vector3.zero, 0.5f).From().SetEase(Ease.OutBack);
        }
    }

    public void DeleteItem(string itemName)
    {
        for (int i = 0; i < m_BusyItems.Count; i++)
        {
            if (m_BusyItems[i].m_Info.m_ItemName == itemName)
            {
                if (m_SelectedItem == m_BusyItems[i]) UnSelectItem();
                m_BusyItems[i].Clear();
                return;
            }
        }
    }

    public bool IsSelect(string itemName)
    {
        return m_SelectedItem != null && m_SelectedItem.m_Info.m_ItemName == itemName;
    }

    public void SelectItem(BagItem item)
    {
        BagItem lastItem = m_SelectedItem;
        UnSelectItem();
        if (lastItem == item) return;

        m_SelectedItem = item;
        item.Select();
        // 弹窗物品 opens the pop of its own name.
        if (item.m_Info.m_ItemType == ItemType.BagPop)
        {
            WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game).OpenPop<PopBase>(item.m_Info.m_ItemName);
        }
    }

    public void UnSelectItem()
    {
        if (m_SelectedItem == null) return;
        m_SelectedItem.UnSelect();
        m_SelectedItem = null;
    }

    /// <summary>
    /// The dragged cup stays selected and its icon follows the pointer until the touch ends.
    /// </summary>
    public void DragStart(BagItem item)
    {
        if (m_SelectedItem != item) SelectItem(item);
        m_IsDraged = m_IsDragItemNow = true;
        m_DragIcon.sprite = item.m_Info.m_Sprite;
        m_DragIcon.enabled = true;
    }

    private void Update()
    {
        if (!m_IsDraged) return;

        m_DragIcon.rectTransform.anchoredPosition = Input.mousePosition;
        // Ends after the release, which OperationGetSet.OnPointerExit handles with the drag still on.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            EndDrag();
            UnSelectItem();
        }
    }

    private void EndDrag()
    {
        m_IsDraged = m_IsDragItemNow = false;
        m_DragIcon.enabled = false;
    }

    // 新格子: the icon Image is the slot's first child, as BagItem.Init needs.
    private BagItem NewItem()
    {
        GameObject slot = new GameObject("BagItem");
        slot.transform.SetParent(m_ItemRoot, false);
        GameObject icon = new GameObject("Icon");
        icon.transform.SetParent(slot.transform, false);
        icon.AddComponent<Image>();

        BagItem item = slot.AddComponent<BagItem>();
        item.Init(this);
        return item;
    }
}
