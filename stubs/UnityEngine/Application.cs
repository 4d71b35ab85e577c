// Stands in for Unity's Application (paths, frame rate, Quit), Screen (a fixed 1920x1080) and SystemInfo (a device id made from the machine's name).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityGame");

        // The save folder (the player stand-in's --data); created when read.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        // Raised by Quit, after OnApplicationQuit was sent: the player stand-in ends there.
        public static event Action quitting;

        public static void Quit()
        {
            foreach (GameObject go in EngineLoop.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) Messages.Call(mb, "OnApplicationQuit");
                }
            }
            quitting?.Invoke();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }
}

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
