using Xunit;

namespace Game.Tests;

public class WindowTests
{
    [Fact]
    public void PushShowsTheChapterFormAndItsControllerFillsItOnOpen()
    {
        // Start screen → Levels: ProcedureMain pushes the preloaded chapter form.
        string output = PlayerRun.Run("wait 5\nclick mLevelButton\nwait 3\nshow\nclick mSettingButton\nquit\n", PlayerRun.NewDataDir());

        Assert.Contains("form U_ChapterUI", output);
        // Written only by ChapterController on the view's open event.
        Assert.Contains("text U_ChapterUI/mStarText \"0\"", output);
        Assert.Contains("text U_ChapterUI/Scroll/Cell(Clone)/mChapterText \"1 - 5\"", output);
        // The push hid the start form.
        Assert.DoesNotContain("form U_StartUI", output);
        Assert.Contains("[player] no button to click: mSettingButton", output);
    }
}
