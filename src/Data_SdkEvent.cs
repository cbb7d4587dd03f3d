/*
 * Holds the coin count and highest battle level that are reported to the SDK, and converts both to
 * and from a SyncData_SdkEvent record. Export and Import use the Coin and MaxBattleLevel keys, and
 * the BattleLevelId property reads and writes the value stored under MaxBattleLevel. Both values
 * pass through unchanged, with no checks.
 */
using UnityEngine;

using VELVADOR.Save_Data;
public class SyncData_SdkEvent : SyncDataObject
{
    public enum keys
    {
        Coin,
        MaxBattleLevel,
    }
}
/// <summary>
/// SDK上传所需的自定义数据
/// </summary>
public class Data_SdkEvent : ISyncObject
{
    private int _coin;
    private int _battleLevel;

    public Data_SdkEvent() { }

    public SyncDataObject Export()
    {
        SyncData_SdkEvent syncData = new SyncData_SdkEvent();
        syncData.SetValue((int)SyncData_SdkEvent.keys.Coin, _coin);
        syncData.SetValue((int)SyncData_SdkEvent.keys.MaxBattleLevel, _battleLevel);
        return syncData;
    }
    public void Import(SyncDataObject syncData)
    {
        _coin = syncData.GetInt((int)SyncData_SdkEvent.keys.Coin);
        _battleLevel = syncData.GetInt((int)SyncData_SdkEvent.keys.MaxBattleLevel);
    }

    public int Coin
    {
        get
        {
            return _coin;
        }
        set
        {
            _coin = value;
        }
    }

    public int BattleLevelId {
        get
        {
            return _battleLevel;
        }
        set
        {
            _battleLevel = value;
        }
    }
}
