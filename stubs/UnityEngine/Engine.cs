// Stand-in for the Unity engine's static services: Time, Screen, Application, Resources, PlayerPrefs,
// Debug, Input, GUI. Plain: prefs are kept in memory, OpenURL is printed (no device here), Resources
// asks the project's resource table that the start hands over.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed values that nothing here changes; Unity takes them from the device.
        /// </summary>
        public static int width = 640;
        public static int height = 960;
        public static float dpi = 320;
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android
    }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android outside the editor, whatever machine runs this.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor = false;
        public static string loadedLevelName = string.Empty;

        public static void LoadLevel(string name) { EngineDriver.LoadLevel(name); }

        public static void OpenURL(string url) { Debug.Log("[device] open URL " + url); }
    }

    public static class Resources
    {
        /// <summary>The project's resource table (stand-in-only hook): path to a freshly built object, or null.</summary>
        public static Func<string, Object> Table;

        private static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        /// <summary>Loaded objects are prefabs: not live, not found by Find, no messages.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (!sLoaded.TryGetValue(path, out found) || Object.IsDead(found))
            {
                EngineDriver.sPrefabDepth++;
                try
                {
                    found = Build(path);
                }
                finally
                {
                    EngineDriver.sPrefabDepth--;
                }
                sLoaded[path] = found;
            }
            return found;
        }

        public static Object Load(string path, Type type)
        {
            Object found = Load(path);
            return type.IsInstanceOfType(found) ? found : null;
        }

        internal static Object Build(string path)
        {
            Object built = Table != null ? Table(path) : null;
            GameObject go = built as GameObject;
            if (go != null)
            {
                go.mRecipePath = path;
            }
            return built;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static void SetString(string key, string value) { sValues[key] = value; }
        public static void DeleteAll() { sValues.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineDriver.Output(Convert.ToString(message)); }
        public static void LogWarning(object message) { EngineDriver.Output("Warning: " + message); }
        public static void LogError(object message) { EngineDriver.Output("Error: " + message); }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return EngineDriver.sMousePosition; } }
        /// <summary>
        /// Only the left button (0) is fed; any other button always reads as up.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && EngineDriver.sMouseDown; }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; a button reports the click the start asked for by its text.</summary>
    public static class GUI
    {
        public static Color color = Color.white;

        public static bool Button(Rect position, string text)
        {
            if (EngineDriver.sGuiClick != null && EngineDriver.sGuiClick == text)
            {
                EngineDriver.sGuiClick = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives back the text passed in, as no typing reaches it.
        /// </summary>
        public static string TextField(Rect position, string text) { return text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent adds nothing alongside the component, unlike Unity,
        /// which adds the required one too.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
