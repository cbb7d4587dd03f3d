/*
 * Loads and saves typed game data records through a DBSyncManager, keeping each record type under
 * its own fixed file id. Init has to run first, because it creates the manager from the given
 * MonoBehaviour that every other call relies on. Loading builds a fresh object and fills it
 * through Import. Saving wraps Export results in replace-file actions that run asynchronously, and
 * SaveImmediately asks the manager to process pending work at once.
 */
using System.Collections.Generic;
using UnityEngine;
using VELVADOR.Save_Data;
using Debug = UnityEngine.Debug;

public class DataSaveFactory
{
    private static DataSaveFactory _instance;
    private DBSyncManager _DBSaver;

    /// <summary>
    /// Created lazily on first access, but Init must still be called on it before any load or save.
    /// </summary>
    public static DataSaveFactory Instance => _instance ?? (_instance = new DataSaveFactory());

    public void Init(MonoBehaviour parent)
    {
        _DBSaver = DBSyncManager.CreateInstance(parent);
    }

    private const string LevelConstStr = "_levels";
    

    /// <summary>
    /// Returns default, which is null for class types, both when the stored state is empty and when
    /// the manager has none; only the second case is logged as an error.
    /// </summary>
    private T Load<T>(string fileId) where T : ISyncObject, new()
    {
        var data = _DBSaver.GetGameState(fileId);
        if (data != null)
        {
            if (data.IsEmpty())
            {
                return default(T);
            }

            var objInstance = new T();
            objInstance.Import(data);
            return objInstance;
        }

        Debug.LogError("[DBSyncManager] Detected unsupported save data: " + fileId);
        return default(T);
    }

    private void Save(ISyncObject data, string fileId)
    {
        var param = new Dictionary<string, ISyncObject>();
        param.Add(fileId,data);
        Save(param);
    }
    
    private void Save(Dictionary<string, ISyncObject> saveObjs)
    {
        var syncActions = new VGSyncAction(SyncType.Asynchronous);
        foreach (var temp in saveObjs)
        {
            var data = temp.Value;
            // Null entries are skipped, so saving null adds no action and leaves the stored file
            // unchanged.
            if (data != null)
            {
                var id = temp.Key;
                syncActions.Add(new SyncAction_ReplaceFile(id, data.Export()));
            }
        }

        // Every non-null entry is applied together as one asynchronous batch of replace actions.
        _DBSaver.ApplyActionToGameState(syncActions, null);
    }
    
    public void SaveImmediately()
    {
        _DBSaver.UpdateTaskImmediately();
    }

    private void ClearGameData(string fileId)
    {
        _DBSaver.ApplyActionToGameState(SyncType.Asynchronous, new SyncAction_ClearFile(fileId));
    }

    //-------Level相关--------
    public Data_Level LoadLevel()
    {
        return Load<Data_Level>(LevelConstStr);
    }

    public void SaveLevel(Data_Level level)
    {
        Save(level, LevelConstStr);
    }

    //-------Skin相关--------
    private const string SkinConstr = "_skin";

    public Data_Skin LoadSkin()
    {
        return Load<Data_Skin>(SkinConstr);
    }

    public void SaveSkin(Data_Skin skin)
    {
        Save(skin, SkinConstr);
    }
    
    //-------Coin相关--------
    private const string CoinConstStr = "_coin";

    public Data_Coin LoadCoin()
    {
        var coin = Load<Data_Coin>(CoinConstStr);

        // Unlike the other loaders, this one never returns null, because missing or empty coin
        // data becomes a new record.
        if (coin == null)
        {
            coin = new Data_Coin();
            //角子小于0时为第一次玩游戏(需要初始化游戏数据)
            coin.Coin = -1;
        }

        return coin;
    }

    public void SaveCoin(Data_Coin dataCoin)
    {
        Save(dataCoin, CoinConstStr);
    }

    //--------Setting相关--

    private const string SettingConstStr = "_setting";

    public Data_Setting LoadSetting()
    {
        return Load<Data_Setting>(SettingConstStr);
    }

    public void SaveSetting(Data_Setting setting)
    {
        Save(setting, SettingConstStr);
    }

    //---SDK 2.0 -- 事件先存本地再异步上传，需要进行缓存处理
    private const string SdkEventConstStr = "_sdkEvent";
    public Data_SdkEvent LoadSdkEventData()
    {
        return Load<Data_SdkEvent>(SdkEventConstStr);
    }

    public void SaveSdkDataEvent(Data_SdkEvent sdkEvent)
    {
        Save(sdkEvent, SdkEventConstStr);
    }
}
