/*
 * A single xUnit class drives the one shared scene through text commands and checks what comes
 * out: console lines captured around each command, the scene's GUI and component state, and the
 * game's service singletons. Run advances one Engine.Frame before each command, so n commands cost
 * n frames. Capture redirects Console.Out, so sounds ("[sound] X"), service logs and "show" dumps
 * all arrive as one string that the assertions search. The constructor puts the scene back on the
 * menu before each test. SignIn and Until poll frame by frame for asynchronous answers. Tests
 * share the scene, the services, the redirected console and an environment variable, so parallel
 * runs are switched off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One scene for all tests, as the services are process-wide singletons; each test starts on the
/// menu, signed in, and drives the scene with the example's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new GameTests for every test, so this field is static and the null check below
    /// builds the scene and records start-up only once per run.
    /// </summary>
    private static Scene scene;
    /// <summary>
    /// These are captured only during the first construction, so start-up is checked once,
    /// whichever test comes first.
    /// </summary>
    private static string duringSignIn, afterSignIn, scoreBeforeAnyRound;

    public GameTests()
    {
        if (scene == null)
        {
            scene = new Scene();
            // Each command is preceded by a frame, so this records two frames early in sign-in,
            // before Authenticate has answered.
            duringSignIn = Run("wait 0.2", "show");
            // Until polls until the local user is authenticated and adds one more frame, then
            // "show" dumps the scene as it is after sign-in.
            afterSignIn = Until(() => Social.localUser.authenticated) + Run("show");
            // Taken before any test has played, so it is the leaderboard answer with no score
            // reported; CallsForOtherCodeWork expects "True 0".
            scoreBeforeAnyRound = Score();
        }
        // Each reset step below first checks the state it undoes, so a test that left the menu as
        // it found it costs only this wait.
        Run("wait 0.5");
        // GUI.Drawn holds what the last frame's OnGUI drew, and each "dialog OK" presses a single
        // button, so stacked dialogs close one per pass.
        while (GUI.Drawn.Contains("button OK"))
        {
            Run("dialog OK");
        }
        if (!Social.localUser.authenticated)
        {
            // Online and not on start, so the first Authenticate in SignIn runs with the offline
            // variable cleared and signs the user back in.
            SignIn(true, false);
        }
        // The play background takes taps only while a round screen is up; PlayAgainStopsTheRound
        // expects false on the menu.
        if (Get<Graphic>("PlayBackground").raycastTarget)
        {
            Run("click Play", "wait 1.5");
        }
        // The Info button shows "Back" while the skill list is open.
        if (Get<Image>("Info").sprite.name == "Back")
        {
            Run("click Info", "wait 0.7");
        }
        // The social buttons are visible only while their alpha is above zero.
        if (Get<Graphic>("Achievements").color.a > 0)
        {
            Run("click Statistics", "wait 0.5");
        }
        if (!SaveGameService.Instance.State.MusicEnabled)
        {
            Run("click Music");
        }
    }

    [Fact]
    public void StartUpSignsInBehindTheOverlayAndLoadsAnAd()
    {
        Assert.Contains("LoadingBackground: image blank", duringSignIn);
        Assert.Contains("LoadingBackground: image off", afterSignIn);
        Assert.Contains("BackgroundSound: audio MenuMusic", afterSignIn);
        Assert.Contains("[AD] REQUESTED", duringSignIn);

        // Both attempts run offline, so the start-up path fails and raises "Connection failed"
        // with the overlay blanked. The next test's constructor signs back in.
        string signedOut = SignIn(false, true) + Run("show");
        Assert.Contains("dialog window \"Connection failed\"", signedOut);
        Assert.Contains("LoadingBackground: image blank", signedOut);
        Assert.Contains("Play does not take the tap", Run("click Play"));
        string closed = Run("dialog OK", "show");
        Assert.DoesNotContain("dialog window", closed);
        Assert.Contains("LoadingBackground: image off", closed);
    }

    [Fact]
    public void PlayStartsARoundAfterTheCountdown()
    {
        // Opening Statistics first lets this test also check that Play hides the social buttons
        // ("playing socialHide").
        Run("click Statistics", "wait 0.4");
        string started = Run("click Play", "wait 0.1", "show");
        Assert.Contains("[sound] Horn", started);
        Assert.Contains("Play: image Play #FFFFFF alpha 1.00, button on, playing playToTop", started);
        Assert.Contains("playing socialHide", started);
        Assert.Contains("image off", Line(started, "NextSpell"));

        // After 4.8 s the countdown is over: four drum sounds, ending with DrumFinal.
        string countdown = Run("wait 4.8", "show");
        Assert.Equal(new[] { "Drum", "Drum", "Drum", "DrumFinal" }, Sounds(countdown).Where(s => s.StartsWith("Drum")));
        Assert.Contains("PreTimer: text \"0\" #146614", countdown);
        Assert.Contains("outline #33FF33 alpha 1.00, at (0.7,0.4)-(0.9,0.6)", countdown);
        // The round timer may already have ticked once by the time "show" runs, so 30 and 29 both
        // pass.
        Assert.Matches("MainTimer: text \"(30|29)\"", countdown);
        Assert.Contains("Q: image Q #FFFFFF alpha 1.00, button on", countdown);
        Assert.Contains("PlayBackgroundSound: audio GameMusic", countdown);
        Assert.DoesNotContain("BackgroundSound: audio MenuMusic", countdown);
        Assert.NotEqual(Get<Image>("NextSpell").sprite.name, Get<Image>("NextNextSpell").sprite.name);
    }

    [Fact]
    public void ElementsKeepTheNewestThree()
    {
        Run("click Play", "wait 1.2", "click Q", "click W", "click E", "click Q");
        // After Q, W, E, Q the oldest Q is dropped and the others shift left, giving W, E, Q.
        Assert.Equal(new[] { "W", "E", "Q" }, Slots());
    }

    [Fact]
    public void CastingTheTargetInAnyOrderScoresAndMovesOn()
    {
        // Invoke is pressed 1.2 s in, before the countdown ends, so it only plays Silence and
        // casts nothing.
        string early = Run("click Play", "wait 1.2", "click Q", "click Q", "click Q", "click Invoke", "show");
        Assert.Contains("[sound] Silence", early);
        Assert.DoesNotContain("CastedSpell(Clone)", early);

        // The first Play stops the round started above, and the 1.5 s wait returns to the menu.
        // That also clears the Q, Q, Q slots before a fresh round where two elements are too few.
        string tooFew = Run("click Play", "wait 1.5", "click Play", "wait 4.8", "click Q", "click W", "click Invoke", "show");
        Assert.Contains("[sound] Silence", tooFew);
        Assert.DoesNotContain("CastedSpell(Clone)", tooFew);

        string target = Target(), upcoming = Get<Image>("NextNextSpell").sprite.name;
        // The target's elements are clicked in reverse to show that their order doesn't matter.
        string cast = Run(Elements(target).Reverse().Select(e => "click " + e).Append("click Invoke").Append("show").ToArray());
        Assert.Contains("[sound] Invoke", cast);
        Assert.Contains("CastedSpell(Clone): image " + target + " ", cast);
        Assert.Equal("Spells: 1", Get<Text>("SpellsLabel").text);
        // The spell shown as next-next becomes the target after a correct cast.
        Assert.Equal(upcoming, Target());
        Assert.DoesNotContain("CastedSpell", Run("wait 1.2", "show"));
    }

    [Fact]
    public void ThirdMistakeLosesWithTheScoreAndReportsIt()
    {
        List<int> lost = new List<int>();
        List<string> targets = new List<string>();
        // The handlers are kept in locals so the finally block can unsubscribe them from the
        // singleton; otherwise they would keep recording during later tests.
        Action<int> onLost = score => lost.Add(score);
        Action<KeyValuePair<string, List<InvokerService.Elements>>> onTarget = spell => targets.Add(spell.Key);
        InvokerService.Instance.GameLost += onLost;
        InvokerService.Instance.NextSpellRandomized += onTarget;
        try
        {
            Run("click Play", "wait 4.8");
            // One correct cast first, so the round is lost with a score of 1.
            string output = Cast(Target());
            for (int mistake = 1; mistake <= 3; mistake++)
            {
                Assert.Equal(0, Get<Graphic>("Mistake" + mistake).color.a);
                // The first spell whose name differs from the current target is always a wrong
                // cast.
                output += Cast(InvokerService.Instance.SPELLS.First(s => s.Key != Target()).Key);
                // Cast ends with a 1.2 s wait, so the mark has had time to show.
                Assert.True(Get<Graphic>("Mistake" + mistake).color.a > 0.9f);
            }

            Assert.Equal(3, Sounds(output).Count(s => s == "Wrong"));
            Assert.Equal(new[] { 1 }, lost);
            Assert.Contains("LockPlayBackground: image blank #000000 alpha 0.60", Run("show"));
            Assert.Contains("Q does not take the tap", Run("click Q"));
            Assert.Contains("Lucky", output);
            // Play and a 1.5 s wait leave the lost round for the menu, where Achievements lists
            // what the loss unlocked.
            Assert.Contains("ACHIEVEMENT_ID_1_PLACEHOLDER 100%", Run("click Play", "wait 1.5", "click Achievements"));
            Assert.True(Get<AudioSource>("PlayBackgroundSound").volume < 0.15f);
            Assert.Equal(5, targets.Count);
            // Zip pairs each target with the one before it, so no spell is drawn twice in a row.
            Assert.All(targets.Skip(1).Zip(targets), pair => Assert.NotEqual(pair.First, pair.Second));
        }
        finally
        {
            InvokerService.Instance.GameLost -= onLost;
            InvokerService.Instance.NextSpellRandomized -= onTarget;
        }
    }

    [Fact]
    public void TimeOverBeepsAndEndsTheRound()
    {
        // 35 s covers the 4.8 s countdown plus the 30 s timer.
        string round = Run("click Play", "wait 35", "show");
        Assert.Equal(4, Sounds(round).Count(s => s == "Beep"));
        Assert.Equal("FinalBeep", Sounds(round).Last(s => s.EndsWith("Beep")));
        Assert.Contains("MainTimer: text \"0\"", round);
        Assert.Contains("LockPlayBackground: image blank #000000 alpha 0.60", round);
    }

    [Fact]
    public void HoldingTheTargetShowsItsElements()
    {
        Run("click Play", "wait 4.8");
        // "." matches any one character, so the pattern finds TooltipElement0 to 2 showing
        // one-letter sprites such as Q, W or E.
        string shown = "TooltipElement.: image . #FFFFFF alpha 1.00";
        // A short tap shows no tooltip. Only holding for 1.5 s shows all three elements.
        Assert.Empty(Regex.Matches(Run("click NextSpell", "wait 0.7", "show"), shown));
        Assert.Equal(3, Regex.Matches(Run("down NextSpell", "wait 1.5", "show"), shown).Count);
        Assert.Equal(Elements(Target()).Select(e => e.ToString()), Enumerable.Range(0, 3).Select(i => Get<Image>("TooltipElement" + i).sprite.name));
        Assert.Contains("playing tooltipElementHide", Run("up NextSpell", "wait 0.05", "show"));
        Run("wait 0.5", "down NextSpell", "wait 1.5");
        // Leaving the button hides the tooltip as releasing does, so each check first holds again
        // for 1.5 s.
        Assert.Contains("playing tooltipElementHide", Run("leave NextSpell", "wait 0.05", "show"));
        Run("wait 0.5", "down NextSpell", "wait 1.5");
        // Casting while the tooltip is shown must hide it.
        Cast(Target());
        Assert.Equal(0, Get<Graphic>("TooltipElement0").color.a);
    }

    [Fact]
    public void PlayAgainStopsTheRound()
    {
        Run("click Play", "wait 4.8");
        // A wrong cast first, so stopping the round can be seen to clear the mistake mark and the
        // slots.
        Cast(InvokerService.Instance.SPELLS.First(s => s.Key != Target()).Key);
        string stopped = Run("click Play", "wait 0.1", "show");
        Assert.Contains("playing playToBot", stopped);
        Assert.Equal(0, Get<Graphic>("Mistake1").color.a);
        Assert.Empty(InvokerService.Instance.ActiveElements);
        string menu = Run("wait 1.5", "show");
        Assert.Contains("Q: image Q #FFFFFF alpha 0.00, button off", menu);
        Assert.Contains("PlayBackground: image blank #FFFFFF alpha 0.00", menu);
        Assert.Contains("BackgroundSound: audio MenuMusic", menu);
        Assert.False(Get<Graphic>("PlayBackground").raycastTarget);

        // Quick taps during transitions: the presses at 0, 1 and 1.3 s must still end with the
        // round screen up.
        Run("click Play", "wait 1", "click Play", "wait 0.3", "click Play", "wait 1.5");
        Assert.True(Get<Graphic>("PlayBackground").raycastTarget);
    }

    [Fact]
    public void InfoOpensAndClosesTheSkillList()
    {
        GameObject unloaded = new GameObject("UnloadedListOfSkills");
        // The AudioSource and Animation come with ListOfSkills when it is added, so both can be
        // set right after. The differently named clip shows whether this object reacts to Info.
        unloaded.AddComponent<ListOfSkills>().GetComponent<AudioSource>().clip = new AudioClip { name = "UnloadedSlide", length = 0.6f };
        unloaded.GetComponent<Animation>().AddClip(new AnimationClip { name = "wikiToRight", length = 0.5f }, "wikiToRight");
        Run("wait 0.1");
        // The destroy takes effect at the end of the next frame, the one run before "wait 0.1", so
        // the extra list is gone before Info is clicked and only "Slide" may sound.
        UnityEngine.Object.Destroy(unloaded);
        string open = Run("wait 0.1", "click Info", "wait 0.7", "show");
        Assert.Equal(new[] { "Slide" }, Sounds(open));
        Assert.Contains("Info: image Back", open);
        Assert.Contains("Play: image off, button off", open);
        Assert.Contains("Statistics: image off, button off", open);

        string closing = Run("click Info", "wait 0.2", "show");
        // 0.2 s into closing, Play is still hidden. Another 0.5 s brings the menu buttons back.
        Assert.Contains("Play: image off", closing);
        string closed = Run("wait 0.5", "show");
        Assert.Contains("Info: image Info", closed);
        Assert.Contains("Play: image Play #FFFFFF alpha 1.00, button on", closed);
        Assert.Contains("Statistics: image Statistics #FFFFFF alpha 1.00, button on", closed);
    }

    [Fact]
    public void StatisticsTogglesTheSocialButtons()
    {
        Assert.Contains("Achievements: image Achievements #FFFFFF alpha 1.00", Run("click Statistics", "wait 0.5", "show"));
        Assert.Contains("Achievements: image Achievements #FFFFFF alpha 0.00", Run("click Statistics", "wait 0.5", "show"));
        foreach (string other in new[] { "Leaderboard", "Achievements", "Play", "Info" })
        {
            // Any other button closes the open social buttons.
            Assert.Contains("Leaderboard: image Leaderboard #FFFFFF alpha 0.00", Run("click Statistics", "wait 0.5", "click " + other, "wait 0.5", "show"));
            // Clicking it again undoes that button's own effect: it stops the round or closes the
            // list, and the wait lets the transition end.
            Run("click " + other, "wait 1.5");
        }
    }

    [Fact]
    public void AchievementsShowSignedInAndFailSignedOut()
    {
        Assert.Contains("[Play Games] achievements:", Run("click Achievements"));
        // Signed out, the same button raises "Authorization failed" instead. "dialog OK" closes
        // it, and the next constructor signs back in.
        SignIn(false, false);
        Assert.Contains("dialog window \"Authorization failed\"", Run("click Achievements", "show"));
        Run("dialog OK");
    }

    [Fact]
    public void LeaderboardShowsSignedInAndFailsSignedOut()
    {
        Assert.Contains("[Play Games] leaderboard LEADERBOARD_ID_PLACEHOLDER:", Run("click Leaderboard"));
        SignIn(false, false);
        Assert.Contains("dialog window \"Authorization failed\"", Run("click Leaderboard", "show"));
        Run("dialog OK");
    }

    [Fact]
    public void MusicTogglesAndIsSavedToTheCloud()
    {
        string off = Run("click Music", "show");
        Assert.Contains("Music: image MusicOff", off);
        Assert.DoesNotContain("BackgroundSound: audio MenuMusic", off);
        // CloudSave reads the saved game back, so the new setting must already be written there.
        Assert.Contains("\"MusicEnabled\":false", CloudSave());

        string on = Run("click Music", "show");
        Assert.Contains("Music: image MusicOn", on);
        Assert.Contains("[sound] MenuMusic", on);
        Assert.Contains("\"MusicEnabled\":true", CloudSave());
    }

    [Fact]
    public void ButtonsWithoutTheirOwnSoundClick()
    {
        Assert.Equal(new[] { "Click" }, Sounds(Run("click Statistics")));
        Assert.Equal(new[] { "Click", "Click" }, Sounds(Run("click Achievements", "click Leaderboard")));
    }

    [Fact]
    public void CallsForOtherCodeWork()
    {
        List<string> ran = new List<string>();
        // The dialog asks for Ok and Cancel callbacks. The first dialog is closed with OK, the
        // second with CANCEL, and each must run only its own callback, in that order.
        ModalDialog.ConfirmationDialog("Sure?", "Really", "Ok", "Cancel", () => ran.Add("ok"), () => ran.Add("cancel"));
        string asked = Run("show");
        Assert.Contains("dialog button CANCEL", asked);
        Assert.Contains("LoadingBackground: image blank", asked);
        Assert.Contains("LoadingBackground: image off", Run("dialog OK", "show"));
        ModalDialog.ConfirmationDialog("Sure?", "Really", "Ok", "Cancel", () => ran.Add("ok"), () => ran.Add("cancel"));
        Assert.Contains("LoadingBackground: image off", Run("wait 0.1", "dialog CANCEL", "show"));
        Assert.Equal(new[] { "ok", "cancel" }, ran);

        // Two calls in a row: one shows the ad loaded at start-up and the other reports it was not
        // shown.
        string ads = Capture(AdvertismentService.TryShowAd) + Capture(AdvertismentService.TryShowAd);
        Assert.Contains("[AD] SHOWED", ads);
        Assert.Contains("[Ads] interstitial AD_UNIT_ID_PLACEHOLDER shows", ads);
        Assert.Contains("[AD] NOT SHOWED", ads);

        Assert.Equal("True 0", scoreBeforeAnyRound);
        AchievementsGoogle.HandleRecordChange(3);
        // The best score printed by the leaderboard after reporting 3 must be what
        // GetScoreFromLeaderboard answers.
        string best = Regex.Match(Run("click Leaderboard"), "best score (\\d+)").Groups[1].Value;
        Assert.Equal("True " + best, Score());
        SignIn(false, false);
        // Signed out, the lookup answers failure with 0.
        Assert.Equal("False 0", Score());

        Assert.Contains("[sound] Horn", Capture(UIEventsService.Instance.FireReplayButtonClick));
    }

    [Fact]
    public void AchievementsUnlockAboveTheirThresholds()
    {
        AchievementsGoogle.HandleRecordChange(15);
        Assert.DoesNotContain("ID_2", Run("click Achievements"));
        // 30 unlocks the fourth achievement but not the fifth, and 31 unlocks the fifth, so that
        // threshold is passed only above 30.
        AchievementsGoogle.HandleRecordChange(30);
        string thirty = Run("click Achievements");
        Assert.Contains("ACHIEVEMENT_ID_4_PLACEHOLDER 100%", thirty);
        Assert.DoesNotContain("ID_5", thirty);
        AchievementsGoogle.HandleRecordChange(31);
        Assert.Contains("ACHIEVEMENT_ID_5_PLACEHOLDER 100%", Run("click Achievements"));
    }

    [Fact]
    public void OverlayStaysUntilEveryDialogCloses()
    {
        ModalDialog.MessageDialog("One", "first", "Ok", () => { });
        ModalDialog.MessageDialog("Two", "second", "Ok", () => { });
        // After closing one of two dialogs the overlay is still blank. Only the second OK removes
        // it.
        Assert.Contains("LoadingBackground: image blank", Run("wait 0.1", "dialog OK", "show"));
        Assert.Contains("LoadingBackground: image off", Run("dialog OK", "show"));
    }

    [Fact]
    public void MusicSettingSurvivesASignIn()
    {
        Run("click Music");
        SignIn(false, false);
        // Music turned off while signed in is turned back on while signed out, which plays the
        // menu music.
        Assert.Contains("[sound] MenuMusic", Run("click Music"));
        // Signing in again as at start loads the cloud state. The off saved at the first click
        // wins over the local on, so the music stops and the icon shows off.
        string signedIn = SignIn(true, true) + Run("show");
        Assert.False(SaveGameService.Instance.State.MusicEnabled);
        Assert.Contains("Music: image MusicOff", signedIn);
        Assert.DoesNotContain("BackgroundSound: audio MenuMusic", signedIn);
    }

    private static T Get<T>(string name)
    {
        return scene[name].GetComponent<T>();
    }

    /// <summary>
    /// A frame runs before each command, so a command sees what the previous frame drew; "dialog
    /// OK" depends on that. All console output from the frames and commands is returned.
    /// </summary>
    private static string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
            {
                Engine.Frame();
                scene.Run(command);
            }
        });
    }

    private static string Capture(Action action)
    {
        // Console.Out is put back in finally, so a throwing action still restores it. The redirect
        // is process-wide, one reason tests can't run in parallel.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Signs out, then, when asked, starts sign-in as the game does on start, online or not.
    /// </summary>
    private static string SignIn(bool online, bool onStart)
    {
        bool answered = false;
        Action<bool> answer = success => answered = true;
        // The first Authenticate runs with the variable cleared only for (true, false), which
        // signs straight in. (false, false) stays signed out, and any call with onStart true first
        // signs out offline.
        Environment.SetEnvironmentVariable("PLAYGAMES_OFFLINE", online && !onStart ? null : "1");
        Social.localUser.Authenticate(answer);
        string output = Until(() => answered);
        // This setting governs the sign-in that the new AchievementsGoogle starts, online or not
        // as asked.
        Environment.SetEnvironmentVariable("PLAYGAMES_OFFLINE", online ? null : "1");
        if (onStart)
        {
            answered = false;
            AchievementsGoogle.Authorized += answer;
            new GameObject("AchievementsGoogle").AddComponent<AchievementsGoogle>();
            output += Until(() => answered);
            AchievementsGoogle.Authorized -= answer;
        }
        // Cleared so that later Authenticate calls are not forced offline.
        Environment.SetEnvironmentVariable("PLAYGAMES_OFFLINE", null);
        return output;
    }

    private static string Until(Func<bool> condition)
    {
        string output = "";
        // Up to 50 polls of 0.1 s, about five seconds. A condition still false afterwards does not
        // fail here, and one extra frame always follows.
        for (int i = 0; i < 50 && !condition(); i++)
        {
            output += Run("wait 0.1");
        }
        return output + Run("wait 0.1");
    }

    private static string Cast(string spell)
    {
        // Clicks the spell's elements in listed order, invokes, then waits 1.2 s so the cast's
        // effects have shown.
        return Run(Elements(spell).Select(e => "click " + e).Concat(new[] { "click Invoke", "wait 1.2" }).ToArray());
    }

    private static string Target()
    {
        return Get<Image>("NextSpell").sprite.name;
    }

    private static IEnumerable<InvokerService.Elements> Elements(string spell)
    {
        return InvokerService.Instance.SPELLS.First(s => s.Key == spell).Value;
    }

    private static IEnumerable<string> Slots()
    {
        return Enumerable.Range(0, 3).Select(i => Get<Image>("CurrentElement" + i).sprite.name);
    }

    private static IEnumerable<string> Sounds(string output)
    {
        // Only the name after "[sound] " is kept, in the order heard.
        return Regex.Matches(output, @"\[sound\] (\w+)").Select(m => m.Groups[1].Value).ToList();
    }

    private static string Line(string output, string name)
    {
        // First throws when no line starts with the name and a colon, so a missing object fails
        // the test here.
        return output.Split('\n').First(l => l.StartsWith(name + ":"));
    }

    private static string CloudSave()
    {
        string json = null;
        // json stays null unless both callbacks run before OpenWithAutomaticConflictResolution
        // returns.
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution("SavedGame", default, default,
            (status, metadata) => PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(metadata, (readStatus, data) => json = Encoding.UTF8.GetString(data)));
        return json;
    }

    private static string Score()
    {
        string answer = null;
        // answer stays null unless the callback runs before the call returns. It reads as success
        // and score, as in "True 0".
        AchievementsGoogle.GetScoreFromLeaderboard((success, score) => answer = success + " " + score);
        return answer;
    }
}
