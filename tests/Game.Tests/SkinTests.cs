/*
 * Plays the skin screen as a fresh user through PlayerRun scripts and checks the printed output.
 * Scripts are built from constants: WinLevel1 wins the first level by holding the screen, and
 * Earn20AndBuySkin2 adds the doubling video and buys the second item. After cuts the output into
 * one slice per click, so each assert sees only what followed one action. A second run on the same
 * folder acts as a restart.
 */
using Xunit;

namespace Game.Tests;

/// <summary>
/// The skin screen, played as a new user: stars come from winning level 1 (holding the screen)
/// and its doubling video; the box opens from the success screen or the start screen.
/// </summary>
public class SkinTests
{
    /// <summary>
    /// Path prefix of the items on the first page of the skin list, as it appears in output lines.
    /// </summary>
    const string Page1 = "U_SkinUI/Scroll/Page(Clone)/";
    /// <summary>
    /// The hold of 30 between touch down and touch up wins level 1. The last test shows this alone
    /// leaves 10 stars.
    /// </summary>
    const string WinLevel1 = "wait 5\nclick mStartButton\nwait 5\ntouch down\nwait 30\ntouch up\n";
    /// <summary>
    /// The video doubles the 10 stars to 20, exactly Item1's price. A show is taken both before and
    /// after Item1 is clicked.
    /// </summary>
    const string Earn20AndBuySkin2 = WinLevel1 + "click mVideoButton\nwait 3\nclick mSkinButton\nwait 2\nshow\n"
        + "click Page(Clone)/Item1\nwait 1\nshow\n";

    /// <summary>What was printed after the given player line, up to the next click.</summary>
    static string After(string output, string line)
    {
        // The player echoes each command with the full path of what it hit, so callers pass "click
        // U_SuccessUI/mSkinButton" where the script said "click mSkinButton". The trailing newline
        // keeps one command from matching a longer one that starts with it.
        int start = output.IndexOf("[player] " + line + "\n");
        Assert.True(start >= 0, "no '" + line + "' in:\n" + output);
        // The search starts inside the matched line, past its own "[player] ", so it finds the
        // next click after it.
        int end = output.IndexOf("[player] click", start + 1 + line.Length);
        // With no later click, the slice runs to the end of the output.
        return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
    }

    [Fact]
    public void AnAffordableSkinIsBoughtAndEquippedAndTheScreensFollow()
    {
        string dir = PlayerRun.NewDataDir();
        string output = PlayerRun.Run(Earn20AndBuySkin2 + "click mBackButton\nwait 1\nshow\nclick mHomeButton\nwait 5\nshow\nquit\n", dir);

        // The list as first opened: 20 stars and Item0 in use. Item1 at 20 is printed plain and
        // Item2 at 40 is marked red, so only a price above the balance gets red.
        string list = After(output, "click U_SuccessUI/mSkinButton");
        Assert.Contains("text U_SkinUI/mStarText \"20\"", list);
        Assert.Contains("text " + Page1 + "Item0/mStateText \"In use\"", list);
        // The newline right after the price shows that no " red" follows it.
        Assert.Contains("text " + Page1 + "Item1/mLayoutObj/mPriceText \"20\"\n", list);
        Assert.Contains("text " + Page1 + "Item2/mLayoutObj/mPriceText \"40\" red", list);

        // Buying Item1 spends 20, leaves 0 and equips the cat ball. The success screen beneath
        // picks up the new skin and count.
        string bought = After(output, "click " + Page1 + "Item1");
        Assert.Contains("star_consumed 20", bought);
        Assert.Contains("text U_SkinUI/mStarText \"0\"", bought);
        Assert.Contains("text " + Page1 + "Item1/mStateText \"In use\"", bought);
        Assert.Contains("text " + Page1 + "Item0/mStateText \"Owned\"", bought);
        Assert.Contains("image U_SuccessUI/mSkinImage P_Ball_02_cat", bought);
        Assert.Contains("text U_SuccessUI/mCoinText \"0\"", bought);

        // Back closes the skin form.
        Assert.DoesNotContain("form U_SkinUI", After(output, "click U_SkinUI/mBackButton"));
        string home = After(output, "click U_SuccessUI/mHomeButton");
        Assert.Contains("image U_StartUI/mSkinImage P_Ball_02_cat", home);
        Assert.Contains("text U_StartUI/mStarText \"0\"", home);
        Assert.DoesNotContain("[player] error", output);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void AfterARestartAnOwnedSkinIsEquippedAndTheNextBattleUsesIt()
    {
        string dir = PlayerRun.NewDataDir();
        PlayerRun.Run(Earn20AndBuySkin2 + "quit\n", dir);
        string output = PlayerRun.Run("wait 5\nshow\nclick mSkinButton\nwait 2\nshow\nclick Page(Clone)/Item0\nwait 1\nshow\n"
            + "click Page(Clone)/Item1\nwait 1\nclick mBackButton\nwait 1\nclick mStartButton\nwait 5\nshow\nquit\n", dir);

        // Before any click in the second run, the start screen already shows the bought skin. The
        // quit of the first run saved it.
        Assert.Contains("image U_StartUI/mSkinImage P_Ball_02_cat", output.Substring(0, output.IndexOf("[player] click")));
        string list = After(output, "click U_StartUI/mSkinButton");
        Assert.Contains("text U_SkinUI/mStarText \"0\"", list);
        Assert.Contains("text " + Page1 + "Item0/mStateText \"Owned\"", list);
        Assert.Contains("text " + Page1 + "Item1/mStateText \"In use\"", list);

        // Clicking an owned skin equips it and spends nothing.
        string equipped = After(output, "click " + Page1 + "Item0");
        Assert.Contains("text " + Page1 + "Item0/mStateText \"In use\"", equipped);
        Assert.Contains("text " + Page1 + "Item1/mStateText \"Owned\"", equipped);
        Assert.Contains("image U_StartUI/mSkinImage P_Ball_01_blue", equipped);
        Assert.DoesNotContain("star_consumed", equipped);

        // The later click on Item1 equipped the cat ball again, so the battle uses it and not the
        // blue one seen after the Item0 click.
        Assert.Contains("battle Battle_Running stars 0/3 ball P_Ball_02_cat", After(output, "click U_StartUI/mStartButton"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ASkinDearerThanTheBalanceCannotBeBought()
    {
        string dir = PlayerRun.NewDataDir();
        // No video here, so the 10 stars fall short of Item1's 20.
        string output = PlayerRun.Run(WinLevel1 + "click mSkinButton\nwait 2\nclick Page(Clone)/Item1\nwait 1\nshow\nquit\n", dir);

        string after = After(output, "click " + Page1 + "Item1");
        Assert.Contains("text U_SkinUI/mStarText \"10\"", after);
        Assert.Contains("text " + Page1 + "Item1/mLayoutObj/mPriceText \"20\" red", after);
        Assert.Contains("text " + Page1 + "Item0/mStateText \"In use\"", after);
        Assert.Contains("image U_SuccessUI/mSkinImage P_Ball_01_blue", after);
        // Checked over the whole output, not just the slice.
        Assert.DoesNotContain("star_consumed", output);
        Directory.Delete(dir, true);
    }
}
