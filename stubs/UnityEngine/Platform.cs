// Stand-in for Unity's platform services: Application, RuntimePlatform, SystemInfo, Screen, Input, KeyCode,
// PlayerPrefs and AndroidJavaClass, for a desktop player on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        /// <summary>The folder named in PERSISTENT_DATA_PATH, else ./PersistentData; created when asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "./PersistentData" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(persistentDataPath, "Cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.example.citybuilder"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>No browser or store app here: the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            StandIn.Player.Quit();
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Desktop stand-in"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

        /// <summary>Made once and kept in persistentDataPath, so it stays the same from start to start.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }

    /// <summary>A portrait phone screen of 1080 x 1920 pixels at 320 dpi.</summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static float dpi { get { return 320f; } }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
    }

    /// <summary>
    /// Keys come from the stand-in player (the host's "key" command); there is no pointer, so it rests at the
    /// screen's origin and no button is ever released.
    /// </summary>
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return StandIn.Player.IsKeyDown(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    /// <summary>
    /// Integer preferences in PlayerPrefs.json in persistentDataPath (a JSON object of name to number),
    /// read on first use and written on every change, so a second start sees them.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(file)) ?? new Dictionary<string, int>()
                        : new Dictionary<string, int>();
                    loadedFrom = file;
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    /// <summary>Java classes exist only on Android; this player is not Android, so calls fail.</summary>
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("No Java runtime for " + className + "." + methodName);
        }

        public void Dispose() { }
    }
}
