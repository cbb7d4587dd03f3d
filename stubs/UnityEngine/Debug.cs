// Stand-in for Unity's Debug, Application, SystemInfo and Input (touches come from the player via Input.SetTouch).
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Fixed at false in this stub; Unity returns true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;

        public static void Log(object message) => Application.Write(LogType.Log, message?.ToString(), "");
        public static void LogWarning(object message) => Application.Write(LogType.Warning, message?.ToString(), "");
        public static void LogError(object message) => Application.Write(LogType.Error, message?.ToString(), "");
        public static void LogException(Exception e) =>
            Application.Write(LogType.Exception, e.GetType().FullName + ": " + e.Message, e.StackTrace ?? "");
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Fixed at false in this stub; Unity returns true while running inside the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>The project's Assets folder: $GAME_ASSETS_DIR, else the first Assets/ found going up.</summary>
        public static string dataPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
                if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
                return FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory)
                       ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
        }

        static string FindAssets(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return Path.Combine(d.FullName, "Assets");
            return null;
        }

        public static string persistentDataPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                // Unity gives a per-user folder chosen by platform; this stub uses GAME_DATA_DIR
                // or a save folder under the current directory, and creates it if missing.
                var path = Path.GetFullPath(string.IsNullOrEmpty(env) ? "save" : env);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static void Write(LogType type, string condition, string stackTrace)
        {
            string prefix = type == LogType.Log ? "" : type + ": ";
            string at = type == LogType.Exception ? " " + stackTrace.Split('\n')[0].Trim() : "";
            Console.WriteLine(prefix + (condition ?? "Null").Replace('\n', ' ').Replace("\r", "") + at);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed string in this stub; Unity returns an identifier that differs from device to
        /// device.
        /// </summary>
        public static string deviceUniqueIdentifier => "00000000-stand-in-device";
    }

    public enum TouchPhase { Began, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool wanted, pressPending, down;
        static Touch touch;

        public static int touchCount { get; private set; }
        public static Touch GetTouch(int index) => index < touchCount ? touch : throw new ArgumentException("Index out of bounds.");

        /// <summary>Stand-in only: press → Began on the next frame, then Stationary; release → Ended for one frame.</summary>
        public static void SetTouch(bool pressed)
        {
            wanted = pressed;
            if (pressed) pressPending = true;
        }

        internal static void NextFrame()
        {
            if ((wanted || pressPending) && !down)
            {
                down = true;
                touch.phase = TouchPhase.Began;
            }
            else if (wanted && down) touch.phase = TouchPhase.Stationary;
            else if (down)
            {
                down = false;
                touch.phase = TouchPhase.Ended;
            }
            else
            {
                touchCount = 0;
                return;
            }
            pressPending = false;
            touchCount = 1;
        }
    }
}
