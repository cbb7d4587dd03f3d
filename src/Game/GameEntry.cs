/*
 * Game entry MonoBehaviour that caches framework components in static members for global access
 * and reports errors through the SDK. On Start it first looks up every component from the
 * framework's own GameEntry. It then subscribes to Unity's log callback and the AppDomain
 * unhandled-exception event, and OnDestroy removes both subscriptions. Both handlers format a
 * three-line report of type, message and stack trace and pass it to Sdk.SendException, so they
 * depend on Sdk having been cached first.
 */
using System;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace Game
{
    /// <summary>
    /// 游戏入口。
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        /// <summary>
        /// Static properties with private setters; they stay null until InitBuiltinComponents runs
        /// in Start, so code that runs earlier sees null.
        /// </summary>
        public static BaseComponent Base { get; private set; }

        public static ConfigComponent Config { get; private set; }

        public static DataNodeComponent DataNode { get; private set; }

        public static DataTableComponent DataTable { get; private set; }

        public static DebuggerComponent Debugger { get; private set; }

        public static DownloadComponent Download { get; private set; }

        public static EntityComponent Entity { get; private set; }

        public static EventComponent Event { get; private set; }

        public static FsmComponent Fsm { get; private set; }

        public static LocalizationComponent Localization { get; private set; }

        public static NetworkComponent Network { get; private set; }

        public static ObjectPoolComponent ObjectPool { get; private set; }

        public static ProcedureComponent Procedure { get; private set; }

        public static ResourceComponent Resource { get; private set; }

        public static SceneComponent Scene { get; private set; }

        public static SettingComponent Setting { get; private set; }

        public static SoundComponent Sound { get; private set; }

        public static UIComponent UI { get; private set; }

        public static WebRequestComponent WebRequest { get; private set; }

        /// <summary>
        /// Public static fields rather than properties, so unlike the members above, any code can
        /// overwrite them.
        /// </summary>
        public static LocalizeCompExt LocalizeComponent;

        public static SdkComponent Sdk;

        /// <summary>
        /// Each lookup goes through UnityGameFramework.Runtime.GameEntry by its full name because
        /// this class is also called GameEntry. LocalizeCompExt and SdkComponent are this game's
        /// own components and are fetched the same way.
        /// </summary>
        private static void InitBuiltinComponents()
        {
            Base = UnityGameFramework.Runtime.GameEntry.GetComponent<BaseComponent>();
            Config = UnityGameFramework.Runtime.GameEntry.GetComponent<ConfigComponent>();
            DataNode = UnityGameFramework.Runtime.GameEntry.GetComponent<DataNodeComponent>();
            DataTable = UnityGameFramework.Runtime.GameEntry.GetComponent<DataTableComponent>();
            Debugger = UnityGameFramework.Runtime.GameEntry.GetComponent<DebuggerComponent>();
            Download = UnityGameFramework.Runtime.GameEntry.GetComponent<DownloadComponent>();
            Entity = UnityGameFramework.Runtime.GameEntry.GetComponent<EntityComponent>();
            Event = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            Fsm = UnityGameFramework.Runtime.GameEntry.GetComponent<FsmComponent>();
            Localization = UnityGameFramework.Runtime.GameEntry.GetComponent<LocalizationComponent>();
            Network = UnityGameFramework.Runtime.GameEntry.GetComponent<NetworkComponent>();
            ObjectPool = UnityGameFramework.Runtime.GameEntry.GetComponent<ObjectPoolComponent>();
            Procedure = UnityGameFramework.Runtime.GameEntry.GetComponent<ProcedureComponent>();
            Resource = UnityGameFramework.Runtime.GameEntry.GetComponent<ResourceComponent>();
            Scene = UnityGameFramework.Runtime.GameEntry.GetComponent<SceneComponent>();
            Setting = UnityGameFramework.Runtime.GameEntry.GetComponent<SettingComponent>();
            Sound = UnityGameFramework.Runtime.GameEntry.GetComponent<SoundComponent>();
            UI = UnityGameFramework.Runtime.GameEntry.GetComponent<UIComponent>();
            WebRequest = UnityGameFramework.Runtime.GameEntry.GetComponent<WebRequestComponent>();
            LocalizeComponent = UnityGameFramework.Runtime.GameEntry.GetComponent<LocalizeCompExt>();
            Sdk = UnityGameFramework.Runtime.GameEntry.GetComponent<SdkComponent>();
          
        }

        void Start()
        {
            // Must run before the subscriptions below, because both handlers call Sdk, which stays
            // null until this fills it.
            InitBuiltinComponents();
            // 注册 Debug.Log 输出的回调函数
            // 方法为 Handler(string condition,string stacktrace,LogType type);
            // condition:Debug.Log 输出的日志信息
            // stacktrace:堆栈信息
            // type:Debug.Log 输出的日志类型
            Application.logMessageReceived += Handler;
	        // Second reporting path, covering exceptions raised through the AppDomain
	        // unhandled-exception event.
	        AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        }

        /// <summary>
        /// Unsubscribes both handlers; the static events would otherwise keep a reference to this
        /// destroyed object and keep invoking it.
        /// </summary>
        private void OnDestroy()
        {
            Application.logMessageReceived -= Handler;
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
        }


        //debug.log执行后回调函数，报出的日志类型为Exception 或 Error时上报
        private void Handler(string condition, string stacktrace, LogType type)
        {
            //过滤 Warning 及 Log 日志
            if (type == LogType.Warning || type == LogType.Log)
            {
                return;
            }

            //拼接日志内容及堆栈
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            // Only Error, Assert and Exception entries get this far. For example, an Error with
            // condition "x" gives "[type]:Error ", then "[exception message]:x", then "[stack
            // trace]:" followed by the trace, each on its own line.
            stringBuilder.AppendLine(string.Format("[type]:{0} ", type.ToString()));
            stringBuilder.AppendLine(string.Format("[exception message]:{0}", condition));
            stringBuilder.AppendLine(string.Format("[stack trace]:{0}", stacktrace));

            //上报异常信息
            Sdk.SendException(stringBuilder.ToString());
        }
        /// <summary>
        /// Ignores null arguments and exception objects that are not System.Exception. Otherwise it
        /// builds the same three-line report as Handler, with the type fixed to "exception", and
        /// sends it through Sdk.
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (args != null && args.ExceptionObject != null)
            {
                try
                {
                    // The type test sits inside try, so a failure during it ends the handler with
                    // a log line in debug builds only.
                    if (!(args.ExceptionObject is Exception)) return;
                }
                catch
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("BuglyAgent: Failed to report uncaught exception");
                    }
                    return;
                }

                //转换类型
                Exception exception = (Exception)args.ExceptionObject;

                //拼接日志内容及堆栈
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                stringBuilder.AppendLine(string.Format("[type]:{0} ", "exception"));
                stringBuilder.AppendLine(string.Format("[exception message]:{0}", exception.Message));
                stringBuilder.AppendLine(string.Format("[stack trace]:{0}", exception.StackTrace));

                //上报异常信息
                Sdk.SendException(stringBuilder.ToString());
            }
        }
    }
}
