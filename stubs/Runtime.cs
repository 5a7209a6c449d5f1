// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Debug,
// PlayerPrefs (kept in a file under persistentDataPath), QualitySettings, Shader and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// In this stub these are plain fields that keep whatever the host sets. In Unity, time and
        /// deltaTime are read-only and the engine advances them every frame.
        /// </summary>
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        Space,
        Delete,
        J,
        T,
        U,
        Mouse0
    }

    /// <summary>
    /// The host moves the pointer and holds keys; a key is "down" in the frame it was pressed.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && s_Held.Add(key))
                s_Down.Add(key);
            if (!held)
                s_Held.Remove(key);
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_Down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeLeft
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;

        /// <summary>
        /// This stub ignores the fullscreen argument and changes only width and height. Unity also
        /// switches fullscreen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        French,
        German,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Ukrainian
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum LogType
    {
        Error,
        Log,
        Exception
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = ".";
        public static string streamingAssetsPath = "StreamingAssets";

        public static event Action<string, string, LogType> logMessageReceived;

        public static RuntimePlatform platform
        {
            // This stub always reports LinuxPlayer. Unity reports the platform the player really
            // runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// As in the editor, quitting is ignored.
        /// </summary>
        public static void Quit()
        {
        }

        internal static void Log(string message, string stack, LogType type)
        {
            if (logMessageReceived != null)
                logMessageReceived(message, stack, type);
        }

        internal static void Reset()
        {
            targetFrameRate = -1;
            runInBackground = false;
            systemLanguage = SystemLanguage.English;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Screen.orientation = ScreenOrientation.Portrait;
            QualitySettings.vSyncCount = 1;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// In this stub a log only raises logMessageReceived and is written nowhere. Unity also
        /// writes it to the console or the player log.
        /// </summary>
        public static void Log(object message)
        {
            Application.Log(Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty, LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.Log(Convert.ToString(message, CultureInfo.InvariantCulture), string.Empty, LogType.Error);
        }

        public static void LogException(Exception e)
        {
            Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        /// <summary>
        /// This stub draws nothing. In Unity the line appears in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    /// <summary>
    /// Values live in Application.persistentDataPath/PlayerPrefs.txt, one "key\tint|float\tvalue" a
    /// line, written on every change so they survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_Path;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (s_Values == null || s_Path != path)
                {
                    s_Path = path;
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                                s_Values[parts[0] + "\t" + parts[1]] = parts[2];
                        }
                    }
                }
                return s_Values;
            }
        }

        internal static void Reload()
        {
            s_Values = null;
        }

        static string Get(string key, string type)
        {
            string value;
            return Values.TryGetValue(key + "\t" + type, out value) ? value : null;
        }

        static void Set(string key, string type, string value)
        {
            Values.Remove(key + "\t" + (type == "int" ? "float" : "int"));
            Values[key + "\t" + type] = value;
            // Unity keeps changes in memory and writes them at quit or on PlayerPrefs.Save, not on
            // every change as this stub does.
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (var pair in s_Values)
                lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(s_Path, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, "int");
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key, "float");
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public class Shader
    {
        /// <summary>
        /// This stub does nothing. Unity loads all shaders in advance.
        /// </summary>
        public static void WarmupAllShaders()
        {
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput,
        Hidden
    }

    public static class Handheld
    {
        /// <summary>
        /// There is no screen: the movie's name is printed.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            // This stub ignores bgColor and controlMode.
            Console.WriteLine("movie: " + path);
            return true;
        }
    }
}
