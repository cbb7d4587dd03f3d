/*
 * Pairs the name U_StartUI with the UI_Form format for the start screen.
 */
using Game;
using UnityEngine;

public class StartUIContext:UIContext
{
    public StartUIContext() : base("U_StartUI", UIContext.UIFormat.UI_Form)
    {
    }
}
