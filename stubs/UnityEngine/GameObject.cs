// Stands in for Unity's GameObject: name, tag, layer, active state, components, Find (with the placeholder rule of DESIGN.md), SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_ActiveState;          // the active state last notified (Awake/OnEnable/OnDisable sent)
        internal bool m_IsPrefab;             // a root that is not in the scene (a loaded prefab, or a clone under construction)
        internal bool m_IsPlaceholder;        // stands in for unwritten prefab or scene content (DESIGN.md)
        internal bool m_DontDestroyOnLoad;
        private Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null, false) { }

        // parent != null: created straight under it; limbo: kept out of the scene until the caller lets it in.
        internal GameObject(string name, Transform parent, bool limbo)
        {
            this.name = name;
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (parent != null)
            {
                m_Transform.AttachTo(parent);
                EngineLoop.RefreshActive(this);
            }
            else if (limbo)
            {
                m_IsPrefab = true;
            }
            else
            {
                EngineLoop.AddRoot(this);
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                Transform t = m_Transform;
                while (true)
                {
                    if (!t.gameObject.m_ActiveSelf) return false;
                    if (t.parent == null) return !t.gameObject.m_IsPrefab;
                    t = t.parent;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineLoop.RefreshActive(this);
        }

        // Placeholder: this object or one of its parents stands in for unwritten content.
        internal bool IsPlaceholder
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.parent)
                {
                    if (t.gameObject.m_IsPlaceholder) return true;
                }
                return false;
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            return EngineLoop.AddComponent(this, componentType);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            // On a placeholder a missing concrete component stands in for what the unwritten prefab holds.
            if (IsPlaceholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
            {
                return AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(m_Transform, includeInactive, list);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.m_Components)
            {
                if (c is T tc) list.Add(tc);
            }
            for (int i = 0; i < t.childCount; i++) CollectInChildren(t.GetChild(i), includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c is T tc) return tc;
                }
            }
            return default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls methodName on every MonoBehaviour of this object (disabled ones too, as Unity does); with one argument when the method takes one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    received |= Messages.SendWithValue(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- find ----

        // An active object by name (or path "A/B"), as in Unity (an inactive one gives null). When the scene has no object of that name at all,
        // a placeholder root stands in for the unwritten scene object.
        public static GameObject Find(string name)
        {
            GameObject found = FindByPath(name, true);
            if (found != null || FindByPath(name, false) != null) return found;
            string[] parts = name.TrimStart('/').Split('/');
            GameObject root = new GameObject(parts[0]);
            root.m_IsPlaceholder = true;
            if (parts.Length == 1) return root;
            return root.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
        }

        private static GameObject FindByPath(string name, bool activeOnly)
        {
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineLoop.AllObjects)
            {
                if (go.name != parts[0] || (activeOnly && !go.activeInHierarchy)) continue;
                if (fromRoot && go.transform.parent != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.FindDirect(parts[i]);
                    if (t != null && activeOnly && !t.gameObject.activeInHierarchy) t = null;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
