// Stand-in only (no such class in Unity): the scene and the player loop. The host and the tests run
// frames of a fixed 1/60 s of game time, so runs repeat exactly. Messages (Awake, Start, Update,
// OnGUI, OnApplicationPause, OnDestroy) are found by name, public or private, and called as Unity
// calls them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;

        // Set by the DOTween stand-in: update all tweens (scaled, unscaled delta) and kill all tweens.
        internal static Action<float, float> TweenUpdate;
        internal static Action TweenReset;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();   // in the order they came into the scene
        static readonly List<Object> s_Destroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static bool s_InFrame;

        /// <summary>The scene's root objects.</summary>
        public static IReadOnlyList<GameObject> RootObjects => s_Roots.ToArray();

        /// <summary>One frame: time, Start, Update, the tweens, OnGUI, the destroys queued, then input.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            MonoBehaviour[] list = s_Behaviours.ToArray();
            s_InFrame = true;
            try
            {
                foreach (MonoBehaviour b in list)
                    if (Runs(b) && !b.m_Started)
                    {
                        b.m_Started = true;
                        Send(b, "Start");
                    }
                foreach (MonoBehaviour b in list)
                    if (Runs(b) && b.m_Started)
                        Send(b, "Update");
                try { TweenUpdate?.Invoke(Time.deltaTime, Time.unscaledDeltaTime); }
                catch (Exception e) { Debug.LogException(e); }
                GUI.NewPass();
                foreach (MonoBehaviour b in list)
                    if (Runs(b) && b.m_Started)
                        Send(b, "OnGUI");
            }
            finally
            {
                s_InFrame = false;
            }
            while (s_Destroys.Count > 0)
            {
                Object[] queued = s_Destroys.ToArray();
                s_Destroys.Clear();
                foreach (Object o in queued)
                    DestroyNow(o);
            }
            s_Behaviours.RemoveAll(b => b.IsDestroyed);
            Input.NextFrame();
        }

        /// <summary>Runs (int)Math.Round(seconds / FrameTime) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>One frame with the pointer button going down at Input.mousePosition; the touch
        /// then reads Ended until the end of the next frame.</summary>
        public static void Press()
        {
            Input.PressDown();
            Frame();
        }

        /// <summary>OnApplicationPause(paused) to every MonoBehaviour on an active object in the scene.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (!b.IsDestroyed && b.m_Awoken && b.gameObject.activeInHierarchy)
                    Send(b, "OnApplicationPause", paused);
        }

        /// <summary>A new empty scene: every scene object destroyed, time, input, Random, the event
        /// system and the tweens reset.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray())
                DestroyNow(root);
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_Destroys.Clear();
            s_InFrame = false;
            Time.Reset();
            Input.Reset();
            Random.Reseed();
            EventSystems.EventSystem.ResetCurrent();
            TweenReset?.Invoke();
        }

        static bool Runs(MonoBehaviour b) => !b.IsDestroyed && b.m_Awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void AddRoot(GameObject go)
        {
            if (go.m_InScene && !go.m_Destroyed) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) => s_Roots.Remove(go);

        // A script added to a scene object: it joins the loop, and wakes if its object is active.
        internal static void Added(MonoBehaviour b)
        {
            s_Behaviours.Add(b);
            if (b.gameObject.activeInHierarchy)
                Wake(b);
        }

        // A copied tree came into the scene: its scripts join the loop, then the active ones wake.
        internal static void AddToScene(GameObject root)
        {
            Register(root);
            AwakeTree(root);
        }

        static void Register(GameObject go)
        {
            foreach (Component c in go.m_Components)
                if (c is MonoBehaviour b) s_Behaviours.Add(b);
            foreach (Transform child in go.transform.m_Children)
                Register(child.gameObject);
        }

        /// <summary>Awake for every script not yet awake on the objects of this tree that are active.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (!go.m_InScene || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour b && !b.m_Awoken && !b.IsDestroyed)
                    Wake(b);
            foreach (Transform child in go.transform.m_Children.ToArray())
                AwakeTree(child.gameObject);
        }

        static void Wake(MonoBehaviour b)
        {
            b.m_Awoken = true;
            Send(b, "Awake");
        }

        internal static void Destroy(Object obj)
        {
            if (!s_InFrame) DestroyNow(obj);
            else if (!s_Destroys.Contains(obj)) s_Destroys.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (t.m_Parent is null) s_Roots.Remove(go);
                else t.m_Parent.m_Children.Remove(t);
                MarkDestroyed(go);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else
            {
                if (obj is Component c) c.gameObject.m_Components.Remove(c);
                obj.m_Destroyed = true;
                if (obj is MonoBehaviour b && b.m_Awoken) Send(b, "OnDestroy");
            }
        }

        // Marks a destroyed tree; each awoken script gets OnDestroy.
        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour b && b.m_Awoken) Send(b, "OnDestroy");
            }
            foreach (Transform child in go.transform.m_Children)
                MarkDestroyed(child.gameObject);
        }

        // Calls a message if the script has it; what it throws is logged, as Unity does.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMessage(b.GetType(), message, args.Length == 1 ? typeof(bool) : null);
            if (m == null) return;
            try
            {
                m.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMessage(Type type, string name, Type parameter)
        {
            if (s_Messages.TryGetValue((type, name), out MethodInfo found)) return found;
            Type[] parameters = parameter == null ? Type.EmptyTypes : new[] { parameter };
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(name, flags, null, parameters, null);
            return s_Messages[(type, name)] = found;
        }
    }
}
