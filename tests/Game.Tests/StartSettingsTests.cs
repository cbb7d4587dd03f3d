/*
 * Drives the start screen's skin, play and settings buttons and checks each show. Shows splits the
 * output into one chunk per show, cut at the "sound " line that ends each one, so shows[n] follows
 * the order of the show commands. The settings test runs twice on one folder, so the second run
 * proves the choices were saved by quit. The last test checks that the start screen, still open
 * under the skin box, updates from events.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests;

public class StartSettingsTests
{
    /// <summary>The output of each `show`, in order (each ends with its sound line).</summary>
    static string[] Shows(string output)
    {
        var shows = new List<string>();
        var current = new System.Text.StringBuilder();
        // Lines before the first sound line join the first chunk. Text after the last sound line
        // is dropped, so the count covers only complete shows.
        foreach (string line in output.Split('\n'))
        {
            // AppendLine puts back the newline that Split removed.
            current.AppendLine(line);
            if (line.StartsWith("sound "))
            {
                shows.Add(current.ToString());
                current.Clear();
            }
        }
        return shows.ToArray();
    }

    [Fact]
    public void SkinsOpensOverTheStartScreenAndPlayStartsTheBattleOnceThroughTheLoadingScreen()
    {
        string dir = PlayerRun.NewDataDir();
        string output = PlayerRun.Run("wait 5\nclick mSkinButton\nwait 1\nshow\nclick mBackButton\nwait 1\n" +
            "click mStartButton\nclick mStartButton\nwait 0.5\nshow\nwait 4\nshow\nquit\n", dir);
        string[] shows = Shows(output);

        // Three show commands give three chunks.
        Assert.Equal(3, shows.Length);
        Assert.Contains("form U_SkinUI", shows[0]);
        // The skin form is printed ahead of the start form, which is still open beneath it.
        Assert.True(shows[0].IndexOf("form U_SkinUI") < shows[0].IndexOf("form U_StartUI"));
        // The second click fell within the button's one-second guard.
        Assert.Single(Regex.Matches(output, "sendEvent enter_level"));
        // Half a second after play, the loading screen is up and the start form is gone. Four
        // seconds later the battle is running.
        Assert.Contains("form U_LoadingUI", shows[1]);
        Assert.DoesNotContain("form U_StartUI", shows[1]);
        Assert.Contains("form B_BattleUI", shows[2]);
        Assert.Contains("battle Battle_Running", shows[2]);
        // The start screen's music stopped when the battle opened.
        Assert.DoesNotContain("playing M_UI_BGM", shows[2]);
        Assert.DoesNotContain("[player] error", output);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SettingsSwitchLabelsMuteGroupsCycleTheLanguageAndSurviveARestart()
    {
        string dir = PlayerRun.NewDataDir();
        string first = PlayerRun.Run("wait 5\nshow\nclick mSettingButton\nwait 1\nshow\n" +
            "click mMusicButton\nclick mSoundButton\nshow\n" +
            "click mLanguageButton\nshow\nclick mLanguageButton\nshow\nclick mLanguageButton\nshow\nclick mLanguageButton\n" +
            "click mBackButton\nwait 1\nshow\nquit\n", dir);
        string[] shows = Shows(first);

        // Seven show commands. The fourth language click has no show after it.
        Assert.Equal(7, shows.Length);
        Assert.Contains("sound Music muted UISound on Battle on playing M_UI_BGM", shows[0]);
        // As the settings open, the labels match shows[0]: music off, sound on, English.
        Assert.Contains("text U_SettingUI/mMusicText \"Music: Off\"", shows[1]);
        Assert.Contains("text U_SettingUI/mSoundText \"Sound: On\"", shows[1]);
        Assert.Contains("text U_SettingUI/mLanguageText \"English\"", shows[1]);
        Assert.DoesNotContain("form U_StartUI", shows[1]);
        // One click each flips both labels, and the sound groups follow: music on, UI sound and
        // battle muted.
        Assert.Contains("text U_SettingUI/mMusicText \"Music: On\"", shows[2]);
        Assert.Contains("text U_SettingUI/mSoundText \"Sound: Off\"", shows[2]);
        Assert.Contains("sound Music on UISound muted Battle muted", shows[2]);
        // Each language click moves English to Simplified Chinese, then Traditional Chinese, then
        // back to English. Each time the labels are redrawn with the current on and off states.
        Assert.Contains("text U_SettingUI/mMusicText \"音乐：开\"", shows[3]);
        Assert.Contains("text U_SettingUI/mLanguageText \"简体中文\"", shows[3]);
        Assert.Contains("text U_SettingUI/mSoundText \"音效：關\"", shows[4]);
        Assert.Contains("text U_SettingUI/mLanguageText \"繁體中文\"", shows[4]);
        // After the third click the text is English again. The fourth click, with no show, leaves
        // Simplified Chinese, which the second run expects.
        Assert.Contains("text U_SettingUI/mMusicText \"Music: On\"", shows[5]);
        Assert.Contains("text U_SettingUI/mLanguageText \"English\"", shows[5]);
        // Back closes settings and the start screen shows again.
        Assert.Contains("form U_StartUI", shows[6]);
        Assert.DoesNotContain("form U_SettingUI", shows[6]);

        // Quit flushed the settings: music on, sound off, Chinese.
        string second = PlayerRun.Run("wait 5\nshow\nclick mSettingButton\nwait 1\nshow\n" +
            "click mBackButton\nwait 1\nclick mStartButton\nwait 5\nshow\nquit\n", dir);
        shows = Shows(second);
        // The second run starts with the saved sound groups already applied.
        Assert.Contains("sound Music on UISound muted Battle muted", shows[0]);
        Assert.Contains("text U_SettingUI/mMusicText \"音乐：开\"", shows[1]);
        // The Simplified form of "off", where shows[4] printed the Traditional one.
        Assert.Contains("text U_SettingUI/mSoundText \"音效：关\"", shows[1]);
        Assert.Contains("text U_SettingUI/mLanguageText \"简体中文\"", shows[1]);
        // The battle's level text takes its level parameter in the chosen language.
        Assert.Contains("text B_BattleUI/mLevelText \"第1关\"", shows[2]);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TheStartScreenUnderTheSkinBoxFollowsTheStarsAndTheSkinBought()
    {
        // Level 1 won holding the screen and its stars doubled by the video: 20 stars, skin 2's price.
        string dir = PlayerRun.NewDataDir();
        string output = PlayerRun.Run("wait 5\nclick mStartButton\nwait 4.5\ntouch down\nwait 20\ntouch up\n" +
            "click mVideoButton\nwait 3\nclick mHomeButton\nwait 3\nshow\nclick mSkinButton\nwait 1\n" +
            "click Page(Clone)/Item1\nwait 1\nshow\nquit\n", dir);
        string[] shows = Shows(output);

        // Home after the win shows 20 stars and the default blue ball.
        Assert.Contains("text U_StartUI/mStarText \"20\"", shows[0]);
        Assert.Contains("image U_StartUI/mSkinImage P_Ball_01_blue", shows[0]);
        // Still open under the box, the start screen took the new count and skin from the events.
        Assert.Contains("form U_SkinUI", shows[1]);
        // Bought from the box, so the count drops to 0 and the cat ball shows on the start screen.
        Assert.Contains("text U_StartUI/mStarText \"0\"", shows[1]);
        Assert.Contains("image U_StartUI/mSkinImage P_Ball_02_cat", shows[1]);
        Directory.Delete(dir, true);
    }
}
