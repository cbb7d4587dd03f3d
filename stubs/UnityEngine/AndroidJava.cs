// Stand-in for Unity's Android JNI bridge (AndroidJavaClass, AndroidJavaObject); the activity is AndroidSdkActivity.
namespace UnityEngine
{
    /// <summary>A Java object: its methods are called by name. Off device only the activity exists.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        protected virtual object Invoke(string methodName, object[] args)
        {
            throw new System.MissingMethodException(GetType().Name, methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)AndroidSdkActivity.Instance;
            return default(T);
        }
    }
}
