// Stand-in for UnityEngine.GameObject: components (a RectTransform always first), active state,
// GetComponent/AddComponent and SendMessage by name through reflection, as Unity does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        readonly RectTransform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        // A blank placeholder (prefab content that is not shipped): GetComponent adds what it lacks.
        internal bool m_Blank;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_InScene = inScene;
            m_Transform = (RectTransform)Attach(typeof(RectTransform));
            if (inScene)
                PlayerLoop.AddRoot(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy =>
            m_ActiveSelf && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        internal override bool IsDestroyed => m_Destroyed;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            if (value)
                PlayerLoop.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException("AddComponent: " + componentType + " is not a component class");
            if (typeof(Transform).IsAssignableFrom(componentType))
                return m_Transform;
            Component c = Attach(componentType);
            if (m_InScene && c is MonoBehaviour mb)
                PlayerLoop.Added(mb);
            return c;
        }

        // Makes and attaches a component; no messages.
        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public T GetComponent<T>() => GetComponent(typeof(T)) is T found ? found : default;

        /// <summary>The components of type T that the object has (never adds a blank one).</summary>
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    return c;
            if (m_Blank && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        /// <summary>Calls the method of that name (public or private) on every MonoBehaviour of this
        /// object, if it is active: with the value if it takes one parameter, without it if none.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.IsDestroyed) continue;
                    MethodInfo m = FindReceiver(mb.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    Invoke(mb, m, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static MethodInfo FindReceiver(Type type, string name, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null, one = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) none = m;
                    else if (n == 1 && (one == null || Fits(value, m.GetParameters()[0].ParameterType))) one = m;
                }
                if (one != null && (none == null || Fits(value, one.GetParameters()[0].ParameterType))) return one;
                if (none != null) return none;
            }
            return null;
        }

        static bool IsNumber(Type t) => !t.IsEnum && Type.GetTypeCode(t) >= TypeCode.SByte && Type.GetTypeCode(t) <= TypeCode.Decimal;

        static bool Fits(object value, Type p) =>
            value == null || p.IsInstanceOfType(value) || (IsNumber(p) && IsNumber(value.GetType()));

        static void Invoke(MonoBehaviour target, MethodInfo m, object value)
        {
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                if (!Fits(value, p))
                {
                    Debug.LogError("SendMessage " + m.Name + ": cannot pass a " + value.GetType().Name + " to "
                        + m.DeclaringType.Name + "." + m.Name + "(" + p.Name + ")");
                    return;
                }
                args = new[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, CultureInfo.InvariantCulture) };
            }
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
