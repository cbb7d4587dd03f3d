/*
 * Event payload that carries a battle state and a success flag, both set once in the constructor
 * as public fields. Its id is the type's hash code, which every instance shares.
 */
using GameFramework.Resource;
using UnityEngine;

/// <summary>
/// 战车到UI
/// </summary>
public class BattleToUIStateArgs : GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(BattleToUIStateArgs).GetHashCode();
    public BattleConst.BattleState State;
    public bool Success;
    public BattleToUIStateArgs(BattleConst.BattleState state, bool success)
    {
        State = state;
        Success = success;
    }
    public override void Clear()
    {
    }

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

}
