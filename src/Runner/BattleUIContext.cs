/*
 * Pairs the name B_BattleUI with the UI_Form format for the battle screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class BattleUIContext:UIContext
    {
        public BattleUIContext() : base("B_BattleUI", UIContext.UIFormat.UI_Form)
        {
        }
    }

}
