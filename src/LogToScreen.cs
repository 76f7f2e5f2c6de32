/*
 * Mirrors Unity log messages into an on-screen GUI console window that covers the top quarter of
 * the screen. HandleLog is subscribed in Awake and removed in OnDestroy, and it appends every
 * message to a list. OnGUI draws that list with a toolbar for clearing, closing and collapsing. A
 * closed window reopens itself when an error or exception is logged.
 */
using UnityEngine;
using System.Collections.Generic;


public class LogToScreen : MonoBehaviour
{
    struct Log
    {
        public string message;
        public string stackTrace;
        public LogType type;
    }
    Dictionary<LogType, Color> logTypeColors = new Dictionary<LogType, Color>()
    {
		{ LogType.Assert, Color.white },
		{ LogType.Error, Color.red },
		{ LogType.Exception, Color.red },
		{ LogType.Log, Color.white },
		{ LogType.Warning, Color.yellow },
    };

    /// <summary>
    /// Awake sets this again from the current screen size, and GUILayout.Window writes the rect
    /// back after each draw.
    /// </summary>
    static Rect windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
    static readonly GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
    static readonly GUIContent collapseLabel = new GUIContent("Collapse", "Hide repeated messages.");
    static readonly GUIContent closeLabel = new GUIContent("Close", "Hide Consolo.");

    List<Log> logs = new List<Log>();
    Vector2 scrollPosition;
    bool collapse;
    public bool m_DrawWindow;

    public LogToScreen()
    {
        m_DrawWindow = true;
    }
    void Awake()
    {
        Application.logMessageReceived += HandleLog;
        windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void OnGUI()
    {
        // These lines change the shared GUI skin every frame, which also affects every other OnGUI
        // drawer in the scene.
        GUI.skin.label.fontSize = 30;
        GUI.skin.toggle.fontSize = GUI.skin.button.fontSize = 40;
        GUI.skin.horizontalScrollbar.fixedHeight = GUI.skin.verticalScrollbar.fixedWidth = 50;
        GUI.skin.horizontalScrollbarThumb.fixedHeight = GUI.skin.verticalScrollbarThumb.fixedWidth = 50;
        GUI.skin.toggle.fixedWidth = 200;


        if(m_DrawWindow)
            windowRect = GUILayout.Window(1, windowRect, DrawConsoleWindow, "Console");
    }

    void DrawConsoleWindow(int windowID)
    {
        DrawLogsList();
        DrawToolbar();
    }

    void DrawLogsList()
    {
        //开始滚动视图
        scrollPosition = GUILayout.BeginScrollView(scrollPosition);
        for (int i = 0; i < logs.Count; i++)
        {
            var log = logs[i];
            //判断是否开启了截取重复信息，判断前后两句信息是否一致，一致则不打印，直接continue
            if (collapse && i > 0)
            {
                var previous = logs[i - 1].message;
                if (log.message == previous)
                {
                    continue;
                }
            }
            //设置字体颜色
            GUI.skin.label.normal.textColor = logTypeColors[log.type];
            //如果打印的是报错信息，则除了信息外，再打印栈信息
            if (log.type == LogType.Error)
            {
                GUILayout.Label(log.message + "\n" + log.stackTrace);
            }//打印信息
            else
            {
                GUILayout.Label(log.message);
            }
        }

        //滚动条滚动结束后，结束滚动视图 
        GUILayout.EndScrollView();
    }

    void DrawToolbar()
    {
        GUILayout.BeginHorizontal();
        //判断点击了清空按钮后，直接将接受的消息队列信息进行清空
        if (GUILayout.Button(clearLabel))
        {
            logs.Clear();
        }
        if (GUILayout.Button(closeLabel))
        {
            // Hides the window, but logs keep accumulating and HandleLog can show it again.
            m_DrawWindow = false;
        }

        //开启自动清除相同信息功能的复选框
        collapse = GUILayout.Toggle(collapse, collapseLabel, GUILayout.ExpandWidth(false));

        GUILayout.EndHorizontal();
    }

    void HandleLog(string message, string stackTrace, LogType type)
    {
        // Messages are still recorded while the window is closed; an error or exception reopens
        // it.
        if(!m_DrawWindow)
            m_DrawWindow = (type == LogType.Error || type == LogType.Exception);

        logs.Add(new Log()
        {
            message = message,
            stackTrace = stackTrace,
            type = type,
        });
    }
}
