/*
 * Declares the command kinds and sync modes for save changes, along with the command shapes that
 * carry them. Each command class reports a fixed ActionID, and a sequence nests other commands
 * under numbered keys.
 */
using System.Collections.Generic;

namespace VELVADOR.Save_Data
{
    public enum SyncCommandType
    {
        /// <summary>
        /// Undefined is the default value of the enum. MutableSnapshot.ConsumeAction stops and
        /// returns false when an action reports it.
        /// </summary>
        Undefined,
        save,
        patch,
        clear_file,
        sequence,
    }

    /// <summary>
    /// Offline changes stay in memory; the other two are queued for the database.
    /// </summary>
    public enum SyncType
    {
        Offline,
        Synchronous,
        Asynchronous,
    }

    /// <summary>
    /// The key and the value are both plain strings, and the struct is copied by value.
    /// </summary>
    public struct VGKeyValuePair
    {
        public string key;
        public string value;
    }

    public interface ISyncCommand
    {
        SyncCommandType ActionID { get; }
    }

    public class SaveServerAction : ISyncCommand
    {
        public VGKeyValuePair[] Data;
        public SyncCommandType ActionID => SyncCommandType.save;
    }

    public class PatchServerAction : ISyncCommand
    {
        public VGKeyValuePair[] Data;
        public SyncCommandType ActionID => SyncCommandType.patch;
    }

    public class ClearFileServerAction : ISyncCommand
    {
        public VGKeyValuePair[] Data;
        public SyncCommandType ActionID => SyncCommandType.clear_file;
    }

    /// <summary>
    /// Commands run in order; Items are keyed "0", "1", ...
    /// </summary>
    public class SequenceServerAction : ISyncCommand
    {
        /// <summary>
        /// The commands are held by string key, so the running order comes from the "0", "1", ...
        /// keys, not from the dictionary's own order.
        /// </summary>
        public Dictionary<string, ISyncCommand> Items;
        public SyncCommandType ActionID => SyncCommandType.sequence;
    }
}
