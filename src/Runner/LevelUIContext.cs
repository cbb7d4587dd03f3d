/*
 * Pairs the name U_LevelUI with the UI_Form format for the level screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class LevelUIContext:UIContext
    {
        public LevelUIContext() : base("U_LevelUI", UIContext.UIFormat.UI_Form)
        {
        }
    }

}
