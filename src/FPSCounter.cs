/*
 * Shows a frames-per-second readout in green on screen. Update recounts the rate every tenth of a
 * second and OnGUI draws the last result.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
    float m_UpdateShowDeltaTime = 0.1f;
    float m_LastUpdateShowTime = 0f;
    int m_FrameUpdate = 0;
    int m_FPS = 0;

    void Update() {
        m_FrameUpdate++;
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime) {
            // Frames counted over elapsed real time; for example, 6 frames over 0.1 s gives 60,
            // and the cast truncates any fraction.
            m_FPS = (int)(m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime));
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
        }
    }

    void OnGUI() {
    
         GUILayout.BeginVertical ();
         GUIStyle gs=new GUIStyle();
         gs.fontSize=40;
         gs.normal.textColor=Color.green;
         GUILayout.Label(m_FPS.ToString(),gs);
         GUILayout.EndVertical ();
    
    }
}
