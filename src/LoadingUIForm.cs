/*
 * Shows a loading screen that preloads what the next procedure needs, then fires a
 * GameChangeProcedureEventArgs with the target state and data taken from LoadingParam. OnShowUI
 * closes other windows, clears the pending tags and picks a preload path by procedure. Login
 * queues the main UI contexts and waits for a preload-UI event. Main unloads battle levels. Battle
 * queues the level map plus the battle and effect prefabs and starts an asset preload. Each
 * pending step is a tag in loadingTags, and OnUpdate fires the change once the state is Complete
 * and every tag has been removed.
 */
using DG.Tweening;
using Game;
using GameFramework.Event;
using System;
using System.Collections.Generic;
using Runner;
using UnityEngine;
using BattleFramework;
using static BattleFramework.GameBattleResource;
using UnityEngine.UI;

/// <summary>
/// Carries the procedure to switch to after loading, along with the data forwarded with that
/// switch.
/// </summary>
public class LoadingParam
{
    public ProcedureState procedureState;
    public System.Object userData;

    public LoadingParam(ProcedureState state, object _data)
    {
        procedureState = state;
        userData = _data;
    }
}

public class LoadingUIForm:UGuiFormLogic
{
    private const string loadingUITag = "ui";
    private const string loadingBattleTag = "battle";

    /// <summary>
    /// None marks that the change event has already been fired, so OnUpdate does not fire it again.
    /// </summary>
    private enum LoadingState
    {
        None,
        Start,
        Loading,
        Complete
    }

    private readonly float _loadingTime;
    private LoadingParam _loadingParam;
    
    public Image mSkinImage;

    private LoadingState state;
    private WaitForEndOfFrame waitFrame;
    private WaitForSecondsRealtime waitUnloadTimes;
    
    private readonly string[] battlePrefabs=new[]
    {
       BattleConst.PrefebBattleNode,
        BattleConst.PrefebBall001,
        BattleConst.PrefebBall002,
        BattleConst.PrefebBall003,
        BattleConst.PrefebBall004,
        BattleConst.PrefebBall005,
        BattleConst.PrefebBall006,
        BattleConst.PrefebBall007,
        BattleConst.PrefebBall008,
        BattleConst.PrefebBall009,
        BattleConst.PrefebBall010,
        BattleConst.PrefebBall011,
        BattleConst.PrefebBall012,
        BattleConst.PrebebBG,
        BattleConst.PrefebObstacle10101,
        BattleConst.PrefebObstacle10103,
        BattleConst.PrefebObstacle10105,
        BattleConst.PrefebObstacle10107,
        BattleConst.PrefebObstacle10109,
        BattleConst.PrefebObstacle10111,
        BattleConst.PrefebObstacle10201,
        BattleConst.PrefebObstacle10301,
        BattleConst.PrefebObstacle10302,
        BattleConst.PrefebObstacle10401,
        BattleConst.PrefebObstacle10501,
        BattleConst.PrefebObstacle10601,
        BattleConst.PrefebObstacle10602,
        BattleConst.PrefebObstacle10701,
        BattleConst.PrefebObstacle10801,
        BattleConst.PrefebObstacle10901,
        BattleConst.PrefebObstacle11101,
        BattleConst.PrefebObstacle11201,
        BattleConst.PrefebObstacle11301,
        BattleConst.PrefebObstacle11401,
        BattleConst.PrefebObstacle51001,
        BattleConst.PrefebObstacle99999,
        BattleConst.PrefebObstacle998,
        BattleConst.PrefebObstacle999
    };
    private readonly string[] effectPrefabs = new[]
    {
        BattleConst.PrefebDestroyEffect,
        BattleConst.PrefebEndEffect,
        BattleConst.PrefebStarEffect,
        BattleConst.PrefebBossHurtEffect
    };
    /// <summary>
    /// Pending-work tags: a tag is added when a preload starts and removed by its completion
    /// handler, and the procedure change waits until this list is empty.
    /// </summary>
    private readonly List<string> loadingTags=new List<string>();
    /// <summary>
    /// The ten contexts handed to WindowManager as preload tags on the Login path.
    /// </summary>
    private readonly UIContext[] mainUIPrefabs = new UIContext[]
    {
        new StartUIContext(),
        new SettingUIContext(),
        new ChapterUIContext(),
        new BattleUIContext(),
        new PauseUIContext(),
        new BattleFailureUIContext(),
        new BattleSuccessUIContext(),
        new LevelUIContext(),
        new SkinUIContext(),
        new WinUIContext()
    };

    private string LevelXmlPath;
    private float mProgress;
    
    public LoadingUIForm()
    {
    }

    protected override void OnInit(object userData)
    {
        base.OnInit(userData);
        
        waitFrame = new WaitForEndOfFrame();
        waitUnloadTimes = new WaitForSecondsRealtime(0.1f);
    }
    protected override void OnOpen(object userData)
    {
        base.OnOpen(userData);
        
        // When userData is null, the LoadingParam from the previous open is kept.
        if (userData != null)
        {
            WindowData data = userData as WindowData;
            // If UserData is not a LoadingParam, _loadingParam is null and LoadingResource loads
            // nothing, so the form stays in Start.
            _loadingParam = data.UserData as LoadingParam;
        }
        // Shows the icon of the current skin, looked up in the DRSkin table, taken from the skin
        // atlas.
        DRSkin drSkin = GameEntry.DataTable.GetDataTable<DRSkin>().GetDataRow(Game.Logic.Skin.CurrentSkin);
        mSkinImage.sprite= GameAtalasResource.Instance.GetSprite(Utility.Asset.GetSkinAtlasAsset(SpriteAtlasNameConst.SkinAtlasName), drSkin.icon);


        // Unsubscribed in OnClose; the handler removes the UI tag when UI preloading reports back.
        GameEntry.Event.Subscribe(GamePreloadUIEventArgs.EventId,OnPreloadUIMessage);
    }
    private float startLoadingTime;
    public override void OnShowUI(object userData)
    {
        base.OnShowUI(userData);
        WindowManager.Instance.TemporaryCloseAll();
        

        // Clearing first keeps a tag left over from an earlier show from blocking completion.
        loadingTags.Clear();
        LoadingResource();


    }

    private void LoadingResource()
    {
        state = LoadingState.Start;
        
        if (_loadingParam != null)
        {
            startLoadingTime = Time.realtimeSinceStartup;


            // Procedure states not listed here leave the state at Start, so no change event ever
            // fires.
            switch (_loadingParam.procedureState)
            {
                case ProcedureState.Login:
                    PreloadUI();
                    break;
                case ProcedureState.Main:
                    PreloadMain();
                    break;
                case ProcedureState.Battle:
                    PreloadBattle();
                    // PreloadBattle must run first. It queues the assets and sets Loading before
                    // the preload starts, so a completion callback that sets Complete is not
                    // overwritten.
                    BattleResource.StartPreLoadAsset(OnPreloadProgress,OnPreloadComplete);
                    break;
            }
        }
    }


    protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
    {
        base.OnUpdate(elapseSeconds, realElapseSeconds);
        
        if (state == LoadingState.Start)
        {
            return;
        }
        else if (state == LoadingState.Loading)
        {
            return;
        }
        else if (state == LoadingState.Complete &&
            loadingTags.Count == 0)
        {
            // Resetting to None before firing makes the event fire only once per load.
            state = LoadingState.None;
            GameEntry.Event.Fire(this, new GameChangeProcedureEventArgs(_loadingParam.procedureState, _loadingParam.userData));
        }
    }

    private void PreloadUI()
    {
        // This tag stays until OnPreloadUIMessage removes it, so setting Complete alone does not
        // yet fire the change.
        loadingTags.Add(loadingUITag);
        for (int i = 0; i < mainUIPrefabs.Length; i++)
        {
            WindowManager.Instance.AddPreloadTag(mainUIPrefabs[i]);
        }
        WindowManager.Instance.StartPreloadUI();
        state = LoadingState.Complete;
    }

    private void PreloadMain()
    {
        // Main adds no tag and becomes Complete at once, so the change fires on the next OnUpdate.
        BattleResource.UnloadAllLevel();

        state = LoadingState.Complete;
    }
    
    private void PreloadBattle()
    {
        loadingTags.Add(loadingBattleTag);

        // userData must be a boxed int level id here; any other type makes the unboxing cast throw
        // InvalidCastException.
        DRLevels drLevels=GameEntry.DataTable.GetDataTable<DRLevels>().GetDataRow((int)_loadingParam.userData);

        BattleResource.AddPreloadAsset(Utility.Asset.GetMapPrefabAsset(drLevels.map));
        for (int i = 0; i < battlePrefabs.Length;i++)
        {
            BattleResource.AddPreloadAsset(Utility.Asset.GetBattlePrefabAsset(battlePrefabs[i]));
        }
        for (int i = 0; i < effectPrefabs.Length;i++)
        {
            BattleResource.AddPreloadAsset(Utility.Asset.GetEffectPrefabAsset(effectPrefabs[i]));
        }
        // Loading makes OnUpdate wait until OnPreloadComplete sets Complete.
        state = LoadingState.Loading;
    }

    private void OnPreloadProgress(float progress)
    {
        mProgress = progress;
    }

    private void OnPreloadComplete()
    {
        mProgress = 1f;
        // Removing the battle tag empties the list on the Battle path, which lets OnUpdate fire
        // the change.
        state = LoadingState.Complete;
        loadingTags.Remove(loadingBattleTag);
    }


    protected override void OnClose(object userData)
    {
        base.OnClose(userData);
        GameEntry.Event.Unsubscribe(GamePreloadUIEventArgs.EventId, OnPreloadUIMessage);
        // Resets progress so a later open starts from zero.
        mProgress = 0f;
    }

    private void OnPreloadUIMessage(object sender,GameEventArgs e)
    {
        loadingTags.Remove(loadingUITag);
    }

}
