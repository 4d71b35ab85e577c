// Stands in for Unity's player loop: the scene's objects, the component lifecycle (Awake, OnEnable, Start, updates, OnDisable, OnDestroy), the frame driver for the player stand-in and the tests.
// Order: messages run in the order the components were created. A scene load (SceneManager.LoadScene) and Destroy take effect at the end of the current frame
// (or of the next frame when called between frames).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
        private static double s_FixedAccumulator;
        internal static string s_PendingScene;

        // ---- frame driver ----

        // Destroys every object (DontDestroyOnLoad ones too), puts the scene back to "Boot", Time to 0 and clears Input, for a fresh run in the same process.
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) DestroyGameObject(root);
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_DestroyQueue.Clear();
            s_PendingScene = null;
            s_FixedAccumulator = 0;
            Scheduler.Reset();
            Physics.ResetState();
            Time.ResetState();
            Input.ResetState();
            SceneManager.ResetState();
            Resources.ResetState();
            PlayerPrefs.ResetState();
            Camera.s_Main = null;
        }

        // One frame: Start of new components; FixedUpdate + physics step (as many fixed steps as dt covers); Update; Invoke timers and coroutines;
        // LateUpdate; WaitForEndOfFrame coroutines; destroys; the scene load asked for.
        // `input` is the player's input of this frame, handled just before Update as Unity's EventSystem does.
        public static void Frame(float dt, Action input = null)
        {
            Time.BeginFrame(dt);
            s_FixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && s_FixedAccumulator >= Time.fixedDeltaTime - 1E-6)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.BeginFixedStep();
                RunStarts();
                CallAll("FixedUpdate");
                Physics.Step();
                Scheduler.Resume(Coroutine.Wait.Fixed);
                Time.EndFixedStep();
            }
            RunStarts();
            input?.Invoke();
            CallAll("Update");
            Scheduler.RunInvokes();
            Scheduler.Resume(Coroutine.Wait.Frame);
            RunStarts();
            CallAll("LateUpdate");
            Scheduler.Resume(Coroutine.Wait.EndOfFrame);
            ProcessDestroys();
            ProcessSceneLoad();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < frames; i++) Frame(step);
        }

        // Every live GameObject of the scene (roots and descendants, active or not), not prefabs.
        public static IEnumerable<GameObject> AllObjects
        {
            get
            {
                List<GameObject> list = new List<GameObject>();
                foreach (GameObject root in s_Roots) Collect(root.transform, list);
                return list;
            }
        }

        public static IEnumerable<GameObject> Roots { get { return s_Roots.ToArray(); } }

        private static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.m_Children) Collect(c, list);
        }

        // ---- lifecycle ----

        internal static void AddRoot(GameObject go)
        {
            s_Roots.Add(go);
            RefreshActive(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (type.IsInstanceOfType(go.transform)) return go.transform;
            Component c = NewComponent(go, type);
            if (c == null) return null;
            if (go.m_ActiveState) Activate(c);
            return c;
        }

        // A component on go, with no message sent yet.
        internal static Component NewComponent(GameObject go, Type type)
        {
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            return c;
        }

        // Awake (once), then OnEnable, for a component of an active object.
        private static void Activate(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour mb)
                {
                    s_PendingStart.Add(mb);
                    Messages.Call(mb, "Awake");
                }
            }
            if (c.m_Destroyed || !c.m_GameObject.m_ActiveState) return;
            if (c is Behaviour b && b.m_Enabled && !b.m_EnableState)
            {
                b.m_EnableState = true;
                if (b is MonoBehaviour m) Messages.Call(m, "OnEnable");
            }
        }

        private static void Deactivate(Component c, bool objectGoesInactive)
        {
            if (c is Behaviour b && b.m_EnableState)
            {
                b.m_EnableState = false;
                if (b is MonoBehaviour m) Messages.Call(m, "OnDisable");
            }
            if (objectGoesInactive && c is MonoBehaviour mb) Scheduler.StopAll(mb);
        }

        // Sends Awake/OnEnable or OnDisable where the object's active-in-hierarchy state changed, down its subtree.
        internal static void RefreshActive(GameObject go)
        {
            if (go.m_Destroyed) return;
            bool now = go.activeInHierarchy;
            if (now != go.m_ActiveState)
            {
                go.m_ActiveState = now;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed) continue;
                    if (now)
                    {
                        if (!go.m_ActiveState) break;
                        Activate(c);
                    }
                    else
                    {
                        Deactivate(c, true);
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) RefreshActive(child.gameObject);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (b.m_Destroyed || !b.m_Awoken || b.m_GameObject == null || !b.m_GameObject.m_ActiveState) return;
            if (b.m_Enabled) Activate(b);
            else Deactivate(b, false);
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_PendingStart.ToArray())
                {
                    if (mb.m_Destroyed || mb.m_Started)
                    {
                        s_PendingStart.RemoveRef(mb);
                        continue;
                    }
                    if (!mb.m_Enabled || !mb.m_GameObject.m_ActiveState) continue;
                    mb.m_Started = true;
                    s_PendingStart.RemoveRef(mb);
                    any = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_Enabled || !mb.m_GameObject.m_ActiveState) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 0);
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, t)));
        }

        private static void ProcessDestroys()
        {
            bool any = true;
            while (any)
            {
                any = false;
                List<KeyValuePair<Object, double>> due = s_DestroyQueue.FindAll(e => e.Value <= Time.s_Time + 1E-6);
                s_DestroyQueue.RemoveAll(e => e.Value <= Time.s_Time + 1E-6);
                foreach (KeyValuePair<Object, double> e in due)
                {
                    any = true;
                    DestroyNow(e.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                Deactivate(c, true);
                if (c.m_Awoken && c is MonoBehaviour mb) Messages.Call(mb, "OnDestroy");
                c.m_GameObject.m_Components.RemoveRef(c);
                c.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            DisableTree(go);
            DestroyTree(go);
            go.transform.Detach();
        }

        private static void DisableTree(GameObject go)
        {
            if (go.m_ActiveState)
            {
                go.m_ActiveState = false;
                foreach (Component c in go.m_Components.ToArray()) Deactivate(c, true);
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) DisableTree(child.gameObject);
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Awoken && !c.m_Destroyed && c is MonoBehaviour mb) Messages.Call(mb, "OnDestroy");
            }
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
        }

        // ---- scenes ----

        private static void ProcessSceneLoad()
        {
            while (s_PendingScene != null)
            {
                string sceneName = s_PendingScene;
                s_PendingScene = null;
                foreach (GameObject root in s_Roots.ToArray())
                {
                    if (!root.m_DontDestroyOnLoad) DestroyGameObject(root);
                }
                SceneManager.Activate(sceneName);
            }
        }
    }

    internal static class ListExtensions
    {
        // Removes by reference: destroyed objects compare equal to null (and to each other) with Unity's ==.
        internal static bool RemoveRef<T>(this List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i < 0) return false;
            list.RemoveAt(i);
            return true;
        }
    }

    // Instantiate of a GameObject: copies the hierarchy, the placeholder flag and each component (fields copied shallowly,
    // references to objects inside the copied hierarchy remapped), then lets the copy into the scene (Awake/OnEnable).
    internal static class GameObjectCloner
    {
        internal static GameObject Clone(GameObject source, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            GameObject clone = CopyTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.m_IsPlaceholder = source.IsPlaceholder;
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            Transform t = clone.transform;
            if (position.HasValue)
            {
                t.m_LocalPosition = position.Value;
                t.m_LocalRotation = rotation.Value;
            }
            else if (worldStays || parent == null)
            {
                // the original's world position and rotation
                t.m_LocalPosition = source.transform.position;
                t.m_LocalRotation = source.transform.rotation;
            }
            if (parent != null)
            {
                if (position.HasValue || worldStays)
                {
                    Vector3 wp = t.m_LocalPosition;
                    Quaternion wr = t.m_LocalRotation;
                    t.AttachTo(parent);
                    t.position = wp;
                    t.rotation = wr;
                }
                else
                {
                    t.AttachTo(parent);
                }
                EngineLoop.RefreshActive(clone);
            }
            else
            {
                clone.m_IsPrefab = false;
                EngineLoop.AddRoot(clone);
            }
            return clone;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, null, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.m_IsPlaceholder = source.m_IsPlaceholder;
            Transform st = source.transform, ct = copy.transform;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            CopyDeclaredFields(typeof(RectTransform), st, ct, map);
            map[source] = copy;
            map[st] = ct;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component cc = EngineLoop.NewComponent(copy, c.GetType());
                if (cc != null) map[c] = cc;
            }
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                copy.m_IsPrefab = false;
            }
            foreach (Transform child in st.m_Children) CopyTree(child.gameObject, ct, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                CopyDeclaredFields(t, from, to, map);
            }
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
        }

        private static void CopyDeclaredFields(Type t, object from, object to, Dictionary<Object, Object> map)
        {
            // Sets every instance field that is not readonly or const, private and unserialized
            // ones included; Unity's Instantiate copies only a script's serialized fields and
            // leaves the rest as the new instance's own initializers set them.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsLiteral) continue;
                // a fresh event keeps the new component's own (runtime listeners are not copied, as in Unity)
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            // Only arrays of reference types get a fresh copy; an array of numbers or structs
            // falls through and stays shared with the original, whereas Unity gives a clone its
            // own copy of each serialized array.
            if (value is Array array && !array.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is System.Collections.IDictionary && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // A new dictionary with the same entries, with Unity objects in it not remapped;
                // Unity does not serialize dictionaries, so its clones get theirs from the field
                // initializer instead.
                return Activator.CreateInstance(value.GetType(), value);
            }
            // Any other class instance is shared by reference with the original, where Unity's
            // Instantiate copies the fields of a serializable class into a new instance.
            return value;
        }
    }
}
