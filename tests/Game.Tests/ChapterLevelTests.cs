/*
 * Drives the player as a separate process through PlayerRun with scripted commands and checks the
 * text it prints. Shows splits that output into the blocks printed by each show command. The tests
 * look in those blocks for form, button, image and text lines by node path. Each test gets its own
 * save folder from NewDataDir, reuses it across player runs to check what survives a restart, and
 * deletes it at the end. The second test edits the save's SQLite file between runs so that it
 * starts from a chosen progress.
 */
using Microsoft.Data.Sqlite;
using Xunit;

namespace Game.Tests;

public class ChapterLevelTests
{
    /// <summary>
    /// The second chapter cell is the second clone, so its path carries the [1] suffix.
    /// </summary>
    const string Cell = "U_ChapterUI/Scroll/Cell(Clone)/", Cell2 = "U_ChapterUI/Scroll/Cell(Clone)[1]/";
    /// <summary>
    /// Holds the screen for 60 waits, releases it, then clicks mLevelsButton. The tests rely on
    /// this script winning both level 1 and level 5.
    /// </summary>
    const string Win = "touch down\nwait 60\ntouch up\nwait 2\nclick mLevelsButton\n";

    /// <summary>The output of each `show`, in order.</summary>
    static List<string> Shows(string output)
    {
        var shows = new List<string>();
        string current = null;
        // A block is a run of lines starting with "form ", two spaces or "battle ", and any other
        // line closes it. For example, "x\nform A\n  b\ny" yields the single block "form A\n
        // b\n".
        foreach (string line in output.Split('\n'))
        {
            bool shown = line.StartsWith("form ") || line.StartsWith("  ") || line.StartsWith("battle ");
            if (shown && current == null) current = "";
            if (!shown && current != null) { shows.Add(current); current = null; }
            if (shown) current += line + "\n";
        }
        // A block still open at the end of the output is kept too.
        if (current != null) shows.Add(current);
        return shows;
    }

    [Fact]
    public void ChapterOneOpensItsLevelsAndWinningLevelOneOpensLevelTwoAlsoAfterARestart()
    {
        // Both runs use this folder, so the second run reads what the first one saved.
        string dir = PlayerRun.NewDataDir();
        // The script also clicks a locked chapter's button and a locked level's button. Each click
        // only prints a "no button to click" line, checked below, so the screens do not change.
        string first = PlayerRun.Run("wait 5\nclick mLevelButton\nwait 2\nshow\nclick mStageButton\nwait 2\nshow\n"
            + "click mBackButton\nwait 2\nshow\nclick mHomeButton\nwait 3\nshow\n"
            + "click mLevelButton\nwait 2\nclick Cell(Clone)[1]/mStageButton\nclick mStageButton\nwait 2\nclick mLevelButtons1\nclick mLevelButtons0\nwait 3\nshow\n"
            + Win + "wait 3\nclick mStageButton\nwait 2\nshow\nquit\n", dir);
        List<string> shows = Shows(first);
        // Six blocks: chapters, chapter 1's levels, after Back, after Home, the battle, and the
        // levels after the win.
        Assert.Equal(6, shows.Count);

        // Chapters: 1 open, 2 locked (its button not clickable), each with range, name and icons.
        string chapters = shows[0];
        Assert.StartsWith("form U_ChapterUI", chapters);
        Assert.Contains("button " + Cell + "mStageButton", chapters);
        Assert.DoesNotContain("button " + Cell2 + "mStageButton", chapters);
        Assert.DoesNotContain(Cell + "mLockObj", chapters);
        Assert.Contains("image " + Cell2 + "mLockObj lock", chapters);
        Assert.Contains("text " + Cell + "mNameText \"Chapter 1\"", chapters);
        Assert.Contains("text " + Cell2 + "mNameText \"Chapter 2\"", chapters);
        Assert.Contains("text " + Cell + "mChapterText \"1 - 5\"", chapters);
        Assert.Contains("text " + Cell2 + "mChapterText \"6 - 10\"", chapters);
        // Only the start of the line is matched, up to the beginning of its RGBA colour.
        Assert.Contains(Cell + "mIconTrans/ChapterIconItem1(Clone)/mIcons0 chapter1_level1 RGBA(0.200", chapters);
        Assert.Contains(Cell2 + "mIconTrans/ChapterIconItem2(Clone)/mIcons4 chapter2_level5", chapters);

        // Chapter 1's levels: 1 open, 2-5 locked.
        string levels = shows[1];
        Assert.StartsWith("form U_LevelUI", levels);
        Assert.Contains("text U_LevelUI/mTitleText \"LEVEL 1-5\"", levels);
        Assert.Contains("text U_LevelUI/mProgressText \"0/5\"", levels);
        Assert.Contains("text U_LevelUI/mStarText \"0\"", levels);
        Assert.Contains("button U_LevelUI/mLevelButtons0", levels);
        Assert.DoesNotContain("button U_LevelUI/mLevelButtons1", levels);
        Assert.DoesNotContain("mLockObjs0", levels);
        Assert.Contains("image U_LevelUI/mLockObjs1 lock", levels);
        Assert.Contains("image U_LevelUI/mLockObjs4 lock", levels);
        Assert.DoesNotContain("mTagObjs", levels);
        Assert.Contains("image U_LevelUI/mIconImages0 level_1", levels);

        Assert.StartsWith("form U_ChapterUI", shows[2]);   // Back
        Assert.StartsWith("form U_StartUI", shows[3]);     // Home
        // These lines are searched in the whole output, since they fall outside any show block.
        Assert.Contains("[player] no button to click: Cell(Clone)[1]/mStageButton", first);
        Assert.Contains("[player] no button to click: mLevelButtons1", first);
        Assert.StartsWith("form B_BattleUI", shows[4]);    // level 1's battle
        Assert.Contains("text B_BattleUI/mLevelText \"Level 1\"", shows[4]);

        // After the win: level 1 finished, level 2 open, 3-5 locked.
        string afterWin = shows[5];
        Assert.StartsWith("form U_LevelUI", afterWin);
        AssertLevelOneFinished(afterWin);

        // A second process on the same folder must show level 1 still finished.
        string second = PlayerRun.Run("wait 5\nclick mLevelButton\nwait 2\nshow\nclick mStageButton\nwait 2\nshow\nquit\n", dir);
        shows = Shows(second);
        // After the restart, this icon line ends right after its sprite name, where before the win
        // it went on with an RGBA colour.
        Assert.Contains(Cell + "mIconTrans/ChapterIconItem1(Clone)/mIcons0 chapter1_level1\n", shows[0]);
        AssertLevelOneFinished(shows[1]);
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Used for both the screen after the win and the screen after the restart. Level 1 must be
    /// tagged finished, level 2 open and clickable, and level 3 onward locked, with progress 1/5.
    /// </summary>
    static void AssertLevelOneFinished(string levels)
    {
        Assert.Contains("image U_LevelUI/mTagObjs0 finished", levels);
        Assert.DoesNotContain("mTagObjs1", levels);
        Assert.DoesNotContain("mLockObjs1", levels);
        Assert.Contains("image U_LevelUI/mLockObjs2 lock", levels);
        Assert.Contains("button U_LevelUI/mLevelButtons0", levels);
        Assert.Contains("button U_LevelUI/mLevelButtons1", levels);
        Assert.DoesNotContain("button U_LevelUI/mLevelButtons2", levels);
        Assert.Contains("text U_LevelUI/mProgressText \"1/5\"", levels);
    }

    [Fact]
    public void FinishingAChapterPlaysItsEffectOnceAndOpensTheNextChapter()
    {
        string dir = PlayerRun.NewDataDir();
        // A short first run creates the save database in dir so that its _levels row exists to be
        // edited.
        PlayerRun.Run("wait 3\nquit\n", dir);
        // Levels 1-4 already passed.
        using (var db = new SqliteConnection("Data Source=" + Path.Combine(dir, "md_db")))
        {
            db.Open();
            var update = db.CreateCommand();
            update.CommandText = "UPDATE storage SET data = $data WHERE file = '_levels'";
            update.Parameters.AddWithValue("$data", "{\"0\":4,\"1\":{}}");
            // Exactly one row must change, so a missing _levels row fails the test instead of
            // silently doing nothing.
            Assert.Equal(1, update.ExecuteNonQuery());
        }
        // Closes the pooled connections to md_db, so this process holds nothing on the file when
        // the player opens it.
        SqliteConnection.ClearAllPools();

        // mStartButton leads straight into a battle, and the complete_level line checked below
        // must name level 5.
        string output = PlayerRun.Run("wait 5\nclick mStartButton\nwait 5\n" + Win + "wait 1\nshow\nwait 5\n"
            + "click Cell(Clone)[1]/mStageButton\nwait 2\nshow\nclick mBackButton\nwait 2\nshow\nquit\n", dir);
        List<string> shows = Shows(output);
        Assert.Equal(3, shows.Count);
        Assert.Contains("complete_level {\"level\":5,", output);
        // The chapter screen shown after the win carries the completion object with chapter 1's
        // icons, chapter 2's button is clickable and no lock is left.
        Assert.Contains("image U_ChapterUI/mComplteObj/ChapterIconItem1(Clone)/mIcons0", shows[0]);
        Assert.Contains("button " + Cell2 + "mStageButton", shows[0]);
        Assert.DoesNotContain("mLockObj", shows[0]);
        // Chapter 2's levels: 6 open, the rest locked.
        Assert.Contains("text U_LevelUI/mTitleText \"LEVEL 6-10\"", shows[1]);
        Assert.Contains("button U_LevelUI/mLevelButtons0", shows[1]);
        Assert.Contains("image U_LevelUI/mLockObjs1 lock", shows[1]);
        Assert.StartsWith("form U_ChapterUI", shows[2]);
        // When coming back from chapter 2's levels, the completion object is not shown again.
        Assert.DoesNotContain("mComplteObj/", shows[2]);
        Directory.Delete(dir, true);
    }
}
