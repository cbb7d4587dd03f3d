using System.Collections.Generic;

namespace VELVADOR.Save_Data
{
    /// <summary>
    /// The in-memory save files by name. Loads read from here; the database is written later.
    /// </summary>
    public class MutableSnapshot
    {
        private readonly Dictionary<string, SyncDataObject> _files = new Dictionary<string, SyncDataObject>();

        public IEnumerable<string> fileNames => _files.Keys;

        /// <summary>
        /// A file that was never written reads as an empty one.
        /// </summary>
        public SyncDataObject GetFile(string filename)
        {
            return _files.TryGetValue(filename, out SyncDataObject file) ? file : new SyncDataObject();
        }

        /// <summary>
        /// Applies every action of the payload: a save replaces the file, a clear empties it.
        /// False when an action has no defined type.
        /// </summary>
        public bool ConsumeAction(VGSyncAction action)
        {
            foreach (SyncAction syncAction in action.Payload)
            {
                if (syncAction.ServerActionType == SyncCommandType.Undefined)
                    return false;
                VGSyncAction.ApplyAction(syncAction.ServerActionType, syncAction.Patch, _files);
            }
            return true;
        }

        public bool IsEmpty()
        {
            return _files.Count == 0;
        }

        public void Clear()
        {
            _files.Clear();
        }
    }
}
