// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). The engine is not rebuilt: this keeps just the parts the project relies
// on (see DESIGN.md): Unity's null for destroyed objects, deferred Destroy, Awake/OnEnable/Start,
// messages found by name, the transform tree with world/local positions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        private string mName = string.Empty;

        public virtual string name { get { return mName; } set { mName = value; } }

        internal static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(b, null))
            {
                return a.mDestroyed;
            }
            if (ReferenceEquals(a, null))
            {
                return b.mDestroyed;
            }
            return false;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsDead(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && mDestroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// A resource GameObject is built again from its recipe; any other GameObject gives a blank
        /// copy with the same name and children.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (IsDead(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // A Component or any other non-GameObject comes back as the very same object here,
            // unlike Unity, which clones the owning GameObject and returns the matching component
            // on the clone.
            GameObject go = original as GameObject;
            if (go == null)
            {
                return original;
            }
            GameObject copy = null;
            EngineDriver.Loading(() => { copy = go.mRecipePath != null ? Resources.Build(go.mRecipePath) as GameObject : BlankCopy(go); });
            copy.name = go.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Copies only the name, layer, local transform and child objects, with no other components
        /// and no inactive state, unlike Unity, where a clone gets every component with its field
        /// values and keeps the original's active setting.
        /// </summary>
        private static GameObject BlankCopy(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.layer = original.layer;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform)
            {
                BlankCopy(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (!IsDead(obj))
            {
                EngineDriver.sPendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.mPersistent = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in EngineDriver.sObjects)
            {
                if (go.mDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                }
                foreach (Component c in go.mComponents)
                {
                    if (type.IsInstanceOfType(c) && !c.mDestroyed)
                    {
                        result.Add(c);
                    }
                }
            }
            return result.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mLive;
        internal bool mPersistent;
        internal string mRecipePath;
        private Transform mTransform;

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            mLive = EngineDriver.sPrefabDepth == 0;
            if (mLive)
            {
                EngineDriver.sObjects.Add(this);
            }
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            EngineDriver.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c) && !c.mDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> result = new List<T>();
            foreach (Component c in mComponents)
            {
                if (c is T && !c.mDestroyed)
                {
                    result.Add(c as T);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result) where T : class
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform)
            {
                Collect(child.gameObject, includeInactive, result);
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            mActiveSelf = value;
            if (activeInHierarchy != wasActive)
            {
                EngineDriver.ActiveChanged(this, !wasActive);
            }
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in mComponents.ToArray())
            {
                if (!c.mDestroyed)
                {
                    EngineDriver.Call(c, methodName, value, true);
                }
            }
        }

        /// <summary>Finds an active live object by name.</summary>
        public static GameObject Find(string name)
        {
            // Compares the whole name only, unlike Unity, where a name containing '/' is followed
            // as a path down the hierarchy.
            foreach (GameObject go in EngineDriver.sObjects)
            {
                if (!go.mDestroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken;
        internal bool mStarted;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public Collider collider { get { return mGameObject.collider; } }
        public Animation animation { get { return mGameObject.animation; } }

        public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return mGameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                {
                    return;
                }
                mEnabled = value;
                if (mAwoken && gameObject.activeInHierarchy)
                {
                    EngineDriver.Call(this, value ? "OnEnable" : "OnDisable", null, false);
                }
            }
        }
    }

    public class Coroutine
    {
        internal bool mDone;
    }

    public class WaitForSeconds
    {
        internal float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineDriver.StartCoroutine(this, routine); }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                if (mParent != null)
                {
                    mParent.mChildren.Remove(this);
                }
                mParent = value;
                if (mParent != null)
                {
                    mParent.mChildren.Add(this);
                }
                position = pos;
                rotation = rot;
                Vector3 ps = mParent != null ? mParent.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        private static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        /// <summary>Turns about an axis given in local space (Unity's default Space.Self).</summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>Finds a direct child by name.</summary>
        public Transform FindChild(string name)
        {
            // Matches the name exactly against direct children, unlike Unity, where a name
            // containing '/' is walked as a path through nested children.
            foreach (Transform child in mChildren)
            {
                if (!child.mDestroyed && child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
    }
}
