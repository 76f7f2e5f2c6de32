// Stand-in for UnityEngine.Object: a name, Unity's null (a destroyed object compares equal to null),
// Instantiate (a deep copy, see Instantiate.cs) and Destroy (see PlayerLoop.cs).
using System;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        internal virtual bool IsDestroyed => m_Destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>A copy of a GameObject tree (or of the tree of a component, returning the copy's
        /// matching component), in the scene, named original name + "(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return (T)(Object)Cloner.Clone(go, out _);
            if (original is Component c)
            {
                Cloner.Clone(c.gameObject, out var map);
                return (T)map[c];
            }
            var copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        /// <summary>Destroys at the end of the current frame, or at once outside a frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                PlayerLoop.Destroy(obj);
        }
    }

    /// <summary>Makes a private field serialized (copied by Instantiate).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Declares a component a script needs (recorded only; nothing is added).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
