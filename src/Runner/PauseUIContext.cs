/*
 * Pairs the name U_PauseUI with the UI_Message format for the pause screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class PauseUIContext:UIContext
    {
        public PauseUIContext() : base("U_PauseUI", UIContext.UIFormat.UI_Message)
        {
        }
    }

}
