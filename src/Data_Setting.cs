/*
 * Holds the music, sound and language settings as integers and converts them to and from a
 * SyncData_Setting record. Export writes each field under its matching enum key, and Import reads
 * it back from the same key. The properties pass values through with no range check, so any
 * integer can be stored.
 */
using UnityEngine;

using VELVADOR.Save_Data;

public class SyncData_Setting : SyncDataObject
{
    public enum keys
    {
        Music,
        Sound,
        Language,
    }
}
/// <summary>
/// 设置
/// </summary>
public class Data_Setting : ISyncObject
{
    private int _sound;
    private int _music;
    private int _language;

    public Data_Setting() { }

    public SyncDataObject Export()
    {
        SyncData_Setting syncData = new SyncData_Setting();
        // The order of these writes does not matter, because each value is addressed by its key
        // and not by its position.
        syncData.SetValue((int)SyncData_Setting.keys.Music, _music);
        syncData.SetValue((int)SyncData_Setting.keys.Sound, _sound);
        syncData.SetValue((int)SyncData_Setting.keys.Language, _language);
        return syncData;
    }
    public void Import(SyncDataObject syncData)
    {
        _music = syncData.GetInt((int)SyncData_Setting.keys.Music);
        _sound = syncData.GetInt((int)SyncData_Setting.keys.Sound);
        _language = syncData.GetInt((int)SyncData_Setting.keys.Language);
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    public int Sound
    {
        get
        {
            return _sound;
        }
        set
        {
            _sound = value;
        }
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public int Music
    {
        get
        {
            return _music;
        }
        set
        {
            _music = value;
        }
    }

    /// <summary>
    /// 语言
    /// </summary>
    public int Language
    {
        get
        {
            return _language;
        }
        set
        {
            _language = value;
        }
    }
}
