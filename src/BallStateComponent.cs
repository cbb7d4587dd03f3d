using Entitas;
using Entitas.CodeGeneration.Attributes;

// ball的状态
[Game]
[Event(EventTarget.Self)]
public class BallStateComponent : IComponent
{
    /// <summary>
    /// Per-ball state flags.
    /// </summary>
    public bool Die; //生命状态
    public bool End; //结束状态
    public bool Invincible; //无敌状态
    public bool GoAfter; //冲刺状态
}
