// Stand-in for UnityEngine.EventSystems: the handler interfaces, event data reading the pointer,
// and an EventSystem that keeps the selected object. There is no renderer, so raycasts find nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Reads the pointer from Input.</summary>
    public class BaseInput
    {
        public virtual Vector2 mousePosition => Input.mousePosition;
    }

    public class BaseInputModule
    {
        public BaseInput input { get; } = new BaseInput();
    }

    public class BaseEventData
    {
        static readonly BaseInputModule s_Module = new BaseInputModule();
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

        public BaseInputModule currentInputModule => m_EventSystem != null ? m_EventSystem.currentInputModule : s_Module;
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>position is the pointer when the data is made.</summary>
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { position = Input.mousePosition; }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;
        GameObject m_Selected;

        /// <summary>Made on first use, as a GameObject "EventSystem" in the scene.</summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set => s_Current = value;
        }

        internal static void ResetCurrent() => s_Current = null;

        public BaseInputModule currentInputModule { get; } = new BaseInputModule();

        public GameObject currentSelectedGameObject => m_Selected;

        public void SetSelectedGameObject(GameObject selected) => m_Selected = selected;

        /// <summary>No renderer: finds nothing.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }
}
