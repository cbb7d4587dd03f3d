/*
 * Pairs the name U_SkinUI with the UI_Message format for the skin screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class SkinUIContext:UIContext
    {
        public SkinUIContext() : base("U_SkinUI", UIContext.UIFormat.UI_Message)
        {
        }
    }

}
