// Stand-in for UnityGameFramework.Runtime's own event args (UI form open, data table, config and
// dictionary loading). Nothing loads dictionaries: their events exist for subscribers only.
using GameFramework.Event;

namespace UnityGameFramework.Runtime
{
    public sealed class OpenUIFormSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(OpenUIFormSuccessEventArgs).GetHashCode();

        internal OpenUIFormSuccessEventArgs(UIForm uiForm, object userData)
        {
            UIForm = uiForm;
            UserData = userData;
        }

        public override int Id
        {
            get { return EventId; }
        }

        public UIForm UIForm { get; private set; }

        public object UserData { get; private set; }

        /// <summary>
        /// Clear is empty in every args class in this file, so the properties keep their values
        /// after dispatch. The framework's versions reset them before the args go back to the
        /// reference pool.
        /// </summary>
        public override void Clear()
        {
        }
    }

    public sealed class OpenUIFormFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(OpenUIFormFailureEventArgs).GetHashCode();

        internal OpenUIFormFailureEventArgs(string uiFormAssetName, string errorMessage, object userData)
        {
            UIFormAssetName = uiFormAssetName;
            ErrorMessage = errorMessage;
            UserData = userData;
        }

        public override int Id
        {
            get { return EventId; }
        }

        public string UIFormAssetName { get; private set; }

        public string ErrorMessage { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }

    public sealed class LoadDataTableSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDataTableSuccessEventArgs).GetHashCode();

        internal LoadDataTableSuccessEventArgs(string dataTableName, object userData)
        {
            DataTableName = dataTableName;
            UserData = userData;
        }

        public override int Id
        {
            get { return EventId; }
        }

        public string DataTableName { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }

    public sealed class LoadDataTableFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDataTableFailureEventArgs).GetHashCode();

        internal LoadDataTableFailureEventArgs(string dataTableName, string dataTableAssetName, string errorMessage, object userData)
        {
            DataTableName = dataTableName;
            DataTableAssetName = dataTableAssetName;
            ErrorMessage = errorMessage;
            UserData = userData;
        }

        public override int Id
        {
            get { return EventId; }
        }

        public string DataTableName { get; private set; }

        public string DataTableAssetName { get; private set; }

        public string ErrorMessage { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }

    public sealed class LoadConfigSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(LoadConfigSuccessEventArgs).GetHashCode();

        internal LoadConfigSuccessEventArgs(string configName, object userData)
        {
            ConfigName = configName;
            UserData = userData;
        }

        public override int Id
        {
            get { return EventId; }
        }

        public string ConfigName { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }

    public sealed class LoadConfigFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(LoadConfigFailureEventArgs).GetHashCode();

        internal LoadConfigFailureEventArgs(string configName, string configAssetName, string errorMessage, object userData)
        {
            ConfigName = configName;
            ConfigAssetName = configAssetName;
            ErrorMessage = errorMessage;
            UserData = userData;
        }

        public override int Id
        {
            get { return EventId; }
        }

        public string ConfigName { get; private set; }

        public string ConfigAssetName { get; private set; }

        public string ErrorMessage { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }

    public sealed class LoadDictionarySuccessEventArgs : GameEventArgs
    {
        /// <summary>
        /// These args have no constructor, so DictionaryName and UserData are never set and stay
        /// null. The framework builds them through a static Create method.
        /// </summary>
        public static readonly int EventId = typeof(LoadDictionarySuccessEventArgs).GetHashCode();

        public override int Id
        {
            get { return EventId; }
        }

        public string DictionaryName { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }

    public sealed class LoadDictionaryFailureEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(LoadDictionaryFailureEventArgs).GetHashCode();

        public override int Id
        {
            get { return EventId; }
        }

        public string DictionaryName { get; private set; }

        public string DictionaryAssetName { get; private set; }

        public string ErrorMessage { get; private set; }

        public object UserData { get; private set; }

        public override void Clear()
        {
        }
    }
}
