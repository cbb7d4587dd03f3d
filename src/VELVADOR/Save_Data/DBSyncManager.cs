/*
 * Keeps an in-memory set of named save files in step with one SQLite table whose rows pair a file
 * name with its JSON text. CreateInstance opens the database, starts a coroutine update loop on
 * the given MonoBehaviour, then loads all stored rows into the game state. ApplyActionToGameState
 * folds a change into that state and, unless it is Offline, queues it. The loop takes one queued
 * action per frame, packs its sync actions into commands and writes them through
 * ExecuteSyncCommand. A failure sets an error status that ends the loop and fires an error event
 * when a handler is attached; CreateInstance or Reconnect then restarts the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGameFramework.Runtime;
using VELVADOR.Save_Data.SQLite;

namespace VELVADOR.Save_Data
{
    public class DBSyncManager
    {
        /////////////////////////////
        public static bool IsEnabled   = true;

        /////////////////////////////
        // These are the database fields
        public const string DB_NAME         = "md_db";
        private const string DB_PRIMARY_KEY = "file";
        private const string DB_TABLE_NAME  = "storage";
        private const string DB_DATA_FIELD  = "data";
        
        /// <summary>
        /// Serves only as a template for the key column's name and type, which DoStart and
        /// DoActionSave read; its value stays null.
        /// </summary>
        private SQLite.SqliteField _primaryKey = new SQLite.SqliteField(DB_PRIMARY_KEY, SqliteFieldType.String, null);
        private SqliteDatabase _database;
        private SqliteSchema _schema;
        
        /////////////////////////////
        private static DBSyncManager _instance;
        
        public delegate void ConnectionErrorEvent(string reason);
        public delegate void ConnectionFailedEvent();
        public delegate void ConnectionWarningEvent(bool show);
        public delegate void ReconnectEvent();
        
        public delegate void SyncErrorEvent(string errorCode, string errorMessage);
        public ConnectionErrorEvent OnConnectionErrorEvent;
        public SyncErrorEvent OnSyncErrorEvent;
        
        private float _disconnectionTime = 0f;
        
        /////////////////////////////
        public static DBSyncManager CreateInstance(MonoBehaviour coroutineBehaviour)
        {
            // Only the first call creates the manager. Every later call reuses it but still reruns
            // Start and LoadGameState, so the database is reopened and all stored rows are loaded
            // again.
            if (_instance == null)
            {
                _instance = new DBSyncManager();
            }
            _instance.Start(coroutineBehaviour);
            _instance.LoadGameState();
            return _instance;
        }

        public void DoStart()
        {
            // Builds the schema in memory: table "storage" with the string key column "file" and
            // one string column "data" that holds each file's JSON.
            SQLite.SqliteTable table = new SQLite.SqliteTable(DB_TABLE_NAME, _primaryKey.name, _primaryKey.type);
            table.AddField(DB_DATA_FIELD, SqliteFieldType.String);
            
            _schema = new SQLite.SqliteSchema(DB_NAME);
            _schema.AddTable(table);
            
            // A repeat start closes the connection it replaces.
            _database?.CloseConnectionImmediately();
            _database = new SQLite.SqliteDatabase(_schema);
            // On failure the error status is set before Start launches the update loop, so that
            // loop ends at its first check and reports the stored error through HandleCloseAction.
            if (!_database.IsConnectionOpen())
            {
                Log.Error("Failed to open database!");
                ThrowInternalError("DB_OPEN_FAILED", "Failed to open the database");
                return;
            }
        }
        
        /// <summary>
        /// Does nothing when Start has never run, because the reconnect work needs a MonoBehaviour
        /// to host its coroutine.
        /// </summary>
        public void DoReconnect()
        {
            Log.Warning("[GGSyncManager] Reconnecting to database...");
            if (_coroutineBehaviour != null)
            {
                _coroutineBehaviour.StartCoroutine(ReconnectTask());
            }
        }

        IEnumerator ReconnectTask()
        {
            // Times the close attempts from here. TryCloseConnection is retried once a second, and
            // once more than ten seconds have passed the connection is closed by force, so the
            // wait stays bounded at a little over ten seconds.
            float disconnectTime = Time.time;
            Log.Warning("Closing database connection...");
            while (!_database.TryCloseConnection())
            {
                if (Time.time - disconnectTime > 10f)
                {
                    Log.Error("Timed out while closing database connection!");
                    _database.CloseConnectionImmediately();
                    break;
                }
				
                yield return new WaitForSeconds(1f);
            }
            
            Log.Warning("Database connection closed. Reconnecting...");
            // Reopens on the same SqliteDatabase object, so the schema built in DoStart is reused.
            _database.OpenConnection();
            if (!_database.IsConnectionOpen())
            {
                Log.Error("Failed to reconnect to database!");
                ThrowInternalError("DB_CNX_FAILED", "Failed to reconnect to database");
            }
            else
            {
                // A successful reopen clears an earlier error and restarts the update loop if it
                // has ended.
                _updateStatus = UpdateStatus.Ok;
                if (!_isConnected)
                {
                    _isConnected = true;
                    _updateTask = _coroutineBehaviour.StartCoroutine(UpdateTask());
                }
            }
            yield break;
        }
        
        

        // Local Server
        protected void ExecuteSyncCommand(ISyncCommand serverAction, Action<ResponseStatus, ErrorStatus> callback)
        {
            // The shown handlers run synchronously and fire the callback before this method
            // returns; UpdateAction and DoActionSequence read the outcome right after the call.
            // Only save and sequence are handled here, so a patch or clear_file command answers
            // with UNHANDLED_ACTION.
            switch(serverAction.ActionID)
            {
                case SyncCommandType.save: DoActionSave(serverAction as SaveServerAction, callback); break;
                case SyncCommandType.sequence: DoActionSequence(serverAction as SequenceServerAction, callback); break;
                default: callback(ERROR_RESPONSE_STATUS, new ErrorStatus{code = "UNHANDLED_ACTION", message = "unhandled server action: "+serverAction.ActionID}); break;
            }
            
        }

        private void DoActionSave(SaveServerAction saveAction, Action<ResponseStatus, ErrorStatus> callback)
        {
            // A null or empty payload is refused before the database is touched.
            if (saveAction.Data == null || saveAction.Data.Length == 0)
            {
                callback(ERROR_RESPONSE_STATUS, new ErrorStatus{code = "SAVE_INVALID", message = "save command has an empty payload"});
                return;
            }

            // Builds one row per file: the pair's key goes into the "file" column and its JSON
            // text into "data".
            List<List<SqliteField>> rows = new List<List<SqliteField>>();
            foreach (VGKeyValuePair pair in saveAction.Data)
            {
                rows.Add(new List<SqliteField>
                {
                    new SqliteField(_primaryKey.name, _primaryKey.type, pair.key),
                    new SqliteField(DB_DATA_FIELD, SqliteFieldType.String, pair.value)
                });
            }

            // A negative result is treated as failure; any other count, including zero, counts as
            // success.
            int result = _database.ReplaceRowsInTable(DB_TABLE_NAME, rows);
            if (result < 0)
            {
                callback(ERROR_RESPONSE_STATUS, new ErrorStatus{code = "SAVE_FAILED", message = "failed to save files!"});
                return;
            }
            
            callback(OK_RESPONSE_STATUS, NO_ERROR_STATUS);
        }

        private void DoActionSequence(SequenceServerAction sequenceAction, Action<ResponseStatus, ErrorStatus> callback)
        {
            // An empty sequence is an error rather than a no-op.
            if (sequenceAction.Items == null || sequenceAction.Items.Count == 0)
            {
                callback(ERROR_RESPONSE_STATUS, new ErrorStatus{code = "SEQUENCE_INVALID", message = "sequence command has an empty payload"});
                return;
            }

            bool didSucceed = true;
            // Items are looked up by the keys "0", "1", "2" and so on, as
            // CreateSequenceServerAction writes them. The walk stops at the first missing key, so
            // a gap hides all later items, and at most 1000 items run. Example: with keys "0", "1"
            // and "3", only the first two run.
            for (int i = 0; i < 1000; i++)
            {
                if (sequenceAction.Items.TryGetValue(IntToString.Get(i), out ISyncCommand serverAction))
                {
                    // Nested commands, including inner sequences, go back through
                    // ExecuteSyncCommand. The first failure sends one SEQUENCE_FAILED to the
                    // caller in place of the inner error code.
                    ExecuteSyncCommand(serverAction, (ResponseStatus response, ErrorStatus error) =>
                    {
                        if (response.returnCode != ReturnCode.Success)
                        {
                            didSucceed = false;
                            callback(ERROR_RESPONSE_STATUS, new ErrorStatus{code = "SEQUENCE_FAILED", message = "sequence command failed"});
                        }
                    });

                    // Items written before a failing one stay in the database; items after it are
                    // not run.
                    if (!didSucceed)
                        break;
                    continue;
                }

                break;
            }

            // The success callback fires only when no item failed, so the caller gets exactly one
            // callback either way.
            if (didSucceed)
            {
                callback(OK_RESPONSE_STATUS, NO_ERROR_STATUS);
            }
        }
        
        
        /////////////////////////////////////////////////
        private readonly ResponseStatus OK_RESPONSE_STATUS = new ResponseStatus{returnCode = ReturnCode.Success, response = "ok"};
        private readonly ResponseStatus ERROR_RESPONSE_STATUS = new ResponseStatus{returnCode = ReturnCode.ERROR, response = null};
        /// <summary>
        /// Default leaves code and message null, so when UpdateAction copies this in after a
        /// success, the stored error fields are cleared.
        /// </summary>
        private readonly ErrorStatus NO_ERROR_STATUS = default;
        
        protected enum ReturnCode
        {
            WaitingForResponse = 0,
            Success = 1,
            ERROR = 1000,
            TIMEOUT = 1001,
        }

        protected struct ResponseStatus
        {
            public ReturnCode returnCode;
            public string response;
        }

        protected struct ErrorStatus
        {
            public string code;
            public string message;
        }

        /////////////////////////////////////////////////
        private readonly List<string> _protectedFiles = new List<string>();
        private MutableSnapshot _gameState = new MutableSnapshot();
        /// <summary>
        /// FIFO of non-Offline actions that are already folded into _gameState and are waiting to
        /// be written to the database.
        /// </summary>
        private readonly Queue<VGSyncAction> _pendingSnapshots = new Queue<VGSyncAction>();
        
        /// <summary>
        /// Goes false only in HandleCloseAction, when the update loop ends. Start and ReconnectTask
        /// test it to decide whether to launch a new loop.
        /// </summary>
        private bool _isConnected = true;
        private MonoBehaviour _coroutineBehaviour;
        private Coroutine _updateTask;

        private enum UpdateStatus { Ok, Error }
        private UpdateStatus _updateStatus;
        private ReturnCode _returnCode = ReturnCode.WaitingForResponse;
        private string _returnResponse = string.Empty;
        private ErrorStatus _errorStatus = new ErrorStatus();
        
        private float _nextUpdateTime = 0;

        /////////////////////////////////////////////////
        void LoadNewUserGameState()
        {
            // Looks for the single seed file "TestOne". When it is missing or empty, an empty file
            // under that name is added as an Asynchronous action, so the update loop queues it and
            // writes it to the database.
            SyncDataObject emptyFile = GetGameState("TestOne");
            if (emptyFile == null || emptyFile.IsEmpty())
            {
                SyncDataObject initialGameState = new SyncDataObject();
                SyncAction_ReplaceFile saveAction = new SyncAction_ReplaceFile("TestOne", initialGameState);
                ApplyActionToGameState(SyncType.Asynchronous, saveAction);
            }
        }
        
        /////////////////////////////////////////////////
        public void QueryAllData()
		{
			Log.Warning("[GGSyncManager] ====================== QUERY ALL DATA:");
			SqliteQuery query = new SqliteQuery(DB_TABLE_NAME);
			SqliteQueryResult result = _database.QueryTable(query);
			
			if (result != null)
			{
				Log.Info("[GGSyncManager] Query result: found {0} files", result.rows.Count);
				
				for (int i = 0; i < result.rows.Count; i++)
				{
					DEBUG_PrintRow(result.rows[i]);
				}
			}
			else
			{
				Log.Error("[GGSyncManager] Query failed!");
			}
			
			
		}

		private static void DEBUG_PrintRow(SqliteQueryResultRow row)
		{
			string strFilename = string.Empty;
			string strData = string.Empty;
			// Picks the two columns out by name and ignores any others. A row that lacks either
			// one, or holds an empty value, is logged as an error instead.
			foreach(KeyValuePair<SqliteField, object> entry in row.fields)
			{
				if (entry.Key.name == DB_PRIMARY_KEY)
				{
					strFilename = entry.Value.ToString();
				}
				else if (entry.Key.name == DB_DATA_FIELD)
				{
					strData = entry.Value.ToString();
				}
			}

			if (string.IsNullOrEmpty(strFilename) || string.IsNullOrEmpty(strData))
			{
				Log.Error("Found empty data in database??");
			}
			else
			{
				Log.Info("   [{0}] {1}", strFilename, strData);
			}
		}
        
        /////////////////////////////////////////////////
        public virtual void ClearAllData()
        {
            // Clears only the in-memory files; rows in the database table and actions already
            // queued are left as they are.
            _gameState.Clear();
        }
        
        /////////////////////////////////////////////////
        protected void ThrowInternalError(string errorCode, string errorMessage)
        {
            // Setting Error ends UpdateTask on its next check and marks the store as disconnected.
            // A repeat Start or a successful reconnect sets the status back to Ok.
            _updateStatus = UpdateStatus.Error;
            _errorStatus.code = errorCode;
            _errorStatus.message = errorMessage;
            Log.Error(" [ONLINE] Internal error, code="+ errorCode + ", reason=" + errorMessage);
        }

        public bool IsConnected()
        {
            // Both must hold: _isConnected covers a loop that has ended, and the status covers an
            // error the loop has not yet noticed.
            return _isConnected && _updateStatus == UpdateStatus.Ok;
        }

        public string ErrorCode => _errorStatus.code;
        public string ErrorMessage => _errorStatus.message;

        private SyncDataObject _lastPayload = new SyncDataObject();

        /// <summary>
        /// Stores the MonoBehaviour that hosts every coroutine here, which DoReconnect needs later.
        /// The database is opened before the loop starts, so an open failure ends that loop at
        /// once.
        /// </summary>
        private void Start(MonoBehaviour coroutineBehaviour)
        {
            _coroutineBehaviour = coroutineBehaviour;
            // A repeat Start clears an earlier error; a failed open below sets it again.
            _updateStatus = UpdateStatus.Ok;
            
            DoStart();
            
            // A second Start leaves a running task in place and only logs, so there is never
            // more than one update loop; a loop that an error ended is started again.
            if (_updateTask == null || !_isConnected)
            {
                _isConnected = true;
                _updateTask = _coroutineBehaviour.StartCoroutine(UpdateTask());
            }
            else
            {
                Log.Error("[GGSyncManager] Failed to start update task!");
            }
        }
        
        public string[] GetFilenames()
        {
            // ToArray returns a new array, so callers can't change the file list through it.
            return _gameState.fileNames.ToArray();
        }
        
        public void LoadGameState()
        {
            SqliteQuery query = new SqliteQuery(DB_TABLE_NAME);
			SqliteQueryResult result = _database.QueryTable(query);
			
			// A failed query and an empty table are handled the same way, as a new user.
			if (result == null || result.rows.Count == 0)
			{
				Log.Warning("[GGSyncManager] LOAD GAME STATE: no data found in database! Is this a new user?");
				LoadNewUserGameState();
				return;
			}
			
			
			// One action holds a ReplaceFile for each valid row. It is Offline, so the files read
			// back go into the game state without being queued to be written again.
			VGSyncAction action = new VGSyncAction(SyncType.Offline);
			for (int i = 0; i < result.rows.Count; i++)
			{
				SqliteQueryResultRow row = result.rows[i];
				
				string strFilename = string.Empty;
				string strData = string.Empty;
				foreach(KeyValuePair<SqliteField, object> entry in row.fields)
				{
					if (entry.Key.name == DB_PRIMARY_KEY)
					{
						strFilename = entry.Value.ToString();
					}
					else if (entry.Key.name == DB_DATA_FIELD)
					{
						strData = entry.Value.ToString();
					}
				}

				// Rows with an empty name or empty data are skipped, so one bad row does not stop
				// the others from loading.
				if (string.IsNullOrEmpty(strFilename) || string.IsNullOrEmpty(strData))
				{
					Log.Error("[GGSyncManager] Found empty data in database??");
				}
				else
				{
					SyncDataObject existingFile = new SyncDataObject(strData);
					action.Add(new SyncAction_ReplaceFile(strFilename, existingFile));
				}
			}
			
			// On failure, ApplyActionToGameState has already set the error status, which ends the
			// update loop at its next check.
			if (!ApplyActionToGameState(action))
			{
                return;
			}
        }

        public SyncDataObject GetGameState(string filename)
        {
	        return _gameState.GetFile(filename);
        }
        
        public T GetGameState<T>(string filename) where T: SyncDataObject
        {
	        // The as cast yields null when the stored file is not a T.
	        return _gameState.GetFile(filename) as T;
        }
        
        public bool ApplyActionToGameState(SyncType syncType, SyncAction syncAction)
        {
            return ApplyActionToGameState(new VGSyncAction(syncType, syncAction));
        }
        
        public bool ApplyActionToGameState(VGSyncAction action, Action<bool> flushRequest = null)
        {
            // The state is changed first. If ConsumeAction refuses the action, nothing is queued,
            // and the error status ends the update loop at its next check.
            if (!_gameState.ConsumeAction(action))
            {
	            ThrowInternalError("INVALID_ACTION", "Failed to consume a sync action: " + action.GetType());
	            return false;
            }
            
            // An action that leaves the state with no files is also treated as an error and is not
            // queued, even though ConsumeAction has already applied it.
            if (_gameState.IsEmpty())
            {
	            ThrowInternalError("FAILED_ACTION", "Game state is empty after applying action: " + action.GetType());
	            return false;
            }
            
            // Synchronous and Asynchronous actions are queued alike; Offline changes stay in
            // memory only.
            switch (action.syncType)
            {
                case SyncType.Offline: break;
                case SyncType.Synchronous: _pendingSnapshots.Enqueue(action); break;
                case SyncType.Asynchronous: _pendingSnapshots.Enqueue(action); break;
            }
            return true;
        }
        
        public void Reconnect()
        {
            DoReconnect();
        }

        protected void RethrowConnectionError()
        {
            // Limits the event to once every five seconds of game time. Example: calls at 6.0 and
            // 8.0 fire only at 6.0, and the next fire needs a call after 11.0. The stamp starts at
            // zero, so calls in the first five seconds never fire.
            if (Time.time - _disconnectionTime > 5f)
            {
                Log.Error("!!! Re-throw connection error event!");
                _disconnectionTime = Time.time;
                if (OnConnectionErrorEvent != null)
                {
                    OnConnectionErrorEvent("CNX_WAITING");
                }
            }
        }

        IEnumerator UpdateTask()
        {
            // Handles at most one queued action per frame. After an error, items left in the queue
            // wait until a repeat Start or a reconnect starts the loop again.
            while (_updateStatus == UpdateStatus.Ok)
            {
                if (_pendingSnapshots.Count > 0)
                {
                    UpdateAction(SyncType.Asynchronous);
                }
                yield return null;
            }

            // Runs once the status turns to Error, whether a failed command, a failed action or
            // ThrowInternalError set it.
            HandleCloseAction();
        }

        public void UpdateTaskImmediately()
        {
            // Drains the whole queue right away, stopping at the first action that fails, so its
            // error stays the one reported and later actions are left unwritten.
            while (_pendingSnapshots.Count > 0 && _updateStatus == UpdateStatus.Ok)
                UpdateAction(SyncType.Asynchronous);
        }

        void HandleCloseAction()
        {
            // A TIMEOUT return code maps to the connection event with "CNX_GIVEUP"; any other code
            // reports the stored error code and message to the sync error event. Either event is
            // skipped when no handler is attached.
            Log.Error($"SyncManager exited with an error! This is a catastrophic failure: status={_returnCode}, code={_errorStatus.code}, message={_errorStatus.message}");
            if (_returnCode == ReturnCode.TIMEOUT)
            {
                if (OnConnectionErrorEvent != null)
                {
                    OnConnectionErrorEvent("CNX_GIVEUP");    
                }
            }
            else if (OnSyncErrorEvent != null)
            {
                OnSyncErrorEvent(_errorStatus.code, _errorStatus.message);
            }
            _isConnected = false;
        }

        private void UpdateAction(SyncType syncType)
        {
            List<VGSyncAction> listSnapshots = new List<VGSyncAction>();
            // Takes exactly one queued action per call, so each action becomes its own batch of
            // commands. Callers check that the queue is non-empty first.
            VGSyncAction snapshot = _pendingSnapshots.Dequeue();
            listSnapshots.Add(snapshot);
			
            List<ISyncCommand> listServerActions = GeneratePackedServerActionListFromSnapshotList(listSnapshots);
            // Here the error is set directly instead of through ThrowInternalError, so that method
            // does not log it. The dequeued action is not put back.
            if (listServerActions == null || listServerActions.Count == 0)
            {
                Log.Error("Snapshots in the queue generated an empty server action list. Something went horribly wrong.");
                _updateStatus = UpdateStatus.Error;
                _errorStatus.code = "INVALID_SNAPSHOT";
                _errorStatus.message = "Failed to generate server actions from the snapshot queue.";
                return;
            }

            // Several commands from one action are wrapped in one sequence, so they run as a
            // single call with one outcome. Example: save followed by clear_file becomes a
            // sequence of {"0": save, "1": clear_file}.
            if (listServerActions.Count > 1)
            {
                SequenceServerAction sequenceAction = CreateSequenceServerAction(listServerActions);
                listServerActions.Clear();
                listServerActions.Add(sequenceAction);
            }

            for (int i = 0; i < listServerActions.Count; i++)
            {
                ISyncCommand serverAction = listServerActions[i];
			
                // Reset before each call so a stale Success from an earlier command can't be read
                // as this command's result.
                _returnCode = ReturnCode.WaitingForResponse;
                _returnResponse = string.Empty;
                ExecuteSyncCommand(serverAction, (ResponseStatus response, ErrorStatus error) =>
                {
                    _returnCode = response.returnCode;
                    _returnResponse = response.response;
                    _errorStatus = error;
                });
                
                // Any code but Success stops the remaining commands and ends the update loop. This
                // includes WaitingForResponse left by a callback that never fired.
                if (_returnCode != ReturnCode.Success)
                {
                    _updateStatus = UpdateStatus.Error;
                    break;
                }
            }
        }

        private List<ISyncCommand> GeneratePackedServerActionListFromSnapshotList(List<VGSyncAction> listSnapshots)
        {
            List<ISyncCommand> listServerActions = new List<ISyncCommand>();
            
            // Starting from Undefined means the first sync action always opens a new group,
            // because no real type packs with it; the empty patch at that point is not emitted.
            SyncCommandType currentActionType = SyncCommandType.Undefined;
            Dictionary<string, SyncDataObject> patch = new Dictionary<string, SyncDataObject>();
            
            for (int i = 0; i < listSnapshots.Count; i++)
            {
                VGSyncAction snapshot = listSnapshots[i];
                for (int j = 0; j < snapshot.Payload.Count; j++)
                {
                    SyncAction syncAction = snapshot.Payload[j];

                    if (syncAction.ServerActionType == SyncCommandType.Undefined)
                    {
                        Log.Error("Tried to apply an undefined action type!");
                        return null;
                    }
				
                    // Consecutive sync actions of the same type merge into one patch; a change of
                    // type closes the current group into a command and starts a new one. Example:
                    // save A, save B, clear_file C yields a save holding A and B, then a
                    // clear_file holding C.
                    if (CanPackServerActions(syncAction.ServerActionType, currentActionType) == false)
                    {
                        if (patch.Count > 0)
                        {
                            ISyncCommand newAction = CreateServerAction(currentActionType, patch);
                            if (newAction == null)
                            {
                                Log.Error($"Failed to generate server action from sync action: ActionID={currentActionType}");
                                return null;
                            }
                            listServerActions.Add(newAction);
                        }
						
                        patch.Clear();
                        currentActionType = syncAction.ServerActionType;
                    }
                    // Each sync action's Patch is merged into the group's dictionary using the
                    // patch command type, whatever the group's own type is.
                    VGSyncAction.ApplyAction(SyncCommandType.patch, syncAction.Patch, patch);
                }
            }
            
            // Finally, apply the leftover patch on the generated save action.
            ISyncCommand leftoverAction = CreateServerAction(currentActionType, patch);
            // The last group is always emitted here. If it never got a real type, as when the
            // actions carry no sync actions, CreateServerAction returns null and the whole list is
            // rejected.
            if (leftoverAction != null)
            {
                listServerActions.Add(leftoverAction);
                return listServerActions;
            }
            else
            {
                Log.Error($"Failed to generate server action from sync action: ActionID={currentActionType}");
                return null;
            }
        }

        private bool CanPackServerActions(SyncCommandType actionType1, SyncCommandType actionType2)
        {
            // A sequence never packs, not even with another sequence.
            return actionType1 == actionType2 && actionType1 != SyncCommandType.sequence;
        }

        private SequenceServerAction CreateSequenceServerAction(List<ISyncCommand> listServerActions)
        {
            // save or delete - package into array of server actions
            Dictionary<string, ISyncCommand> items = new Dictionary<string, ISyncCommand>();
            for (int i = 0; i < listServerActions.Count; i++)
            {
                // Keys are decimal indices starting at "0", the form DoActionSequence looks up
                // with IntToString.Get, so they must stay contiguous.
                items[i.ToString()] = listServerActions[i];
            }
            
            return new SequenceServerAction
            {
                Items = items
            };
        }
        
        private static ISyncCommand CreateServerAction(SyncCommandType serverActionType, Dictionary<string, SyncDataObject> patch)
        {
            switch (serverActionType)
            {
                case SyncCommandType.save: return new SaveServerAction{Data = SerializePatchToKeyValuePairs(patch)};
                case SyncCommandType.patch: return new PatchServerAction{Data = SerializePatchToKeyValuePairs(patch)};
                case SyncCommandType.clear_file: return new ClearFileServerAction{Data = SerializePatchToKeyValuePairs(patch)};
                default:
                    Log.Error($"Unhandled server action type: {serverActionType}");
                    return null;
            }
        }

        private static VGKeyValuePair[] SerializePatchToKeyValuePairs(Dictionary<string, SyncDataObject> patch)
        {
            // Keys are copied to an array first so each can be paired with its value by index;
            // each value is written as its JSON text.
            VGKeyValuePair[] pairs = new VGKeyValuePair[patch.Count];
            string[] keys = patch.Keys.ToArray();
            for (int i = 0; i < patch.Count; i++)
            {
                pairs[i] = new VGKeyValuePair{key = keys[i], value = patch[keys[i]].WriteToJson()};
            }
            return pairs;
        }

        public static bool EnableSingleWalletTransaction()
        {
            return true;
        }
    }
}
