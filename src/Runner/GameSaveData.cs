/*
 * A MonoBehaviour singleton that fronts DataSaveFactory for level, coin, setting, skin and
 * SDK-event records. Init seeds a default for each record that is missing, then initialises the
 * game logic modules, and it has to run before any getter. Coin changes are applied as deltas, and
 * spending is also added to a running cost total in the SDK record. On pause and on quit, the
 * logic modules save their state and the factory then flushes to storage.
 */
using UnityEngine;
using VELVADOR.Save_Data;

namespace Runner
{
    public class GameSaveData : MonoBehaviour
    {
        private static GameSaveData instance=null;
        private DataSaveFactory _dataFactory;

        public GameSaveData() { }

	    /// <summary>
	    /// Creates the component on a new GameObject on first access. _dataFactory stays null until
	    /// Init runs, so other members depend on that call.
	    /// </summary>
	    public static GameSaveData Instance
	    {
		    get{
			    if (instance == null)
			    {
				    GameObject gameObject = new GameObject("_GameSaveData_");
				    instance = gameObject.AddComponent<GameSaveData>();
			    }
                return instance;
		    }
	    }

        public void Init()
        {
            _dataFactory= DataSaveFactory.Instance;
            _dataFactory.Init(this);
            // A missing level record is seeded with max level 0 and an empty level-info object,
            // and the SDK is told about a new device.
            if (GetDataLevel() == null)
            {
                Data_Level data_level = new Data_Level();
                SyncDataObject levelSave = new SyncDataObject();
                levelSave.SetValue((int)SyncData_Level.keys.MaxLevel, 0);
                SyncDataObject levelInfos = new SyncDataObject();
                levelSave.SetValue((int)SyncData_Level.keys.LevelInfo, levelInfos);
                data_level.Import(levelSave);

                _dataFactory.SaveLevel(data_level);
                Game.Logic.SdkEvent.NewDevice();
            }

            // A negative stored balance is rewritten as a zero coin record.
            if (GetCoin() < 0)
            {
                Data_Coin data_coin = new Data_Coin();
                SyncDataObject coinSave = new SyncDataObject();
                coinSave.SetValue((int)SyncData_Coin.keys.Coin, 0);
                data_coin.Import(coinSave);

                _dataFactory.SaveCoin(data_coin);
            }

            // New installs default to sound on and music off.
            if (GetSetting() == null)
            {
                Data_Setting data_setting = new Data_Setting();
                SyncDataObject settingSave = new SyncDataObject();
                settingSave.SetValue((int)SyncData_Setting.keys.Sound, 1);
                settingSave.SetValue((int)SyncData_Setting.keys.Music, 0);
                data_setting.Import(settingSave);
                _dataFactory.SaveSetting(data_setting);
            }

            // As with the records above, skin and SDK-event defaults are written only when the
            // load returns null, so Init leaves existing records untouched.
            if(_dataFactory.LoadSkin() == null)
            {
                Data_Skin data_Skin = new Data_Skin();
                SyncDataObject skinSave = new SyncDataObject();
                skinSave.SetValue((int)SyncData_Skin.keys.Skins, "1");
                skinSave.SetValue((int)SyncData_Skin.keys.Used, 1);
                data_Skin.Import(skinSave);
                _dataFactory.SaveSkin(data_Skin);
            }

            if(_dataFactory.LoadSdkEventData() == null)
            {
                Data_SdkEvent data_sdk = new Data_SdkEvent();
                SyncDataObject sdkSave = new SyncDataObject();
                sdkSave.SetValue((int)SyncData_SdkEvent.keys.Coin, 0);
                sdkSave.SetValue((int)SyncData_SdkEvent.keys.MaxBattleLevel, 0);
                data_sdk.Import(sdkSave);
                _dataFactory.SaveSdkDataEvent(data_sdk);
            }

            // The logic modules initialise only after the defaults are in place.
            Game.Logic.GameLevel.Init();
            Game.Logic.Setting.InitSetting();
            Game.Logic.Skin.InitSkin();
            Game.Logic.SdkEvent.StarGame();
        }

        public Data_Level GetDataLevel()
        {
            return _dataFactory.LoadLevel();
        }

        public Data_Skin GetSkin()
        {
            return _dataFactory.LoadSkin();
        }

        public void SaveSkin(Data_Skin skin)
        {
            _dataFactory.SaveSkin(skin);
        }

        public void SaveLevel(Data_Level level)
        {
            _dataFactory.SaveLevel(level);
        }

        public int GetCoin()
        {
            var d= _dataFactory.LoadCoin();
            return d.Coin;
        }

        /// <summary>
        /// Takes a signed delta, not a new balance. With a balance of 30 and a delta of -50, 0 is
        /// stored and the full 50 is added to the spent total.
        /// </summary>
        public void SaveCoin(int coin)
        {
            Data_Coin d = _dataFactory.LoadCoin();
            d.Coin += coin;
            if (d.Coin < 0)
                d.Coin = 0;
            Game.Logic.SdkEvent.SetStarProperty(d.Coin);
            if(coin < 0)
            {
                SaveCost(Mathf.Abs(coin));
            }
            _dataFactory.SaveCoin(d);
        }

        public Data_Setting GetSetting()
        {
            return _dataFactory.LoadSetting();
        }

        public int GetCost()
        {
            var d = _dataFactory.LoadSdkEventData();
            return d.Coin;
        }

        /// <summary>
        /// Keeps a running total of coins spent in the SDK event record's Coin field and reports
        /// the new total.
        /// </summary>
        private void SaveCost(int coin)
        {
            Data_SdkEvent d= _dataFactory.LoadSdkEventData();
            d.Coin += coin;
            Game.Logic.SdkEvent.SetCostStars(d.Coin);
            _dataFactory.SaveSdkDataEvent(d);
        }

        public int GetSdkBattleLevelId()
        {
            var d=_dataFactory.LoadSdkEventData();
            return d.BattleLevelId;
        }

        public void SaveSdkBattleLevelId(int levelId)
        {
            var d = _dataFactory.LoadSdkEventData();
            d.BattleLevelId = levelId;
            _dataFactory.SaveSdkDataEvent(d);
        }

        public void SaveSetting(Data_Setting setting)
        {
            _dataFactory.SaveSetting(setting);
        }

        /// <summary>
        /// On pause the logic modules write their state back before SaveImmediately flushes the
        /// factory. Resuming does nothing.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                Game.Logic.GameLevel.Save();
                Game.Logic.Setting.Save();
                Game.Logic.Skin.Save();
                _dataFactory.SaveImmediately();
            }
        }


        /// <summary>
        /// Same save order as pausing, run unconditionally on quit.
        /// </summary>
        void OnApplicationQuit()
        {
            Game.Logic.GameLevel.Save();
            Game.Logic.Setting.Save();
            Game.Logic.Skin.Save();
            _dataFactory.SaveImmediately();
        }
    }
}
