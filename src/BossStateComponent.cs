using Entitas;
using Entitas.CodeGeneration.Attributes;

//BOSS状态
[Game]
[Event(EventTarget.Self)]
public class BossStateComponent : IComponent
{
    /// <summary>
    /// 0 idle, 1 active.
    /// </summary>
    public int State; //状态 0闲置状态，1开启状态，
    public int RageParame; //BOSS发怒参数索引
    public bool Die; //已经死亡
    public bool Rage; //发怒
}
