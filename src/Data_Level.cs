/*
 * Holds level progress for saving: the highest level reached and a list of per-level records.
 * Data_Level.Export writes MaxLevel and nests each record's own export inside one child object
 * keyed by that record's LevelID; Import reads MaxLevel back and rebuilds the list from the
 * child's entries. Data_LevelInfo stores id, chapter, star count and an ad-reward flag as integers
 * under the SyncData_LevelInfo keys.
 */
using System.Collections.Generic;
using UnityEngine;

using VELVADOR.Save_Data;

public class SyncData_Level : SyncDataObject
{
    public enum keys
    {
        MaxLevel,
        LevelInfo,
    }
}

/// <summary>
/// 关卡数据
/// </summary>
public class Data_Level : ISyncObject
{
    private int _MaxLevel;
    private List<Data_LevelInfo> _levelInfos;

    public Data_Level() { }

    public SyncDataObject Export()
    {
        SyncData_Level syncData = new SyncData_Level();
        syncData.SetValue((int)SyncData_Level.keys.MaxLevel, _MaxLevel);
        // The LevelInfo key is written only when the list has entries, so a null or empty list
        // exports just MaxLevel.
        if (_levelInfos != null && _levelInfos.Count > 0)
        {
            SyncDataObject tmp = new SyncDataObject();
            foreach (var item in _levelInfos)
            {
                // Keyed by LevelID, so the child object's keys are level ids, not enum values.
                tmp.SetValue(item.LevelID, item.Export());
            }
            syncData.SetValue((int)SyncData_Level.keys.LevelInfo, tmp);
        }
        return syncData;
    }
    public void Import(SyncDataObject syncData)
    {
        _MaxLevel = syncData.GetInt((int)SyncData_Level.keys.MaxLevel);
        // If LevelInfo is absent, _levelInfos keeps its previous value instead of being cleared.
        if (syncData.TryGetSyncObject((int)SyncData_Level.keys.LevelInfo, out SyncDataObject dic))
        {
            _levelInfos = new List<Data_LevelInfo>();
            var list = dic.GetUnorderedList<SyncData_LevelInfo>();
            foreach (var item in list)
            {
                // Null or empty entries are skipped, so the rebuilt list can be shorter than the
                // stored one.
                if (item != null && !item.IsEmpty())
                {
                    Data_LevelInfo tmp = new Data_LevelInfo(item);
                    _levelInfos.Add(tmp);
                }
            }
        }
    }

    public int MaxLevel {
        get {
            return _MaxLevel;
        } set {
            _MaxLevel = value;
        }
    }

    public List<Data_LevelInfo> LevelInfos {
        get {
            return _levelInfos;
        } set{
            _levelInfos = value;
        }
    }

}

public class SyncData_LevelInfo : SyncDataObject
{
    public enum keys
    {
        LevelID,
        Chapter,
        StarNum,
        AdReward
    }
}

public class Data_LevelInfo : ISyncObject
{
    private int _levelID;
    private int _chapter;
    private int _starNum;
    private int _adReward;

    public Data_LevelInfo(SyncData_LevelInfo syncData)
    {
        Import(syncData);
    }
    public Data_LevelInfo() { }
    public Data_LevelInfo(int id, int chapter)
    {
        _levelID = id;
        _chapter = chapter;
    }

    public SyncDataObject Export()
    {
        SyncData_LevelInfo syncData = new SyncData_LevelInfo();
        syncData.SetValue((int)SyncData_LevelInfo.keys.LevelID, _levelID);
        syncData.SetValue((int)SyncData_LevelInfo.keys.Chapter, _chapter);
        syncData.SetValue((int)SyncData_LevelInfo.keys.StarNum, _starNum);
        syncData.SetValue((int)SyncData_LevelInfo.keys.AdReward, _adReward);
        return syncData;
    }
    public void Import(SyncDataObject syncData)
    {
        _levelID = syncData.GetInt((int)SyncData_LevelInfo.keys.LevelID);
        _chapter = syncData.GetInt((int)SyncData_LevelInfo.keys.Chapter);
        _starNum = syncData.GetInt((int)SyncData_LevelInfo.keys.StarNum);
        _adReward = syncData.GetInt((int)SyncData_LevelInfo.keys.AdReward);
    }

    public int LevelID {
        get {
            return _levelID;
        }
    }

    public int Chapter {
        get {
            return _chapter;
        }
    }

    /// <summary>
    /// Stored as an int: any positive value reads as true, and the setter writes 1 or 0. A stored 2
    /// reads as true and becomes 1 once set to true.
    /// </summary>
    public bool AdReward {
        get {
            return _adReward > 0;
        }
        set {
            _adReward = value ? 1 : 0;
        }
    }
}
