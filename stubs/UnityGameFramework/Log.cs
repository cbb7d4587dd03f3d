// Stand-in for UnityGameFramework.Runtime.Log: prints through UnityEngine.Debug.
namespace UnityGameFramework.Runtime
{
    public static class Log
    {
        /// <summary>
        /// Always printed here; the framework compiles Log.Debug calls away unless one of its log
        /// symbols is defined.
        /// </summary>
        public static void Debug(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Info(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void Info(string format, params object[] args)
        {
            UnityEngine.Debug.Log(string.Format(format, args));
        }

        public static void Warning(string message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void Warning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(string.Format(format, args));
        }

        public static void Error(string message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public static void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(string.Format(format, args));
        }
    }
}
