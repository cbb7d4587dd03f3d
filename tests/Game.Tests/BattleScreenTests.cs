/*
 * Runs the player through PlayerRun.Run with a script of wait, touch, click and show commands on a
 * fresh data directory. It cuts the printed output into per-click sections with After and checks
 * what each section holds: open forms, buttons and texts, battle states, event payloads and [sdk]
 * calls. Scripts name buttons briefly, but the output prints them by form path, and After searches
 * for that path. One test runs the player twice on one directory to check that saved progress and
 * coins carry over.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests;

/// <summary>
/// The dialogs around a battle, played through the player: pause, failure and relive, win and
/// success. Level 1, 3, 4 and 5 are won by holding the screen; level 2 kills a held ball.
/// </summary>
public class BattleScreenTests
{
    /// <summary>
    /// Clicks start after the start screen has had five seconds, then gives the battle five more;
    /// all scripts but one second run begin with it.
    /// </summary>
    const string Start = "wait 5\nclick mStartButton\nwait 5\n";
    const string WinHeld = "touch down\nwait 12\ntouch up\n";

    /// <summary>What the player printed from the click on BUTTON (its n-th click) to the next click.</summary>
    static string After(string output, string button, int n = 1)
    {
        // Each search starts one past the previous hit, so n = 3 finds the third click on the
        // button.
        int at = -1;
        for (int i = 0; i < n; i++)
        {
            at = output.IndexOf("[player] click " + button, at + 1, StringComparison.Ordinal);
            Assert.True(at >= 0, "no click on " + button + " in:\n" + output);
        }
        // The section ends at the next click on any button, or at the end of the output, so it
        // holds everything printed between two clicks.
        int end = output.IndexOf("[player] click", at + 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }

    static string[] BattleLines(string section)
    {
        // Multiline anchors ^ and $ at each line; $ stops before \n but not before \r, so Trim
        // drops a trailing \r.
        return Regex.Matches(section, "^battle .*$", RegexOptions.Multiline).Select(m => m.Value.Trim()).ToArray();
    }

    [Fact]
    public void PauseStopsTheBattleThenContinuesRestartsOrLeaves()
    {
        string dir = PlayerRun.NewDataDir();
        string output = PlayerRun.Run(Start + "touch down\nwait 1\nclick mPauseButton\nwait 1\nshow\nwait 3\nshow\n"
            + "click mContinueButton\nwait 1\nshow\nclick mPauseButton\nwait 1\nclick mRestartButton\ntouch up\nwait 5\nshow\n"
            + "click mPauseButton\nwait 1\nclick mLevelsButton\nwait 5\nshow\nquit\n", dir);

        string paused = After(output, "B_BattleUI/mPauseButton");
        Assert.Contains("form U_PauseUI", paused);
        string[] states = BattleLines(paused);
        // Each of the two shows made 3 s apart while paused prints one battle line, and identical
        // lines mean the battle did not advance.
        Assert.Equal(2, states.Length);
        Assert.StartsWith("battle Battle_Pause", states[0]);
        Assert.Equal(states[0], states[1]);

        string resumed = After(output, "U_PauseUI/mContinueButton");
        Assert.DoesNotContain("form U_PauseUI", resumed);
        Assert.Contains("battle Battle_Running", resumed);

        string restarted = After(output, "U_PauseUI/mRestartButton");
        // Restart is reported with the level and restart-pause, and the HUD is back at level 1
        // with no stars.
        Assert.Contains("{\"level\":1,\"to\":\"restart-pause\"}", restarted);
        Assert.Contains("text B_BattleUI/mLevelText \"Level 1\"", restarted);
        Assert.Contains("text B_BattleUI/mStarText \"0/3\"", restarted);

        string left = After(output, "U_PauseUI/mLevelsButton");
        Assert.Contains("{\"level\":1,\"to\":\"close-pause\"}", left);
        Assert.Contains("form U_ChapterUI", left);
        Assert.DoesNotContain("form B_BattleUI", left);
        Assert.DoesNotContain("[player] error", output);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FailureRefusesPauseRestartsLeavesAndRelivesAfterTheVideo()
    {
        string dir = PlayerRun.NewDataDir();
        // Next after clearing level 1 leads to level 2, where a 5 s hold dies. The failure dialog
        // is then restarted, then left, then relived after Home and Start lead back to level 2.
        string output = PlayerRun.Run(Start + WinHeld + "click mNextButton\nwait 5\ntouch down\nwait 5\nshow\n"
            + "click mPauseButton\nwait 1\nshow\ntouch up\nclick mRestartButton\nwait 5\nshow\ntouch down\nwait 5\nclick mLevelButton\nwait 5\nshow\n"
            + "touch up\nclick mHomeButton\nwait 3\nclick mStartButton\nwait 5\ntouch down\nwait 5\nclick mReliveButton\nwait 2\nshow\nquit\n", dir);

        string died = After(output, "U_SuccessUI/mNextButton");
        Assert.Contains("form U_FailureUI\n  button U_FailureUI/mReliveButton", died);
        Assert.Contains("battle Battle_WaitRelive", died);

        string refused = After(output, "B_BattleUI/mPauseButton");
        Assert.DoesNotContain("form U_PauseUI", refused);
        Assert.Contains("form U_FailureUI", refused);

        string restarted = After(output, "U_FailureUI/mRestartButton");
        Assert.Contains("{\"level\":2,\"to\":\"restart-fail\"}", restarted);
        Assert.Contains("text B_BattleUI/mLevelText \"Level 2\"", restarted);
        Assert.DoesNotContain("form U_FailureUI", restarted);

        string left = After(output, "U_FailureUI/mLevelButton");
        Assert.Contains("{\"level\":2,\"to\":\"close-fail\"}", left);
        Assert.Contains("form U_ChapterUI", left);

        string relived = After(output, "U_FailureUI/mReliveButton");
        Assert.Contains("[sdk] showRewardAd", relived);
        Assert.Contains("[sdk] sendEvent play_rewardvideo {\"level\":2,\"from\":\"revive\"}", relived);
        Assert.DoesNotContain("form U_FailureUI", relived);
        Assert.Contains("battle Battle_Running", relived);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void WinOpensSuccessThatCreditsOnceAndIsStillThereAfterARestart()
    {
        string dir = PlayerRun.NewDataDir();
        // A 7.2 s hold clears level 1 and U_WinUI shows; two seconds later the success dialog is
        // up, and the pause click opens no pause dialog.
        string first = PlayerRun.Run(Start + "touch down\nwait 7.2\nshow\nclick mPauseButton\nwait 2\nshow\n"
            + "touch up\nclick mVideoButton\nwait 2\nshow\nclick mRetryButton\nwait 5\n" + WinHeld + "show\nquit\n", dir);

        string won = After(first, "U_StartUI/mStartButton");
        Assert.Contains("form U_WinUI", won);
        string refused = After(first, "B_BattleUI/mPauseButton");
        Assert.DoesNotContain("form U_PauseUI", refused);
        Assert.Contains("form U_SuccessUI", refused);
        Assert.Contains("text U_SuccessUI/mFirstCompleteObj \"First clear\"", refused);
        // The first clear shows 10 stars and 10 coins and offers the video at x2.
        Assert.Contains("text U_SuccessUI/mStarText \"10\"", refused);
        Assert.Contains("text U_SuccessUI/mCoinText \"10\"", refused);
        Assert.Contains("text U_SuccessUI/mVideoButton/mVideoText \"x2\"", refused);
        Assert.Contains("[sdk] setUserProperty user_level 1", refused);

        string video = After(first, "U_SuccessUI/mVideoButton");
        Assert.Contains("[sdk] showRewardAd", video);
        Assert.Contains("text U_SuccessUI/mStarText \"20\"", video);
        Assert.Contains("text U_SuccessUI/mCoinText \"20\"", video);

        string repeat = After(first, "U_SuccessUI/mRetryButton");
        // The repeat clear shows 2 and a coin total of 22, the 20 held plus 2, with no first-clear
        // marker and no video button.
        Assert.Contains("text U_SuccessUI/mStarText \"2\"", repeat);
        Assert.Contains("text U_SuccessUI/mCoinText \"22\"", repeat);
        Assert.DoesNotContain("mFirstCompleteObj", repeat);
        Assert.DoesNotContain("mVideoButton", repeat);

        // Second run on the same directory: start screen, chapter list, level list, then level 1
        // again, all from saved data.
        string second = PlayerRun.Run("wait 5\nshow\nclick mLevelButton\nwait 3\nclick mStageButton\nwait 3\nshow\n"
            + "click mLevelButtons0\nwait 5\n" + WinHeld + "show\nquit\n", dir);
        Assert.Contains("text U_StartUI/mStarText \"22\"", second);
        string levels = After(second, "U_ChapterUI/Scroll/Cell(Clone)/mStageButton");
        Assert.Contains("text U_LevelUI/mProgressText \"1/5\"", levels);
        Assert.Contains("button U_LevelUI/mLevelButtons1", levels);
        string replay = After(second, "U_LevelUI/mLevelButtons0");
        // Replaying adds 2 coins to the 22 saved by the first run, again with no video offered.
        Assert.Contains("text U_SuccessUI/mCoinText \"24\"", replay);
        Assert.DoesNotContain("mVideoButton", replay);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SuccessButtonsOpenTheSkinsReplayGoOnLeaveAndEndTheChapter()
    {
        string dir = PlayerRun.NewDataDir();
        string output = PlayerRun.Run(Start + WinHeld + "click mSkinButton\nwait 1\nshow\nclick mBackButton\nwait 1\n"
            + "click mRetryButton\nwait 5\n" + WinHeld + "show\nclick mVideoButton\nwait 2\nshow\n"
            + "click mNextButton\nwait 5\nshow\ntouch down\nwait 5\nclick mReliveButton\nwait 15\ntouch up\nclick mLevelsButton\nwait 3\nshow\n"
            + "click mHomeButton\nwait 3\nclick mStartButton\nwait 5\ntouch down\nwait 20\ntouch up\nclick mHomeButton\nwait 3\nshow\n"
            + "click mStartButton\nwait 5\n" + WinHeld + "click mNextButton\nwait 5\ntouch down\nwait 30\ntouch up\nshow\n"
            + "click mNextButton\nwait 3\nshow\nquit\n", dir);

        string skins = After(output, "U_SuccessUI/mSkinButton");
        // Both forms must be printed, the skin form ahead of the success form; if either is
        // missing, IndexOf gives -1 and the check fails the range.
        Assert.InRange(skins.IndexOf("form U_SkinUI"), 0, skins.IndexOf("form U_SuccessUI"));

        string repeat = After(output, "U_SuccessUI/mRetryButton");
        // With no video taken on the first clear, the repeat shows 12 coins, 10 plus 2, and offers
        // the video at x5.
        Assert.Contains("text U_SuccessUI/mVideoButton/mVideoText \"x5\"", repeat);
        Assert.Contains("text U_SuccessUI/mCoinText \"12\"", repeat);
        string video = After(output, "U_SuccessUI/mVideoButton");
        Assert.Contains("text U_SuccessUI/mCoinText \"22\"", video);
        // The section's first line is the click on mVideoButton itself, so it is skipped before
        // the check.
        Assert.DoesNotContain("mVideoButton", video.Substring(video.IndexOf('\n')));

        Assert.Contains("text B_BattleUI/mLevelText \"Level 2\"", After(output, "U_SuccessUI/mNextButton"));
        Assert.Contains("form U_ChapterUI", After(output, "U_SuccessUI/mLevelsButton"));
        Assert.Contains("form U_StartUI", After(output, "U_SuccessUI/mHomeButton"));

        // The third Next: the first follows level 1, the second level 4, and this one level 5, the
        // chapter's last, which goes back to the chapter list without an interstitial.
        string lastOfChapter = After(output, "U_SuccessUI/mNextButton", 3);
        Assert.Contains("{\"level\":5,\"to\":\"next\"}", lastOfChapter);
        Assert.DoesNotContain("play_interstitial", lastOfChapter);
        Assert.Contains("form U_ChapterUI", lastOfChapter);
        Assert.DoesNotContain("[player] error", output);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void WithNoVideoReadyATipSaysSoAndClosesItself()
    {
        string dir = PlayerRun.NewDataDir();
        // noVideo has the player run with no rewarded video ready.
        string output = PlayerRun.Run(Start + WinHeld + "click mVideoButton\nwait 0.5\nshow\nwait 3\nshow\nquit\n", dir, noVideo: true);

        string tip = After(output, "U_SuccessUI/mVideoButton");
        Assert.Contains("form U_TipMessageUI\n  text U_TipMessageUI/mTipText \"The video is not ready yet\"", tip);
        Assert.DoesNotContain("[sdk] showRewardAd", tip);
        // Exactly one tip form in the section: the show at 0.5 s prints it, and it is gone by the
        // show 3 s later.
        Assert.Single(Regex.Matches(tip, "form U_TipMessageUI"));
        // From the last success form printed onward, the star text is still 10, so nothing was
        // doubled.
        Assert.Contains("text U_SuccessUI/mStarText \"10\"", tip.Substring(tip.LastIndexOf("form U_SuccessUI")));
        Directory.Delete(dir, true);
    }
}
