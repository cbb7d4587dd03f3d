/*
 * uFrame kernel component whose UIInitializer field is filled by injection and hidden in the
 * Inspector; KernelLoaded only calls the base class.
 */
using uFrame.Kernel;
using uFrame.Services;
using uFrame.MVVM;
using UnityEngine;
using uFrame.IOC;


public class UIMVCComponent : uFrameComponent
{

    [Inject, HideInInspector]
    public UIInitializer GameInitializer;

    public override void KernelLoaded()
    {
        base.KernelLoaded();
    }
}
