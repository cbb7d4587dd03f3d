using System.Collections.Generic;

namespace VELVADOR.Save_Data
{
    /// <summary>
    /// One change to the save files: the command it becomes and the files it writes, by name.
    /// </summary>
    public abstract class SyncAction
    {
        public abstract SyncCommandType ServerActionType { get; }
        public Dictionary<string, SyncDataObject> Patch { get; } = new Dictionary<string, SyncDataObject>();
    }

    public class SyncAction_ReplaceFile : SyncAction
    {
        public SyncAction_ReplaceFile(string file, SyncDataObject data)
        {
            Patch[file] = data;
        }

        public override SyncCommandType ServerActionType => SyncCommandType.save;
    }

    public class SyncAction_ClearFile : SyncAction
    {
        public SyncAction_ClearFile(string file)
        {
            Patch[file] = new SyncDataObject();
        }

        public override SyncCommandType ServerActionType => SyncCommandType.clear_file;
    }

    /// <summary>
    /// A batch of sync actions applied together, and how it reaches the database.
    /// </summary>
    public class VGSyncAction
    {
        public SyncType syncType;
        public List<SyncAction> Payload = new List<SyncAction>();

        public VGSyncAction(SyncType type)
        {
            syncType = type;
        }

        public VGSyncAction(SyncType type, SyncAction action) : this(type)
        {
            Add(action);
        }

        public void Add(SyncAction action)
        {
            Payload.Add(action);
        }

        /// <summary>
        /// Merges the files of src into dst; a file already in dst is replaced.
        /// </summary>
        public static void ApplyAction(SyncCommandType type, Dictionary<string, SyncDataObject> src, Dictionary<string, SyncDataObject> dst)
        {
            foreach (KeyValuePair<string, SyncDataObject> file in src)
            {
                dst[file.Key] = file.Value;
            }
        }
    }
}
