/*
 * Each test drives the game in-process through Host and checks what it printed and saved. Play
 * writes a tab-separated key/value PlayerPrefs file, points PLAYERPREFS at it, captures the
 * console and starts the named scene with a list of steps. Then sends more steps to that same run,
 * and Saved reads the prefs file back. Steps are "click:path", "show:path" (which prints a path's
 * state) or bare numbers that give fades and slides time to run before a later click or check.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine, PlayerPrefs and the game's instances are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a scene through the host, on a PlayerPrefs file of its own, clicks as a player
/// would and reads what the game printed and saved.
/// </summary>
public class GameTests {
    /// <summary>
    /// One writer is shared by every test and cleared only in Play, so the text that Then returns
    /// includes everything printed since the last Play. A check made after Then can therefore match
    /// a line printed by an earlier step.
    /// </summary>
    private readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Set by each Play; Saved always reads the file from the most recent Play.
    /// </summary>
    private string prefsFile;

    /// <summary>
    /// The prefs file and PLAYERPREFS must be in place before Host.Run, or the scene starts without
    /// the test's saved values. Console.SetOut is process-wide, so it is reset on every run.
    /// </summary>
    private string Play(string prefs, params string[] args) {
        prefsFile = Path.GetTempFileName();
        File.WriteAllText(prefsFile, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
        output.GetStringBuilder().Clear();
        Console.SetOut(output);
        Host.Run(args);
        return output.ToString();
    }

    /// <summary>
    /// Needs a prior Play; each step goes to Host.Step in order, on whatever scene state the
    /// earlier steps left.
    /// </summary>
    private string Then(params string[] steps) {
        Array.ForEach(steps, Host.Step);
        return output.ToString();
    }

    /// <summary>
    /// Returns the file as the game last wrote it, so the checks can see values saved during the
    /// steps.
    /// </summary>
    private string Saved() {
        return File.ReadAllText(prefsFile);
    }

    [Fact]
    public void IntroStartsTheServicesPlaysItsSoundsOnceAndFadesToTheTitleScreen() {
        // The lone "click:" has an empty path. The 300 steps cover the whole intro, including its
        // fade into the title screen.
        string printed = Play("", "RalnozoIntro", "10", "click:", "300");

        Assert.Contains("GameServices.FetchInAppProducts(com.ralnozo.sillysausage.removeads, com.ralnozo.sillysausage.buygems1, com.ralnozo.sillysausage.buygems2, com.ralnozo.sillysausage.buygems3)", printed);
        Assert.Contains("GameServices.StartGoogleAnalytics(UA-XXXXXXX-X)", printed);
        Assert.Contains("10 Application.ExternalCall openExternalURL(http://www.ralnozo.example)", printed);
        // Assert.Single requires exactly one match in the whole run, so a clip played again during
        // the fade fails the test.
        foreach (string clip in new[] { "dogStretchAudioClip", "grabAudioClip", "ralnozoSoundAudioClip" }) {
            Assert.Single(Regex.Matches(printed, "PlayOneShot " + clip));
        }
        Assert.Contains("Application.LoadLevel TitleScreen", printed);
        Assert.Contains("Play musicTitleAudioClip", printed);
    }

    [Fact]
    public void PortalButtonsRunTheirPageScripts() {
        // The assertions check substrings, so the expected moreGamesAction line passes whether or
        // not the printed call ends in a semicolon.
        string printed = Play("", "TitleScreen", "2", "click:BrandingLogoBtn", "click:PlayMoreGamesBtn");

        Assert.Contains("Application.ExternalEval SpilGamesAPIAdapter.brandingLogoAction();", printed);
        Assert.Contains("Application.ExternalEval SpilGamesAPIAdapter.moreGamesAction()", printed);
    }

    [Fact]
    public void SettingsStopTimeAndSaveMusicAndSoundEffects() {
        // With the settings open, time is stopped and the play click must not load the game.
        string printed = Play("", "TitleScreen", "2", "click:cog", "2", "click:playButton", "30");
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("LoadLevel Game", printed);

        // Clicking an "On" button turns that setting off. The prefs hold 0, the title music stops
        // and the matching "Off" button shows.
        printed = Then("click:Settings/musicOnButton", "click:Settings/sfxOnButton", "30", "show:Settings/musicOffButton", "show:Settings/sfxOffButton");
        Assert.Contains("music enabled\t0", Saved());
        Assert.Contains("sfx enabled\t0", Saved());
        Assert.Contains("Stop musicTitleAudioClip", printed);
        Assert.Contains("show Settings/musicOffButton active True", printed);
        Assert.Contains("show Settings/sfxOffButton active True", printed);

        // The "Off" buttons turn the settings back on, so both keys are saved as 1 again.
        Then("click:Settings/musicOffButton", "click:Settings/sfxOffButton");
        Assert.Contains("music enabled\t1", Saved());
        Assert.Contains("sfx enabled\t1", Saved());

        // Closing the settings restores timeScale 1. The load line is new in the accumulated
        // output because the check after the first play click proved it was absent.
        Then("click:Settings/closeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Application.LoadLevel Game", Then("click:playButton", "30"));
    }

    [Theory]
    [InlineData("music enabled\t2\n", "Settings/musicOffButton")]
    [InlineData("sfx enabled\t-1\n", "Settings/sfxOffButton")]
    public void SettingsShowTheOffButtonForAnyValueButOne(string prefs, string offButton) {
        // Only the value 1 counts as on. For example, "music enabled" 2 and "sfx enabled" -1 both
        // bring up the Off button.
        Assert.Contains("show " + offButton + " active True", Play(prefs, "TitleScreen", "2", "click:cog", "2", "show:" + offButton));
    }

    [Theory]
    [InlineData("true", "AdsRemoved\ttrue")]
    [InlineData("yes", "")]
    public void ClearDataKeepsOnlyAPurchasedAdRemoval(string adsRemoved, string kept) {
        // The first pass answers No and checks that the settings panel is still showing; the
        // second pass answers Yes.
        string printed = Play("AdsRemoved\t" + adsRemoved + "\nmusic enabled\t0\nsfx enabled\t0\ntotal gems\t9\n",
            "TitleScreen", "2", "click:cog", "2", "click:Settings/clearDataButton", "2", "click:ClearData/noButton", "2", "show:Settings",
            "click:Settings/clearDataButton", "2", "click:ClearData/yesButton", "2", "show:Settings/musicOnButton", "show:Settings/sfxOnButton");

        Assert.Contains("show Settings active True", printed);
        // With AdsRemoved "true" the file holds only that key afterwards. With "yes" nothing
        // survives, so only the exact text "true" is kept. Trim drops the trailing newline.
        Assert.Equal(kept, Saved().Trim());
        // Although the prefs had both sounds at 0, clearing resets SoundManager to 1 and shows the
        // On buttons.
        Assert.Equal(1, SoundManager.instance.musicEnabled);
        Assert.Equal(1, SoundManager.instance.sfxEnabled);
        Assert.Contains("show Settings/musicOnButton active True", printed);
        Assert.Contains("show Settings/sfxOnButton active True", printed);
    }

    [Fact]
    public void CheckpointDialogSellsTheLockedCheckpointForEightyPercent() {
        // Opening, closing and reopening the dialog checks it can be shown again. With "last cp" 1
        // it asks 20 gems, and paying takes 30 down to 10.
        Play("last cp\t1\ntotal gems\t30\n", "Game", "2", "click:dogHousePad", "2", "click:closeButton", "2", "click:dogHousePad", "2", "show:UI/checkpoint/gemCost");
        string printed = Then("click:payButton", "2", "show:UI/gemCount");

        Assert.Contains("show UI/checkpoint/gemCost active True position (0, 22, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 20", printed);
        Assert.Contains("show UI/gemCount active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 10", printed);
        // Paying saves the new gem total and unlocks checkpoint1, and the dialog closes.
        Assert.Contains("total gems\t10", Saved());
        Assert.Contains("checkpoint1\t1", Saved());
        Assert.False(GameController.instance.ui.checkpoint.isOpen());
    }

    [Fact]
    public void CheckpointPriceIsTruncatedAndUnpayableWithoutEnoughGems() {
        // With "last cp" 3 the price shown is 29, one more than the 28 gems held.
        string printed = Play("last cp\t3\ntotal gems\t28\n", "Game", "2", "click:dogHousePad", "2", "show:UI/checkpoint/gemCost", "click:payButton", "2");

        Assert.Contains("text 29", printed);
        // The failed payment changes nothing: gems stay 28, checkpoint 3 stays LOCKED and the
        // dialog stays open.
        Assert.Equal(28, GameController.instance.totalGems);
        Assert.Equal(LevelCheckPoints.LOCKED, GameController.instance.checkpoints[3]);
        Assert.True(GameController.instance.ui.checkpoint.isOpen());
    }

    [Fact]
    public void LevelSelectOpensOnTheLastCheckpointAndMovesOverUnlockedOnes() {
        // Checkpoints 2 and 3 are unlocked, the last is 2, and levels 0 to 2 have gem counts 4, 7
        // and 3.
        string printed = Play("checkpoint2\t1\ncheckpoint3\t1\nlast cp\t2\ngems collected0\t4\ngems collected1\t7\ngems collected2\t3\n",
            "Game", "2", "click:UI/pauseButton", "10", "click:restartButton", "30", "show:levelNumber", "show:number1", "show:number2");
        Assert.Equal(0, Time.timeScale);
        // The trailing newline makes the match exact, so "text 2" cannot pass by being the start
        // of a longer number.
        Assert.Contains("text 2\n", printed);
        Assert.Contains("show UI/levelSelect/number1 active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 3", printed);
        Assert.Contains("show UI/levelSelect/number2 active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 8", printed);

        // The left button moves to entry 1. The right button, pressed twice, lands on entry 3,
        // skipping nothing locked between them.
        printed = Then("click:leftButton", "show:levelNumber", "show:number1", "click:rightButton", "click:rightButton", "show:levelNumber", "show:number2");
        Assert.Contains("levelNumber active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 1", printed);
        Assert.Contains("number1 active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 11", printed);
        Assert.Contains("levelNumber active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 3", printed);
        Assert.Contains("number2 active True position (0, 0, 0) scale (1, 1, 1) sprite none color RGBA(1, 1, 1, 1) text 35", printed);

        // Closing the level select restarts time and hides the panel.
        Then("click:closeButton", "2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameController.instance.ui.levelSelect.gameObject.activeSelf);

        // Going from entry 3 saves it as the last checkpoint and reloads the game at level index
        // 3.
        printed = Then("click:UI/pauseButton", "10", "click:restartButton", "30", "click:rightButton", "click:goButton", "30");
        Assert.Contains("last cp\t3", Saved());
        Assert.Contains("Application.LoadLevel Game", printed);
        Assert.Equal(3, GameController.currentLevelIndex);
    }

    [Fact]
    public void LevelSelectGreysTheGoButtonOnALockedEntry() {
        // Checkpoint 1 was never unlocked, so the Go button shows its grey sprite and clicking it
        // loads nothing.
        string printed = Play("last cp\t1\n", "Game", "2", "click:UI/pauseButton", "10", "click:restartButton", "30", "show:goButton", "click:goButton", "30");

        Assert.Contains("sprite upGreySprite", printed);
        Assert.DoesNotContain("LoadLevel", printed);
    }

    [Fact]
    public void LevelSelectNumbersCheckpointsAndTheirLevelsAcrossLockedLevels() {
        // The static helpers read the loaded checkpoint state, so a short run with only
        // checkpoint3 unlocked comes first.
        Play("checkpoint3\t1\n", "Game", "1");

        // With checkpoint 3 unlocked, it is entry 2 and checkpoint 4 is entry 3. Entries 0, 1 and
        // 2 start at levels 0, 3 and 4, and entry 0 ends at level 2.
        Assert.Equal(2, LevelSelect.getCheckpointDisplayNumber(3));
        Assert.Equal(3, LevelSelect.getCheckpointDisplayNumber(4));
        Assert.Equal(0, LevelSelect.getFirstLevelForCheckpoint(0));
        Assert.Equal(3, LevelSelect.getFirstLevelForCheckpoint(1));
        Assert.Equal(4, LevelSelect.getFirstLevelForCheckpoint(2));
        Assert.Equal(2, LevelSelect.getLastLevelForCheckpoint(0));
    }

    [Fact]
    public void PauseMenuSlidesInWithTheDogAndContinueOrExitLeaveIt() {
        // Fifty steps let the menu slide fully into place, with the dog panel opening alongside
        // it.
        string printed = Play("", "Game", "2", "click:UI/pauseButton", "50", "show:UI/pauseMenu");
        Assert.Contains("show UI/pauseMenu active True position (0, 0, 0)", printed);
        Assert.True(GameController.instance.ui.uiDog.isOpen);

        Then("click:continueButton", "30");
        Assert.False(GameController.instance.ui.pauseMenu.gameObject.activeSelf);
        Assert.False(GameController.instance.ui.uiDog.isOpen);

        // Exit from the pause menu returns to the title scene.
        printed = Then("click:UI/pauseButton", "50", "click:exitButton", "30");
        Assert.Contains("Application.LoadLevel TitleScreen", printed);
    }

    [Fact]
    public void PauseMenuDoesNotOpenWhileTheDogIsOpen() {
        // The second pause click comes right after exit, with no steps between, while the dog is
        // still open, so it must not open the menu.
        Play("", "Game", "2", "click:UI/pauseButton", "50", "click:exitButton", "click:UI/pauseButton");

        Assert.True(GameController.instance.ui.uiDog.isOpen);
        Assert.False(GameController.instance.ui.pauseMenu.isOpen);
    }

    [Fact]
    public void ExtraButtonsComeWithTheDogAndReachTheirCalls() {
        // With "last cp" 1 the share text names doghouse 2. The remove-ads call alone saves no
        // AdsRemoved key.
        string printed = Play("last cp\t1\n", "Game", "2", "click:UI/pauseButton", "20", "show:shareButton",
            "click:shareButton", "click:achievementsButton", "click:removeAdsButton", "click:UI/uiDog/extraButtons/ralnozoButton");

        Assert.Contains("show UI/uiDog/extraButtons/shareButton active True position (0, 0, 0) scale (1, 1, 1) sprite spriteUp color RGBA(1, 1, 1, 1)", printed);
        Assert.Contains("GameServices.SocialShareWithScreenshot(Generic, I've reached doghouse 2 at Silly Sausage!", printed);
        Assert.Contains("GameServices.ShowAchievements()", printed);
        Assert.Contains("GameServices.RemoveAdsInApp()", printed);
        Assert.DoesNotContain("AdsRemoved", Saved());
        Assert.Contains("Application.OpenURL http://www.ralnozo.example", printed);

        // A fresh run with no saved checkpoint uses the generic share text. After continue, the
        // extra buttons are hidden again.
        printed = Play("", "Game", "2", "click:UI/pauseButton", "20", "click:shareButton", "click:continueButton", "show:UI/uiDog/extraButtons/shareButton");
        Assert.Contains("GameServices.SocialShareWithScreenshot(Generic, Really enjoying Silly Sausage!", printed);
        Assert.Contains("shareButton active False", printed);
    }

    [Theory]
    [InlineData(293, "text 50\n")]
    [InlineData(700, "text 100\n")]
    public void EndingShowsTheCollectedPercentageThenATapReturnsToTheTitle(int gems, string percent) {
        // 293 gems in level 0 shows 50 percent and 700 shows 100. The newline keeps the match
        // exact.
        string printed = Play("gems collected0\t" + gems + "\nsingleLifeCompleteIsOn\t1\n", "Ending", "400", "click:tap", "50", "show:Ending/percent");
        Assert.Contains(percent, printed);
        // The first tap must not leave the scene. The single-life achievement is unlocked once and
        // its flag is saved as 0.
        Assert.DoesNotContain("LoadLevel", printed);
        Assert.Single(Regex.Matches(printed, "UnlockAchievement\\(SINGLE_LIFE_COMPLETION\\)"));
        Assert.Contains("singleLifeCompleteIsOn\t0", Saved());

        // Only the second tap loads the title screen.
        Assert.Contains("Application.LoadLevel TitleScreen", Then("click:tap", "30"));
    }

    [Fact]
    public void TitleScreenPlayFadesIntoTheGame() {
        string printed = Play("", "TitleScreen", "2", "click:playButton", "30");

        Assert.Contains("Application.LoadLevel Game", printed);
        // GameController.instance is static; after this load its ui must be set.
        Assert.NotNull(GameController.instance.ui);
    }
}
