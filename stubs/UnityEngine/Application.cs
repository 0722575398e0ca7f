// Stand-in for UnityEngine (Unity 2018): Application, Debug, Resources, Screen and the small enums beside them.
// Written from the project's callers and the shared contract; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }
    public enum SystemLanguage { English, French, German, Italian, Spanish, Unknown }

    public static class Application
    {
        /// <summary>GALMELIA_DATA_DIR, default ./save, as a full path.</summary>
        public static string persistentDataPath
        {
            get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GALMELIA_DATA_DIR") ?? "./save"); }
        }
        /// <summary>GALMELIA_PLATFORM (a RuntimePlatform name), default WindowsPlayer.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GALMELIA_PLATFORM"), out p) ? p : RuntimePlatform.WindowsPlayer;
            }
        }
        /// <summary>The language of the machine's user interface culture, as a phone's system language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "es": return SystemLanguage.Spanish;
                    case "en": case "iv": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) { Engine.Output.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Engine.Output.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Output.WriteLine("Error: " + Text(message)); }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }
    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();

        /// <summary>A GameObject prefab or a component of its root from &lt;ResourcesRoot&gt;/path.json; any other asset type
        /// (Texture, Material, Mesh...) is a blank placeholder named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return PrefabJson.Load(path) as T;
            if (typeof(Component).IsAssignableFrom(typeof(T)))
            {
                GameObject root = PrefabJson.Load(path);
                return root == null ? null : root.GetComponent<T>();
            }
            return (T)Placeholder(typeof(T), path);
        }
        /// <summary>Lets go of a loaded asset: a later Load of its path gives a fresh one.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<string, Object>>(_placeholders))
                if (ReferenceEquals(pair.Value, assetToUnload)) _placeholders.Remove(pair.Key);
        }

        /// <summary>The one blank asset of that type and name (created on first use).</summary>
        internal static Object Placeholder(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            Object asset;
            if (!_placeholders.TryGetValue(key, out asset) || !asset)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                _placeholders[key] = asset;
            }
            return asset;
        }
        internal static void ClearPlaceholders() { _placeholders.Clear(); }
    }
}
