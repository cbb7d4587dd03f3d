/*
 * Two event payloads pass data between battle and UI. One carries the number of stars collected
 * from the battle to the UI. The other carries a BridgeState from the UI to the battle. Each type
 * has its own id taken from its type's hash code.
 */
using GameFramework.Resource;
using UnityEngine;
/// <summary>
/// 收集了几个星星
/// </summary>
public class GameBattleToUIStarNumberEventArgs : GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(GameBattleToUIStarNumberEventArgs).GetHashCode();
    public int StarNumber;
    public GameBattleToUIStarNumberEventArgs(int number)
    {
        StarNumber = number;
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
/// <summary>
/// 战斗UI到战车状态
/// </summary>
public class GameUIToBattleStateArgs:GameFramework.Event.GameEventArgs
{
    public static readonly int EventId = typeof(GameUIToBattleStateArgs).GetHashCode();
    /// <summary>
    /// The state is a public field set once in the constructor; Clear does not reset it.
    /// </summary>
    public BattleConst.BridgeState State;
    public GameUIToBattleStateArgs(BattleConst.BridgeState state)
    {
        State = state;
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
