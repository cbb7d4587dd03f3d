/*
 * Preload step. It registers a false flag for every asset it requests, starts the loads once
 * resources are ready, and sets each flag to true from the matching success callback or event.
 * OnUpdate checks the flags every frame. Once resources are initialized and every flag is true, it
 * stores a LoadingParam for the Login state and changes to ProcedureLoad. Framework load events
 * are accepted only when their UserData is this procedure, and failures are logged with their flag
 * left false.
 */
using System.Collections.Generic;
using GameFramework.DataTable;
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using GameFramework.Resource;
using UnityEngine;
using Runner;
using UnityGameFramework.Runtime;

namespace Game
{
    public class ProcedurePreload : ProcedureBase
    {
        /// <summary>
        /// Holds OnUpdate back until PreloadResources has registered its flags; on an empty
        /// dictionary the flag check would pass at once.
        /// </summary>
        private bool m_IsInitResource;
        /// <summary>
        /// Keys are a category prefix plus a name, such as "DataTable.Levels". Each success handler
        /// must build exactly the same string, or that flag stays false.
        /// </summary>
        private Dictionary<string, bool> m_LoadedFlag = new Dictionary<string, bool>();

        public ProcedurePreload()
        {
        }

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            GameEntry.Event.Subscribe(LoadConfigSuccessEventArgs.EventId, OnLoadConfigSuccess);
            GameEntry.Event.Subscribe(LoadConfigFailureEventArgs.EventId, OnLoadConfigFailure);
            GameEntry.Event.Subscribe(LoadDataTableSuccessEventArgs.EventId, OnLoadDataTableSuccess);
            GameEntry.Event.Subscribe(LoadDataTableFailureEventArgs.EventId, OnLoadDataTableFailure);
            GameEntry.Event.Subscribe(LoadDictionarySuccessEventArgs.EventId, OnLoadDictionarySuccess);
            GameEntry.Event.Subscribe(LoadDictionaryFailureEventArgs.EventId, OnLoadDictionaryFailure);
            // Cleared on every enter, because Dictionary.Add in the load helpers throws if a key
            // from a previous visit is still present.
            m_LoadedFlag.Clear();
            // In editor resource mode the preload starts right away; otherwise it starts from the
            // InitResources callback.
            if (Application.isEditor && GameEntry.Base.EditorResourceMode)
            {
                m_IsInitResource = true;
                PreloadResources();
            }
            else
            {
                m_IsInitResource = false;
                GameEntry.Resource.InitResources(() =>
                {
                    m_IsInitResource = true;
                    PreloadResources();
                });
            }
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            // Removes every handler added in OnEnter before the base call, so no load event
            // reaches this procedure after it leaves.
            GameEntry.Event.Unsubscribe(LoadConfigSuccessEventArgs.EventId, OnLoadConfigSuccess);
            GameEntry.Event.Unsubscribe(LoadConfigFailureEventArgs.EventId, OnLoadConfigFailure);
            GameEntry.Event.Unsubscribe(LoadDataTableSuccessEventArgs.EventId, OnLoadDataTableSuccess);
            GameEntry.Event.Unsubscribe(LoadDataTableFailureEventArgs.EventId, OnLoadDataTableFailure);
            GameEntry.Event.Unsubscribe(LoadDictionarySuccessEventArgs.EventId, OnLoadDictionarySuccess);
            GameEntry.Event.Unsubscribe(LoadDictionaryFailureEventArgs.EventId, OnLoadDictionaryFailure);
            base.OnLeave(procedureOwner, isShutdown);
        }

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds,
            float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            if (!m_IsInitResource)
            {
                return;
            }

            // Any false flag means a load is still pending or has failed, so the procedure waits
            // another frame.
            foreach (var item in m_LoadedFlag.Values)
            {
                if (!item)
                {
                    return;
                }
            }

            // ProcedureLoad reads this "param" when it is entered, to pick the background and
            // loading window for Login.
            procedureOwner.SetData<VarObject>("param",
                new VarObject(new LoadingParam(ProcedureState.Login, null)));
            ChangeState<ProcedureLoad>(procedureOwner);
        }

        /// <summary>
        /// Registers ten flags: five data tables, one level XML and four sprite atlases.
        /// </summary>
        private void PreloadResources()
        {
            // 预加载数据表
            LoadDataTable<DRLevels>("Levels");
            LoadDataTable<DRObstacles>("Obstacle");
            LoadDataTable<DRParams>("Param");
            LoadDataTable<DRChapter>("Chapter");
            LoadDataTable<DRSkin>("Skin");
            //预加载xml
            LoadXml("level");

            // 预加载图集
            LoadAtlas(Utility.Asset.GetUIAtlasAsset(SpriteAtlasNameConst.BaseAtlasName));
            LoadAtlas(Utility.Asset.GetUIAtlasAsset(SpriteAtlasNameConst.LevelIconAtlasName));
            LoadAtlas(Utility.Asset.GetObstacleAtlasAsset(SpriteAtlasNameConst.ObstacleAtlasName));
            LoadAtlas(Utility.Asset.GetSkinAtlasAsset(SpriteAtlasNameConst.SkinAtlasName));
        }

        private void LoadAtlas(string atlasPath)
        {
            // The flag key uses the full atlas path, the same string the success callback rebuilds
            // from the captured atlasPath.
            m_LoadedFlag.Add(string.Format("Atlas.{0}", atlasPath), false);
            GameEntry.Resource.LoadAsset(atlasPath, new LoadAssetCallbacks(
                (assetName, asset, duration, userData) =>
                {
                    m_LoadedFlag[string.Format("Atlas.{0}", atlasPath)] = true;
                    // The loaded asset is cast to SpriteAtlas and registered with
                    // GameAtalasResource under its path.
                    GameAtalasResource.Instance.AddAtlas(atlasPath, (UnityEngine.U2D.SpriteAtlas) asset);
                },
                (assetName, status, errorMessage, userData) =>
                {
                    // The flag is not set here, so a failed atlas keeps OnUpdate from advancing.
                    Log.Error("Can not load Atlas '{0}' from '{1}' with error message '{2}'.", atlasPath, assetName,
                        errorMessage);
                    Debug.Log(errorMessage);
                }));
        }

        private void LoadDataTable<T>(string dataTableName) where T : IDataRow
        {
            m_LoadedFlag.Add(string.Format("DataTable.{0}", dataTableName), false);
            // Passing this as user data lets the data table handlers ignore loads started by other
            // code.
            GameEntry.DataTable.LoadDataTable<T>(dataTableName, Utility.Asset.GetDataTableAsset(dataTableName), this);
        }

        private void LoadDictionary(string dictionaryName)
        {
        }

        private void LoadFont(string fontName)
        {
        }

        private void LoadXml(string xmlName)
        {
            // For the call LoadXml("level") the key is "level.level".
            m_LoadedFlag.Add(string.Format("level.{0}", xmlName), false);
            GameEntry.Resource.LoadAsset(Utility.Asset.GetBattleLevelDataAsset(xmlName),
                new LoadAssetCallbacks(
                    (assetName, asset, duration, userData) =>
                    {
                        var xml = new GameBattleXmlController();
                        // Parses the XML text into level data and replaces the shared levelDatas
                        // before marking the flag, so OnUpdate cannot advance until the data is in
                        // place.
                        BattleFramework.GameBattleResource.BattleResource.levelDatas =
                            xml.ReadLevelXmlDatas((TextAsset) asset);
                        m_LoadedFlag[string.Format("level.{0}", xmlName)] = true;
                    }, (assetName, status, errorMessage, userData) =>
                    {
                        Log.Error("Can not load font '{0}' from '{1}' with error message '{2}'.", xmlName, assetName,
                            errorMessage);
                    }));
        }


        private void OnLoadConfigSuccess(object sender, GameEventArgs e)
        {
            LoadConfigSuccessEventArgs ne = (LoadConfigSuccessEventArgs) e;
            // Only loads requested with this procedure as user data are counted.
            if (ne.UserData != this)
            {
                return;
            }

            // Assigning through the indexer adds the key if it is missing, so a config loaded with
            // this user data becomes one more flag that is already true.
            m_LoadedFlag[string.Format("Config.{0}", ne.ConfigName)] = true;
            Log.Info("Load config '{0}' OK.", ne.ConfigName);
        }

        private void OnLoadConfigFailure(object sender, GameEventArgs e)
        {
            LoadConfigFailureEventArgs ne = (LoadConfigFailureEventArgs) e;
            if (ne.UserData != this)
            {
                return;
            }

            Log.Error("Can not load config '{0}' from '{1}' with error message '{2}'.", ne.ConfigName,
                ne.ConfigAssetName, ne.ErrorMessage);
        }

        private void OnLoadDataTableSuccess(object sender, GameEventArgs e)
        {
            LoadDataTableSuccessEventArgs ne = (LoadDataTableSuccessEventArgs) e;
            if (ne.UserData != this)
            {
                return;
            }

            // For DataTableName "Levels" this sets "DataTable.Levels", the key that LoadDataTable
            // added.
            m_LoadedFlag[string.Format("DataTable.{0}", ne.DataTableName)] = true;
            Log.Info("Load data table '{0}' OK.", ne.DataTableName);
        }

        private void OnLoadDataTableFailure(object sender, GameEventArgs e)
        {
            LoadDataTableFailureEventArgs ne = (LoadDataTableFailureEventArgs) e;
            if (ne.UserData != this)
            {
                return;
            }

            // Only logs; the flag stays false, so the procedure stays in Preload.
            Log.Error("Can not load data table '{0}' from '{1}' with error message '{2}'.", ne.DataTableName,
                ne.DataTableAssetName, ne.ErrorMessage);
        }

        private void OnLoadDictionarySuccess(object sender, GameEventArgs e)
        {
            LoadDictionarySuccessEventArgs ne = (LoadDictionarySuccessEventArgs) e;
            if (ne.UserData != this)
            {
                return;
            }

            // As with config success, this adds the key if no dictionary load registered it first.
            m_LoadedFlag[string.Format("Dictionary.{0}", ne.DictionaryName)] = true;
            Log.Info("Load dictionary '{0}' OK.", ne.DictionaryName);
        }

        private void OnLoadDictionaryFailure(object sender, GameEventArgs e)
        {
            LoadDictionaryFailureEventArgs ne = (LoadDictionaryFailureEventArgs) e;
            if (ne.UserData != this)
            {
                return;
            }

            Log.Error("Can not load dictionary '{0}' from '{1}' with error message '{2}'.", ne.DictionaryName,
                ne.DictionaryAssetName, ne.ErrorMessage);
        }
    }
}
