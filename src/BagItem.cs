/*
 * A reusable bag slot that shows one item's icon and passes clicks and drags to its owning bag
 * window. Refresh fills the slot, shows it and adds it to the window's busy items. Clear empties
 * and hides it, then pushes it onto the window's free stack for reuse. Init must run first,
 * because every other method uses the window and the icon it caches.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BagItem : MonoBehaviour, IPointerClickHandler, IDragHandler
{
    public Image m_Icon { get; private set; }
    public ItemInfo m_Info { get; private set; }
    private RectTransform m_IconTrans;
    public Window_Bag m_WindowBag { get; private set; }

    public void Init(Window_Bag bag)
    {
        m_WindowBag = bag;
        // The icon is taken from the first child, so the slot object needs an Image on child 0.
        m_Icon = transform.GetChild(0).GetComponent<Image>();
        m_IconTrans = m_Icon.rectTransform;
    }

    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        m_Icon.sprite = info.m_Sprite;
        m_Icon.enabled = true;
        gameObject.SetActive(true);
        m_WindowBag.m_BusyItems.Add(this);
    }

    public void Clear()
    {
        m_Info = null;
        m_Icon.sprite = null;
        m_Icon.enabled = false;
        gameObject.SetActive(false);
        m_WindowBag.m_BusyItems.Remove(this);
        m_WindowBag.m_FreeItems.Push(this);
    }

    public void Select()
    {
        // Selection is shown only by scaling the icon to 1.75; UnSelect puts it back to 1.
        m_IconTrans.localScale = new Vector3(1.75f, 1.75f, 1.75f);
    }

    public void UnSelect()
    {
        m_IconTrans.localScale = Vector3.one;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        m_WindowBag.SelectItem(this);
        SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // This reads m_Info, so it relies on Refresh having run. Only cup items start a drag, and
        // m_IsDraged stops repeated drag events from starting a second drag.
        if (m_Info.m_ItemType == ItemType.cup)
        {
            if (!m_WindowBag.m_IsDraged)
            {
                SoundManager.Instance.PlayEffect(SoundName.effect_uiclick);
                m_WindowBag.DragStart(this);
            }
        }
    }
}
