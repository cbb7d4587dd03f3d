/*
 * Pairs the name U_FailureUI with the UI_Message format for the failure screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class BattleFailureUIContext:UIContext
    {
        public BattleFailureUIContext() : base("U_FailureUI", UIContext.UIFormat.UI_Message)
        {
        }
    }

}
