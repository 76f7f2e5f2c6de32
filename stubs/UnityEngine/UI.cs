// Stand-in for UnityEngine.UI: graphics with color, raycastTarget, sprite and text (preferred size
// from the text), Slider, and layout types (there is no layout engine).
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 30;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }

        /// <summary>Longest line's length * fontSize * 0.5 (no font here).</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in m_Text.Split('\n'))
                    longest = Mathf.Max(longest, line.Length);
                return longest * m_FontSize * 0.5f;
            }
        }

        /// <summary>Line count * fontSize * 1.2.</summary>
        public float preferredHeight => m_Text.Split('\n').Length * m_FontSize * 1.2f;
    }

    public class Selectable : Behaviour { }

    /// <summary>value is a plain float: the scene's range is unknown, so nothing clamps it.</summary>
    public class Slider : Selectable
    {
        [SerializeField] float m_Value;

        public float value { get => m_Value; set => m_Value = value; }
    }

    public class LayoutGroup : Behaviour { }

    public class HorizontalLayoutGroup : LayoutGroup { }

    public static class LayoutRebuilder
    {
        /// <summary>No layout engine: does nothing.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
