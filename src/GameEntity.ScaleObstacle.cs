public sealed partial class GameEntity {

    public ScaleObstacleComponent scaleObstacle { get { return (ScaleObstacleComponent)GetComponent(GameComponentsLookup.ScaleObstacle); } }
    public bool hasScaleObstacle { get { return HasComponent(GameComponentsLookup.ScaleObstacle); } }

    /// <summary>
    /// Takes three Vector2 scales in the order InitScale, CurrentScale, TargetScale, then OpenSpeed
    /// and CloseSpeed as floats, and IsMax. Neighbours of the same type can be swapped without a
    /// compiler error.
    /// </summary>
    public void AddScaleObstacle(UnityEngine.Vector2 newInitScale, UnityEngine.Vector2 newCurrentScale, UnityEngine.Vector2 newTargetScale, float newOpenSpeed, float newCloseSpeed, bool newIsMax) {
        var index = GameComponentsLookup.ScaleObstacle;
        // All six fields are written before attaching, because CreateComponent may return a pooled
        // component still holding another entity's scales.
        var component = (ScaleObstacleComponent)CreateComponent(index, typeof(ScaleObstacleComponent));
        component.InitScale = newInitScale;
        component.CurrentScale = newCurrentScale;
        component.TargetScale = newTargetScale;
        component.OpenSpeed = newOpenSpeed;
        component.CloseSpeed = newCloseSpeed;
        component.IsMax = newIsMax;
        AddComponent(index, component);
    }

    /// <summary>
    /// Swaps the whole component, so updating CurrentScale alone means passing the other five from
    /// scaleObstacle. Entitas adds the component when absent and raises the replaced event
    /// otherwise.
    /// </summary>
    public void ReplaceScaleObstacle(UnityEngine.Vector2 newInitScale, UnityEngine.Vector2 newCurrentScale, UnityEngine.Vector2 newTargetScale, float newOpenSpeed, float newCloseSpeed, bool newIsMax) {
        var index = GameComponentsLookup.ScaleObstacle;
        var component = (ScaleObstacleComponent)CreateComponent(index, typeof(ScaleObstacleComponent));
        component.InitScale = newInitScale;
        component.CurrentScale = newCurrentScale;
        component.TargetScale = newTargetScale;
        component.OpenSpeed = newOpenSpeed;
        component.CloseSpeed = newCloseSpeed;
        component.IsMax = newIsMax;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails in Entitas when the component is absent.
    /// </summary>
    public void RemoveScaleObstacle() {
        RemoveComponent(GameComponentsLookup.ScaleObstacle);
    }
}
