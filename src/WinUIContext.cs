/*
 * Pairs the name U_WinUI with the UI_Message format for the win screen.
 */
using Game;
using UnityEngine;

public class WinUIContext:UIContext
{
    public WinUIContext() : base("U_WinUI", UIContext.UIFormat.UI_Message)
    {
    }
}
