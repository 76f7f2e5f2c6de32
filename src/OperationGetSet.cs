/*
 * Makes a UI graphic an interactive spot in a level. A click, or releasing a dragged bag item over
 * it, runs Handle, which can require a selected bag item. Handle then toggles the visibility,
 * raycasting and activity of the configured objects, adds and removes bag items, and notifies the
 * current level. If this object refuses the event, PassEvent offers it to the other
 * OperationGetSet objects under the pointer.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UnityEngine.UI.MaskableGraphic))]
public class OperationGetSet : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerExitHandler
{
	public string m_OperationName;
	public string m_SelectItemName;
	public int m_SetpNow = -1;
	public string m_Parameters;

	public string[] m_GetItemNames;
	public string[] m_DeleteItemNames;
	public UnityEngine.UI.MaskableGraphic[] m_InVisiable;
	public UnityEngine.UI.MaskableGraphic[] m_Visiable;
	public UnityEngine.UI.MaskableGraphic[] m_Raycast;
	public UnityEngine.UI.MaskableGraphic[] m_InRaycast;
	public GameObject[] m_Active;
	public GameObject[] m_InActive;

	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if(!Handle(eventData, false))
            PassEvent(eventData, false);
	}

	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// This only matters while the bag reports an item being dragged; the pointer leaving while
		// the first touch ends is treated as dropping that item here.
		if(!WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag).m_IsDragItemNow)
            return;
        if(Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if(!Handle(eventData, true))
                    PassEvent(eventData, true);
            }
        }
		
	}

	public bool Handle(UnityEngine.EventSystems.PointerEventData eventData, bool isDrag)
	{
		Window_Bag wb = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
		Window_Game wg = WindowManager.Instance.GetWindow<Window_Game>(WindowName.Window_Game);
        
		// With no required item, a click succeeds but a drop is refused. With a required item, the
		// bag must report that item as selected.
		if(string.IsNullOrEmpty(m_SelectItemName))
		{
            if(isDrag)
                return false;
		}
		else if(!wb.IsSelect(m_SelectItemName))
		{
			
			return false;
		}

		for(int i = 0; i < m_InVisiable.Length; i ++)
			m_InVisiable[i].color = new Color(m_InVisiable[i].color.r, m_InVisiable[i].color.g, m_InVisiable[i].color.b, 0);

		for(int i = 0; i < m_Visiable.Length; i ++)
			m_Visiable[i].color = new Color(m_Visiable[i].color.r, m_Visiable[i].color.g, m_Visiable[i].color.b, 1);

		for(int i = 0; i < m_Raycast.Length; i ++)
			m_Raycast[i].raycastTarget = true;

		for(int i = 0; i < m_InRaycast.Length; i ++)
			m_InRaycast[i].raycastTarget = false;

		for(int i = 0; i < m_Active.Length; i ++)
			m_Active[i].SetActive(true);

		for(int i = 0; i < m_InActive.Length; i ++)
			m_InActive[i].SetActive(false);

		for(int i = 0; i < m_GetItemNames.Length; i ++)
		{
			wb.GetItem(m_GetItemNames[i], true);
		}

		for(int i = 0; i < m_DeleteItemNames.Length; i ++)
		{
			wb.DeleteItem(m_DeleteItemNames[i]);
		}

		// The level receives a string such as "Door_2" built from m_OperationName "Door" and
		// m_Parameters "2". DontRequireReceiver keeps a level without an Operation method from
		// logging an error.
		wg.m_LevelNow.SendMessage("Operation", m_OperationName + "_" + m_Parameters, SendMessageOptions.DontRequireReceiver);
		if(m_SetpNow != -1)
			wg.m_LevelNow.m_StepNow = m_SetpNow;
		
		
        MyUtility.Shake();
        SoundManager.Instance.PlayEffect(SoundName.effect_gameclick);
		return true;
	}

    void PassEvent(UnityEngine.EventSystems.PointerEventData eventData, bool isDrag)
    {
        List<UnityEngine.EventSystems.RaycastResult> raycastResults = new List<UnityEngine.EventSystems.RaycastResult>();
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, raycastResults);
        // RaycastAll returns hits sorted topmost first. Index 0 is skipped on the assumption that
        // the topmost hit is this object, and the first handler that accepts stops the search.
        for(int i = 1; i < raycastResults.Count; i++)
        {
            OperationGetSet ogs = raycastResults[i].gameObject.GetComponent<OperationGetSet>();
            if(ogs == null)
                continue;

            if(ogs.Handle(eventData, isDrag))
                break;
        }
    }
}
