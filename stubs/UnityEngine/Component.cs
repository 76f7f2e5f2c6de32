// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;

        /// <summary>The GameObject's name.</summary>
        public override string name
        {
            get => m_GameObject is null ? base.name : m_GameObject.name;
            set { if (m_GameObject is null) base.name = value; else m_GameObject.name = value; }
        }

        internal override bool IsDestroyed => m_Destroyed || (!(m_GameObject is null) && m_GameObject.m_Destroyed);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => m_GameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    /// <summary>A script. Its messages (Awake, Start, Update, OnGUI, OnApplicationPause) are found by
    /// name and called by the PlayerLoop.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public MonoBehaviour() { }
    }
}
