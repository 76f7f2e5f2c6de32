using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延时调用: actions run after a frame, after scaled time, or after real time (still running while
/// Time.timeScale is 0).
/// </summary>
public class CoroutineManager : MonoBehaviour 
{
	class DelayInfo
	{
		public int m_Frame;
		public float m_Time;
		public bool m_RealTime;
		public Action m_Action;
	}

	static CoroutineManager m_Instance;
	List<DelayInfo> m_Delays = new List<DelayInfo>();

	public static CoroutineManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
			}
			return m_Instance;
		}
	}

	public void DelayFrame(Action action)
	{
		m_Delays.Add(new DelayInfo() { m_Frame = Time.frameCount + 1, m_Action = action });
	}

	public void DelayTime(float time, Action action)
	{
		m_Delays.Add(new DelayInfo() { m_Time = Time.time + time, m_Action = action });
	}

	public void DelayRealTime(float time, Action action)
	{
		m_Delays.Add(new DelayInfo() { m_Time = Time.realtimeSinceStartup + time, m_RealTime = true, m_Action = action });
	}

	public void RemoveAll()
	{
		m_Delays.Clear();
	}

	void Update()
	{
		// A copy, since an action may add delays or remove them all.
		foreach(DelayInfo info in m_Delays.ToArray())
		{
			if(!m_Delays.Contains(info)) continue;
			if(info.m_Frame > 0 ? Time.frameCount < info.m_Frame : (info.m_RealTime ? Time.realtimeSinceStartup : Time.time) < info.m_Time) continue;
			m_Delays.Remove(info);
			info.m_Action();
		}
	}
}
