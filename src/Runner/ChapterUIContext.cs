/*
 * Pairs the name U_ChapterUI with the UI_Form format for the chapter screen.
 */
using Game;
using UnityEngine;

namespace Runner
{
    public class ChapterUIContext:UIContext
    {
        public ChapterUIContext() : base("U_ChapterUI", UIContext.UIFormat.UI_Form)
        {
        }
    }

}
