/*
 * Boots a new data folder to the start screen twice. The first boot shows the defaults (zero
 * stars, the blue ball and the four buttons) and reports reg_newdevice. The second boot on the
 * same folder does not report it, so the first run left a save behind.
 */
using Xunit;

namespace Game.Tests;

public class StartTests
{
    [Fact]
    public void BootsToTheStartScreenAndFindsTheSaveOnTheNextStart()
    {
        string dir = PlayerRun.NewDataDir();
        string first = PlayerRun.Run("wait 5\nshow\nquit\n", dir);

        Assert.Contains("form U_StartUI", first);
        Assert.Contains("text U_StartUI/mStarText \"0\"", first);
        Assert.Contains("image U_StartUI/mSkinImage P_Ball_01_blue", first);
        foreach (string button in new[] { "mStartButton", "mLevelButton", "mSettingButton", "mSkinButton" })
        {
            Assert.Contains("button U_StartUI/" + button, first);
        }
        Assert.Contains("reg_newdevice", first);
        Assert.DoesNotContain("sendException", first);
        Assert.DoesNotContain("[player] error", first);

        string second = PlayerRun.Run("wait 5\nshow\nquit\n", dir);
        Assert.Contains("form U_StartUI", second);
        Assert.DoesNotContain("reg_newdevice", second);
        Directory.Delete(dir, true);
    }
}
