// Stand-in for the Unity engine: the base of every scene object, with Unity's null comparison.
namespace UnityEngine
{
    /// <summary>
    /// Base of GameObjects and components. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal Object CloneMembers()
        {
            return (Object)MemberwiseClone();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Clones the object with its children and components; the clone is named "name(Clone)".
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = Engine.Clone(original, parent);
            clone.name = original.name + "(Clone)";
            Engine.AwakeAll();
            return clone;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                Engine.DestroyObject(go);
            else if (obj is Component c && !c.destroyed)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Keeps the root GameObject of the target across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.Root.gameObject.kept = true;
        }

        /// <summary>
        /// The first component of type T on an active object, in creation order.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (T component in Engine.All<T>())
            {
                if (component.gameObject.activeInHierarchy)
                    return component;
            }
            return null;
        }
    }
}
