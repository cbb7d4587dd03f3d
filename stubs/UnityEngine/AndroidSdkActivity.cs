// Stand-in for the game's Android activity with its ad, analytics and payment SDK, called over JNI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Rewarded video and interstitial are ready unless GAME_SDK_NO_VIDEO is set (as on a device
    /// without fill); a rewarded video sends
    /// onRewardVideoADCompleted to the listener object on the next frame; no payment is ever made.
    /// Every other call prints one "[sdk] method args" line.
    /// </summary>
    public class AndroidSdkActivity : AndroidJavaObject
    {
        public static readonly AndroidSdkActivity Instance = new AndroidSdkActivity();

        string listener;
        readonly List<string> pending = new List<string>();
        bool hooked;

        protected override object Invoke(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "isRewardVideo":
                case "isRewardInterstitial":
                    return Environment.GetEnvironmentVariable("GAME_SDK_NO_VIDEO") == null;
                case "getPayConfig":
                    return "{\"inAppProductInfo\":[]}";
            }
            Console.WriteLine("[sdk] " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
            if (methodName == "setListenerObject") listener = (string)args[0];
            if (methodName == "showRewardAd") Later("onRewardVideoADCompleted");
            return null;
        }

        /// <summary>Sends the callback to the listener object at the start of the next frame.</summary>
        void Later(string callback)
        {
            if (!hooked) { hooked = true; PlayerLoop.EarlyUpdate += Deliver; }
            pending.Add(callback);
        }

        void Deliver()
        {
            string[] callbacks = pending.ToArray();
            pending.Clear();
            if (callbacks.Length == 0 || listener == null) return;
            Component target = Array.Find(Object.FindObjectsOfType<Component>(), c => c.name == listener);
            foreach (string callback in callbacks)
                if (target != null) target.gameObject.SendMessage(callback);
        }
    }
}
