using System;
using System.Collections.Generic;
using Runner;
using UI.MVCFramework;
using uFrame.Kernel;

/// <summary>
/// Kernel service that builds the UI's model/controller pairs before any view is loaded. Each
/// model is set up before its controller, whose constructor subscribes to the model.
/// </summary>
public class UIInitializer : SystemServiceMonoBehavior
{
    private readonly List<ControllerBase> controllers = new List<ControllerBase>();

    public override void Setup()
    {
        base.Setup();
        Add(new StartModel(), m => new StartController(m));
        Add(new ChapterModel(), m => new ChapterController(m));
        Add(new LevelModel(), m => new LevelController(m));
        Add(new SettingModel(), m => new SettingController(m));
        Add(new SkinModel(), m => new SkinController(m));
        Add(new BattleModel(), m => new BattleController(m));
        Add(new BattleFailureModel(), m => new BattleFailureController(m));
        Add(new BattleSuccessModel(), m => new BattleSuccessController(m));
        Add(new PauseModel(), m => new PauseController(m));
    }

    private void Add<TModel>(TModel model, Func<TModel, ControllerBase> create) where TModel : ModelBase
    {
        model.Setup();
        ControllerBase controller = create(model);
        controller.Setup();
        controllers.Add(controller);
    }
}
