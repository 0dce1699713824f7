/*
 * Drives the game scene with text commands through Program.Execute and checks the text from
 * Program.Status, plus fields on the current scene and the saved PlayerPrefs. xUnit builds a new
 * instance for each test, so the constructor resets Engine and starts Program before every test.
 * Play, Sees and StartWithHighScore bundle the command runs, substring checks and the saved high
 * score setup. Commands run in the order given, so one step can rely on the state an earlier step
 * left.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played on the start's scene as a player would, with the rules that the jobs rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Reads GameScene.Current on every use, so after a reload it gives the new scene, which the
    /// retry test checks with NotSame.
    /// </summary>
    private static GameScene s => GameScene.Current;

    public GameTests()
    {
        // Reset runs before Start so that no scene, prefs or frame count carries over from an
        // earlier test.
        Engine.Reset();
        Program.Start();
    }

    private static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    private static void Sees(params string[] parts)
    {
        // Each part is checked on its own, so the parts can appear in any order in the status.
        Assert.All(parts, part => Assert.Contains(part, Program.Status()));
    }

    private static void StartWithHighScore(int highScore)
    {
        // Start runs again after the constructor's so the new scene reads the value just saved.
        PlayerPrefs.SetInt("HighScore", highScore);
        Program.Start();
    }

    [Fact]
    public void RoundCountsDownFromTheSavedHighScoreToGameOver()
    {
        StartWithHighScore(7);
        Sees("score 0 | High Score: 7 | time 10 |");
        // Ten seconds show as 9 after one second, and the round is still running at 9.9 s but over
        // at 10.1 s.
        Play("wait 1");
        Sees("time 9 |");
        Play("wait 8.9");
        Assert.DoesNotContain("game over", Program.Status());
        Play("wait 0.2");
        Sees("time 0 | hearts 3 | game over");
    }

    [Fact]
    public void FruitHitScoresAddsASecondAndSavesTheHighScoreOnlyOncePassed()
    {
        StartWithHighScore(5);
        Play("fruit 2");
        Sees("score 2 | High Score: 5 |");
        // A hit worth 2 adds a second, so 10 becomes 12, and 2 is below the saved 5, so nothing is
        // saved yet. The next hit brings the score to 6, which passes 5 and is saved.
        Assert.Equal((12f, 5), (s.Score.remainingTime, PlayerPrefs.GetInt("HighScore", 0)));
        Play("fruit 4");
        Sees("High Score: 6 |");
        Assert.Equal(6, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void BombsCostPointsTimeAndHeartsAndTheLastHeartEndsTheGameOnce()
    {
        // One bomb takes the 5 points to 0, the time to 0 and a heart. The game does not end until
        // the third bomb, and the fourth bomb does not end it again.
        Play("fruit 5", "bomb");
        Sees("score 0 |", "hearts 2 |");
        Assert.Equal(0f, s.Score.remainingTime);
        Play("bomb");
        Assert.DoesNotContain("game over", Program.Status());
        Play("bomb", "bomb", "wait 3");
        Sees("hearts 0 | game over alpha 1.00 \"0\" \"High Score: 5\"");
    }

    [Fact]
    public void GameOverStopsPlayAndTypesTheScoresOnAFadingInScreen()
    {
        // Firing is started before the game ends so the test can check that the end stops it.
        // After one frame the screen shows alpha 0.04 and only the first letter of each text.
        // Alpha reaches 1.00 by 0.4 s, and the sounds stop once the typing is done.
        Play("fruit 50", "press 960 540", "bomb", "bomb", "bomb");
        Assert.False(s.Look.enabled || s.Shooting.enabled);
        Sees("game over alpha 0.04 \"5\" \"H\" | cursor None shown");
        Assert.EndsWith("playing Typing GameOverSound", Program.Status());
        Play("wait 0.15");
        Sees("\"Hi\"");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Spawn>());
        Play("wait 0.25");
        Sees("alpha 1.00");
        Play("wait 2");
        Sees("\"High Score: 50\"");
        Assert.EndsWith("playing ", Program.Status());
    }

    [Fact]
    public void ShootingPlaysEffectsAndRecoilsUntilReleasedThenTheCameraReturns()
    {
        // The camera moves from z -0.2 after the press to -2.1 after holding 0.3 s, and then
        // returns to rest within 3 s after release.
        Play("press 960 540");
        Sees("camera (0.00, 1.60, -0.20)");
        Assert.EndsWith("playing SingleShot ShotLoop MuzzleFlash Shells", Program.Status());
        Play("hold 0.3");
        Sees("camera (0.00, 1.60, -2.10)");
        Play("release");
        Assert.EndsWith("playing ", Program.Status());
        Play("wait 3");
        Assert.True(s.Camera.localPosition == new Vector3(0f, 1.6f, 0f));
    }

    [Fact]
    public void LookTurnsPitchWithinNinetyDegreesAndYawAndTouchTurnsByTheClick()
    {
        Sees("cursor Locked hidden");
        // Looking by (64, 32) gives pitch 310, yaw 100. A look of -640 is held at pitch 90. In
        // touch mode a press at x 1920 adds 50 to yaw.
        Play("look 64 32");
        Sees("pitch 310 yaw 100 |");
        Play("look 0 -640");
        Sees("pitch 90 yaw 100 |");
        Play("touch on", "press 1920 540");
        Sees("cursor None shown", "pitch 90 yaw 150 |");
    }

    [Fact]
    public void SpawnLaunchesWavesUnderTheCapAndEachObjectLivesFiveSeconds()
    {
        Rigidbody[] first = UnityEngine.Object.FindObjectsOfType<Rigidbody>();
        // The lower bound is 150·cos 15°, about 144.9.
        Assert.InRange(first.Length, 1, 3);
        // Spawn points lean up to 15 degrees.
        Assert.All(first, body => Assert.InRange(body.addedForce.y, 150f * MathF.Cos(MathF.PI / 12f), 200f));
        Assert.All(first, body => Assert.Equal(new Vector3(0f, 360f, 0f), body.addedTorque));
        // The first wave came on frame 1; frames last 1/64 s.
        for (int frame = 2; frame <= 10 * 64; frame++)
        {
            Engine.Step();
            // Fewer than the cap of 4 when a wave starts, plus at most one object a spawn point.
            Assert.InRange(UnityEngine.Object.FindObjectsOfType<Rigidbody>().Length, 1, 6);
            // The first object stays active through frame 320, which is 5 s, and is gone after
            // that.
            Assert.Equal(frame <= 5 * 64, first[0].gameObject.activeInHierarchy);
        }
    }

    [Fact]
    public void SpawnResumesWhenReactivatedAtTheCap()
    {
        GameObject spawner = UnityEngine.Object.FindObjectsOfType<Spawn>()[0].gameObject;
        // The cap is reached by 4 s; the hits keep the round going.
        Play("fruit 9", "wait 4");
        spawner.SetActive(false);
        Play("wait 6");
        spawner.SetActive(true);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<Rigidbody>());
    }

    [Fact]
    public void RetrySlidesTheImageInThenReloadsTheGameKeepingTheHighScore()
    {
        // The 3 points make the round 13 s long. At 0.2 s after Retry the image is mid slide, at
        // 0.45 s it is at zero, and at 0.7 s the scene has been reloaded.
        Play("fruit 3", "wait 13.1", "click Retry", "wait 0.2");
        GameScene played = s;
        Assert.InRange(s.MovingImage.rectTransform.anchoredPosition.y, 1f, 1199f);
        Play("wait 0.25");
        Assert.True(s.MovingImage.rectTransform.anchoredPosition == Vector3.zero);
        Play("wait 0.25");
        Assert.NotSame(played, s);
        Sees("scene Game | score 0 | High Score: 3 | time 10 | hearts 3 | cursor");
    }

    [Fact]
    public void GameOverScreenPlaysItsSoundAndMenuLoadsTheMenuAndQuitQuits()
    {
        Play("wait 10.1");
        Sees("ScreenSound");
        Play("click Quit", "click Menu", "wait 0.7");
        Assert.True(Engine.QuitCalled);
        Assert.Equal("scene Menu", Program.Status());
    }

    [Fact]
    public void GameOverScreenWorksSilentlyWithoutAnAudioSource()
    {
        ScriptPantalllaGameOverTransicion screen = s.GameOverCanvas.GetComponent<ScriptPantalllaGameOverTransicion>();
        // Reflection clears the private audio source so the buttons are checked with none.
        screen.GetType().GetField("audioSource", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(screen, null);
        Play("wait 10.1", "click Quit");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void UnlocksFollowTheSavedHighScoreAndItem1DoublesTheScore()
    {
        StartWithHighScore(250);
        // A saved 250 unlocks AK47 and Item1 but not PVZ. Item1 doubles a 3 point hit to 6, and
        // clicking the locked PVZ leaves normalMap shown.
        Sees("AK47 on white PVZ off gray Item1 on white");
        Play("fruit 3", "click Item1", "click AK47", "click PVZ");
        Sees("score 6 |", "shown goldenAK47 normalMap item1 |");
    }

    [Fact]
    public void DeleteDataClearsTheHighScoreAndScoreAndRelocksAtOnce()
    {
        StartWithHighScore(500);
        Play("fruit 4", "click DeleteData");
        Sees("score 0 |", "AK47 off gray PVZ off gray Item1 off gray");
        // Reading with a default of -1 shows the key holds 0 rather than being deleted.
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore", -1));
    }

    [Fact]
    public void ButtonClickPlaysOnceWhilePlayingAndWarnsWhenUnassigned()
    {
        Play("wait 10.1", "click Quit");
        Sees("QuitClick");
        // A second click 0.1 s later does not start the sound again, and 0.25 s after the first
        // click it is no longer playing.
        Play("wait 0.1", "click Quit", "wait 0.15");
        Assert.DoesNotContain("QuitClick", Program.Status());
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        new GameObject("Loose button").AddComponent<BotonSonido>();
        // The warning shows on the next frame, once the new component has run.
        Engine.Step();
        Assert.Contains("Warning: El botón", log.ToString());
    }
}
