/*
 * Creates, caches and tracks UI windows by WindowName on the GameManager object. OpenWindow builds
 * a window from its prefab on first use and reuses it afterwards. CloseWindow hides or destroys a
 * window, and GetWindow only looks up an existing one.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour 
{
	static WindowManager m_Instance;
	Dictionary<WindowName, WindowBase> m_WindowDic = new Dictionary<WindowName, WindowBase>();

	public static WindowManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<WindowManager>();
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		
	}

	public T OpenWindow<T>(WindowName windowName) where T : WindowBase
	{
		WindowBase window = null;
		if(!m_WindowDic.TryGetValue(windowName, out window))
		{
			GameObject go = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, windowName.ToString());
			window = GameObject.Instantiate(go).GetComponent<WindowBase>();
			// Parents the window under the UIRoot panel chosen by its m_Depth. Init runs once,
			// after registration, while OnOpen runs on every open.
			window.transform.SetParent(UIRoot.Instance.m_WindowPanels[(int)window.m_Depth], false);
			m_WindowDic.Add(windowName, window);
			window.Init();
		}
		window.OnOpen();
		return (T)window;
	}
	
	public void CloseWindow(WindowName windowName, bool destroy = false)
	{
		WindowBase window = null;
		if(!m_WindowDic.TryGetValue(windowName, out window))
		{
			return;
		}
		window.OnClose();

		if(destroy)
		{
			// Removing the entry makes the next OpenWindow rebuild the window from the prefab.
			m_WindowDic.Remove(windowName);
			GameObject.Destroy(window.gameObject);
		}
	}

	public T GetWindow<T>(WindowName windowName) where T : WindowBase
	{
		WindowBase window = null;
		if(!m_WindowDic.TryGetValue(windowName, out window))
		{
			// Null means the window was never opened or was destroyed; a wrong T makes the cast
			// throw.
			return null;
		}
		return (T)window;
	}
}
