/*
 * Holds the game's total coin count and converts it to and from a SyncData_Coin save record.
 * Export stores the single integer under the Coin key, and Import reads it back from that key.
 */
using UnityEngine;

using VELVADOR.Save_Data;

public class SyncData_Coin : SyncDataObject
{
    public enum keys
    {
        Coin
    }
}
public class Data_Coin : ISyncObject
{
    private int _coin;

    public Data_Coin() { }

    public SyncDataObject Export()
    {
        SyncData_Coin syncData = new SyncData_Coin();
        syncData.SetValue((int)SyncData_Coin.keys.Coin, _coin);
        return syncData;
    }

    public void Import(SyncDataObject syncData)
    {
        _coin = syncData.GetInt((int)SyncData_Coin.keys.Coin);
    }

    /// <summary>
    /// 游戏总金币数
    /// </summary>
    public int Coin {
        get {
            return _coin;
        } set{
            _coin = value;
        }
    }  
}
