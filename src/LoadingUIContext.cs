/*
 * Pairs the name U_LoadingUI with the Loading_Form format for the loading screen.
 */
using Game;
using UnityEngine;

public class LoadingUIContext:UIContext
{
    public LoadingUIContext() : base("U_LoadingUI", UIContext.UIFormat.Loading_Form)
    {
    }
}
