/*
 * Runs one battle as an Entitas ECS loop inside a Unity behaviour. StartBattle sets up services
 * and systems, subscribes to UI state events and puts the shared game info into Battle_Running.
 * Each frame Update polls input and, by battle state, steps the systems, pauses time or tears
 * everything down; UI events only change that state, so all work happens in Update. Quitting goes
 * through Battle_None, which cleans up, unsubscribes, tears the systems down and destroys this
 * object, whose OnDestroy then releases the services.
 */
using System;
using Entitas;
using Game;
using GameFramework.Event;
using UnityEngine;

public class BattleGame : BaseGame
{
    private Contexts _contexts;

    private bool _isFirstUpdate = false;
    private IResourceService _resourceService;

    private Systems _systems;
    private ITimeService _timeService;

    /// <summary>
    /// 关卡id
    /// </summary>
    [HideInInspector] public int level = 0;

    [HideInInspector] public string map = string.Empty;

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Services are initialized before the systems are built, and the time and resource services
    /// are read only after InitServices has run; the level must be set before the data table lookup
    /// below.
    /// </summary>
    public void StartBattle(int levelId)
    {
        _isFirstUpdate = false;
        level = levelId;
        InitServices();
        InitSystem();
        Game.GameEntry.Event.Subscribe(GameUIToBattleStateArgs.EventId, OnUIMessage);
        // Overrides the Battle_Init set in InitSystem, so the first Update already sees
        // Battle_Running.
        _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Running);
        _timeService = Services.Singleton.TimeService;
        _resourceService = Services.Singleton.ResourceService;

        // Map name of this level's row; the quit path passes it to RemoveAsset.
        map = GameEntry.DataTable.GetDataTable<Runner.DRLevels>().GetDataRow(level).map;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        // Nothing runs until StartBattle sets a non-zero level, so a level id of 0 keeps the
        // battle idle.
        if (level == 0) return;
        Services.Singleton.InputService.Update();

        switch (_contexts.gameInfo.battleState.Value)
        {
            case BattleConst.BattleState.Battle_Init:
                if (_isFirstUpdate)
                {
                    _isFirstUpdate = false;
                    UpdateSystem();
                    _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Running);
                }

                break;
            case BattleConst.BattleState.Battle_Relive:
                UpdateSystem();
                break;
            case BattleConst.BattleState.Battle_Running:
                // Coming back from Pause the speed is 0, so it is put back to 1; a speed above 0
                // set elsewhere is left as it is.
                if (_timeService.GetTimeSpeed() <= 0f)
                    _timeService.SetTimeSpeed(1f);
                UpdateSystem();
                break;
            case BattleConst.BattleState.Battle_Pause:
                // Set on every paused frame and the systems are not stepped, so the battle stays
                // frozen until a UI event changes the state.
                _timeService.SetTimeSpeed(0);
                break;
            case BattleConst.BattleState.Battle_PreEnd:
                UpdateSystem();
                break;
            case BattleConst.BattleState.Battle_Win:
                UpdateSystem();
                // Win runs exactly one more system step before the state becomes End, where Update
                // does nothing.
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_End);
                break;
            case BattleConst.BattleState.Battle_WaitRelive:
                UpdateSystem();
                break;
            case BattleConst.BattleState.Battle_End:
                break;
            case BattleConst.BattleState.Battle_None:
                // Raises the clean flag on the game context and runs one last step so systems see
                // it before they are torn down.
                _contexts.game.isClean = true;
                UpdateSystem();
                if (_timeService.GetTimeSpeed() <= 0f)
                    _timeService.SetTimeSpeed(1f);
                // Time speed is restored and the map asset removed while the services still exist;
                // they are released later in OnDestroy.
                _resourceService.RemoveAsset(map);
                BattleEnd();
                // Unity destroys the object at the end of the frame, so the state change below
                // still runs.
                Destroy(gameObject);
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_End);
                UnityGameFramework.Runtime.Log.Debug("----------ecs clean done----------");
                break;
        }
    }

    private void OnUIMessage(object sender, GameEventArgs e)
    {
        // The cast relies on this handler being subscribed only to
        // GameUIToBattleStateArgs.EventId.
        GameUIToBattleStateArgs args = (GameUIToBattleStateArgs) e;
        switch (args.State)
        {
            case BattleConst.BridgeState.UIStart:
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Running);
                break;

            case BattleConst.BridgeState.UIPause:
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Pause);
                break;
            case BattleConst.BridgeState.UIResume:
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Running);
                break;
            case BattleConst.BridgeState.UIRelive:
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Relive);
                break;
            case BattleConst.BridgeState.UIQuit:
                UnityGameFramework.Runtime.Log.Debug("----------get UIQuit----------");
                // Only requests the quit; the teardown happens in the next Update under
                // Battle_None.
                _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_None);
                break;
            case BattleConst.BridgeState.UIPreQuit:
            
                break;
        }
    }

    /// <summary>
    /// Services are released here, after BattleEnd, so Destroy in the quit path also frees them.
    /// A battle destroyed without the quit path (its systems still set) unsubscribes here.
    /// </summary>
    private void OnDestroy()
    {
        if (_systems != null)
            Game.GameEntry.Event.Unsubscribe(GameUIToBattleStateArgs.EventId, OnUIMessage);
        CleanServices();
    }

    /// <summary>
    /// ecs系统构建，分别创建实体数据Contexts，添加各种逻辑的system
    /// </summary>
    private void InitSystem()
    {
        // Entitas's shared contexts instance, so game info state carries over between battles
        // unless it is replaced.
        _contexts = Contexts.sharedInstance;
        _systems = new BattleSystems(this);
        // 初始化系统
        _systems.Initialize();
        // 将数据中心设置为初始化状态
        _contexts.gameInfo.ReplaceBattleState(BattleConst.BattleState.Battle_Init);
    }

    private void BattleEnd()
    {
        Game.GameEntry.Event.Unsubscribe(GameUIToBattleStateArgs.EventId, OnUIMessage);
        CleanSystem();
    }

    /// <summary>
    /// ecs systems的更新，每帧调用，不同组系统的更新
    /// </summary>
    private void UpdateSystem()
    {
        // Cleanup systems run after all execute systems in the same step.
        _systems.Execute();
        _systems.Cleanup();
    }

    private void CleanSystem()
    {
        // Reactive systems stop collecting before TearDown, and nulling _systems tells OnDestroy
        // that the unsubscribe already happened.
        _systems.DeactivateReactiveSystems();
        _systems.TearDown();
        _systems = null;
    }

    /// <summary>
    /// 初始化游戏中管理对象
    /// </summary>
    private void InitServices()
    {
        Services.Singleton.Initialize(this);
    }
    
    /// <summary>
    /// 清理游戏中管理对象
    /// </summary>
    private void CleanServices()
    {
        Services.Singleton.Destory();
    }
}
