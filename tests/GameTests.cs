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
    private readonly StringWriter output = new StringWriter();
    private string prefsFile;

    private string Play(string prefs, params string[] args) {
        prefsFile = Path.GetTempFileName();
        File.WriteAllText(prefsFile, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
        Console.SetOut(output);
        Host.Run(args);
        return output.ToString();
    }

    private string Then(params string[] steps) {
        Array.ForEach(steps, Host.Step);
        return output.ToString();
    }

    private string Saved() {
        return File.ReadAllText(prefsFile);
    }

    [Fact]
    public void IntroStartsTheServicesPlaysItsSoundsOnceAndFadesToTheTitleScreen() {
        string printed = Play("", "RalnozoIntro", "10", "click:", "300");

        Assert.Contains("GameServices.FetchInAppProducts(com.ralnozo.sillysausage.removeads, com.ralnozo.sillysausage.buygems1, com.ralnozo.sillysausage.buygems2, com.ralnozo.sillysausage.buygems3)", printed);
        Assert.Contains("GameServices.StartGoogleAnalytics(UA-XXXXXXX-X)", printed);
        Assert.Contains("10 Application.ExternalCall openExternalURL(http://www.ralnozo.example)", printed);
        foreach (string clip in new[] { "dogStretchAudioClip", "grabAudioClip", "ralnozoSoundAudioClip" }) {
            Assert.Single(Regex.Matches(printed, "PlayOneShot " + clip));
        }
        Assert.Contains("Application.LoadLevel TitleScreen", printed);
        Assert.Contains("Play musicTitleAudioClip", printed);
    }
}
