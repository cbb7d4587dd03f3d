/*
 * Holds skin save data: a string stored under the Skins key and the id of the skin in use stored
 * under Used. Export and Import convert both values to and from a SyncData_Skin record.
 */
using VELVADOR.Save_Data;

public class SyncData_Skin : SyncDataObject
{
    public enum keys
    {
        Skins,
        Used,
    }
}
/// <summary>
/// 皮肤保存
/// </summary>
public class Data_Skin : ISyncObject
{
    private string _skin;
    private int _used;

    public Data_Skin() { }

    public SyncDataObject Export()
    {
        SyncData_Skin syncData = new SyncData_Skin();
        syncData.SetValue((int)SyncData_Skin.keys.Skins, _skin);
        syncData.SetValue((int)SyncData_Skin.keys.Used, _used);
        return syncData;
    }

    public void Import(SyncDataObject syncData)
    {
        // Read back as a string, matching the string that Export writes under the same key.
        _skin = syncData.GetString((int)SyncData_Skin.keys.Skins);
        _used = syncData.GetInt((int)SyncData_Skin.keys.Used);
    }

    public string Skin {
        get {
            return _skin;
        }
        set {
            _skin = value;
        }
    }

    /// <summary>
    /// 使用中的皮肤ID
    /// </summary>
    public int UsedSkin {
        get {
            return _used;
        }
        set {
            _used = value;
        }
    }
}
