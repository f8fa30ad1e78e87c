// Stand-in for UnityEngine.GameObject: components, tag, layer, active state (Awake/OnEnable/
// OnDisable as the hierarchy turns on and off), messages and the Find calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool keepOnLoad;
        internal bool activeFlag = true;
        string tagName = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            Attach(transform);
        }

        [field: NonSerialized] public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Setting a tag that is not defined is accepted in this stub, unlike Unity, which throws.
        /// </summary>
        public string tag
        {
            get => tagName;
            set => tagName = value;
        }

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy => !destroyed && activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// Unity 3's property: reads whether the object is active in the hierarchy, sets its own state.
        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            var before = Host.ActiveStates(this);
            SetFlag(value);
            Host.ActiveChanged(before);
        }

        void SetFlag(bool state)
        {
            if (activeFlag == state) return;
            activeFlag = state;
            if (!Host.loading) Trace.Write($"active {name} {(state ? "true" : "false")}");
        }

        /// Unity 3's call: sets this object and every child below it.
        public void SetActiveRecursively(bool state)
        {
            var before = Host.ActiveStates(this);
            SetFlagRecursively(this, state);
            Host.ActiveChanged(before);
        }

        static void SetFlagRecursively(GameObject go, bool state)
        {
            go.SetFlag(state);
            foreach (Transform child in go.transform.children) SetFlagRecursively(child.gameObject, state);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.needed) == null) AddComponent(need.needed);
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() => Host.Collect<T>(this, false, false);

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        public Component GetComponentInChildren(Type type)
        {
            if (activeInHierarchy)
            {
                Component own = GetComponent(type);
                if (own) return own;
            }
            foreach (Transform child in transform.children)
            {
                Component found = child.gameObject.GetComponentInChildren(type);
                if (found) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public Component[] GetComponentsInChildren(Type type) => Array.FindAll(Host.Collect<Component>(this, true, false), type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Host.Collect<T>(this, true, includeInactive);

        public void SendMessage(string methodName) => Host.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Host.Send(this, methodName, false, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Host.Send(this, methodName, true, value, options);

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= Host.Send(t.gameObject, methodName, true, value, SendMessageOptions.DontRequireReceiver);
            if (!received && options == SendMessageOptions.RequireReceiver) Host.NoReceiver(methodName);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] path = name.TrimStart('/').Split('/');
                foreach (GameObject root in Host.LiveObjects())
                {
                    if (root.transform.parent != null || root.name != path[0]) continue;
                    Transform found = root.transform.Find(string.Join("/", path, 1, path.Length - 1));
                    if (found && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Host.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.LiveObjects())
                if (go.tagName == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Host.LiveObjects())
                if (go.tagName == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }
}
