// Stands in for Unity's Resources: TextAssets read from the folder Resources.Root (trying .json, .txt, .bytes); a GameObject path gives a placeholder prefab
// named after the path's last part (outside the scene: it gets no messages until Instantiate copies it in); other asset types give blank objects named after the path.
// The non-generic Load(path) gives the TextAsset when a file exists, else the placeholder prefab.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = LastPart(path);
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
            {
                string file = TextFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = name };
                if (systemTypeInstance == typeof(TextAsset)) return null;
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = (GameObject)Cached(path, typeof(GameObject), () =>
                {
                    GameObject go = new GameObject(name, null, true);
                    go.m_IsPlaceholder = true;
                    // The game's model prefabs (under "Obj/") carry a collider standing on their pivot; the building frame
                    // the code puts them in does not, and its ground quad "BuildingSize" lies flat; the player's prefab holds its own.
                    if (path == "Obj/StaticObj/Architecture") go.transform.Find("BuildingSize").localRotation = Quaternion.Euler(90, 0, 0);
                    else if (path.StartsWith("Obj/") && !path.StartsWith("Obj/Player/")) go.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
                    return go;
                });
                return systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) ? prefab : prefab.GetComponent(systemTypeInstance);
            }
            if (systemTypeInstance.IsAbstract) return null;
            return Cached(path, systemTypeInstance, () =>
            {
                Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = name;
                return asset;
            });
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            T one = Load<T>(path);
            return one == null ? new T[0] : new T[] { one };
        }

        private static Object Cached(string path, Type type, Func<Object> make)
        {
            string key = type.FullName + ":" + path;
            if (!s_Cache.TryGetValue(key, out Object o) || o == null)
            {
                o = make();
                s_Cache[key] = o;
            }
            return o;
        }

        private static string TextFile(string path)
        {
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return file;
            }
            return null;
        }

        private static string LastPart(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        internal static void ResetState() { s_Cache.Clear(); }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text
        {
            get
            {
                // a UTF-8 byte order mark is not part of the text
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return text; }
    }
}
