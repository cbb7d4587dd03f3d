/*
 * Pairs the name U_SuccessUI with the UI_Form format for the success screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class BattleSuccessUIContext:UIContext
    {
        public BattleSuccessUIContext() : base("U_SuccessUI", UIContext.UIFormat.UI_Form)
        {
        }
    }

}
