/*
 * Initial, current and target 2D scale with open and close speeds and a reached-maximum flag;
 * changes raise Self events.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
[Event(EventTarget.Self)]
public class ScaleObstacleComponent : IComponent {
    public Vector2 InitScale;
    public Vector2 CurrentScale;
    public Vector2 TargetScale;
    public float OpenSpeed;
    public float CloseSpeed;
    public bool IsMax;
}
