/*
 * Unique battle state on the GameInfo context that BattleGame switches on each frame; replacing it
 * raises a Self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameInfo]
[Unique]
[Event(EventTarget.Self)]
public class BattleStateComponent : IComponent
{
    public BattleConst.BattleState Value;
}
