/*
 * Runs the game as a text loop: Start registers the scene builders and loads Game, then each line
 * from standard input goes through Execute, which turns it into mouse input, frames or direct
 * script calls, and Status prints the resulting state. Commands act on GameScene.Current, which
 * each load of Game replaces. The loop ends at end of input or once the game has asked to quit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the scene "Game" and plays it from commands read on standard input, one a
/// line, printing what a player would see after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        string line;
        // QuitCalled is checked before reading, so the status after a quitting command is still
        // printed and no further line is read.
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Execute(line);
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        Engine.RegisterScene("Game", () => GameScene.Build());
        // The menu's contents are not among the game's files.
        Engine.RegisterScene("Menu", () => { });
        // LoadScene only records the request; the Step that follows builds Game and runs its first
        // frame, so the first Status already shows the scene.
        SceneManager.LoadScene("Game");
        Engine.Step();
    }

    public static void Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture makes "0.5" parse with a dot in every locale; a missing word
        // throws IndexOutOfRangeException.
        float Number(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
        GameScene scene = GameScene.Current;
        // An empty line gives null here and falls to the help text.
        switch (words.FirstOrDefault())
        {
            case "wait":
            case "hold":
                // Run steps Math.Round(S / FrameTime) frames at 64 per second, so "wait 0.5" runs
                // 32 frames; hold differs only in that the mouse stays held meanwhile.
                Engine.Run(Number(1));
                break;
            case "press":
                Engine.MousePosition = new Vector3(Number(1), Number(2), 0f);
                Engine.MouseHeld = true;
                // One frame passes, in which the button reads as just pressed.
                Engine.Step();
                break;
            case "release":
                Engine.MouseHeld = false;
                Engine.Step();
                break;
            case "look":
                Engine.MouseX = Number(1);
                Engine.MouseY = Number(2);
                // Step clears both axes at its end, so each look turns the view during exactly one
                // frame.
                Engine.Step();
                break;
            case "touch":
                // Any word but "on" turns touch control off; no frame passes.
                scene.Look.controlCursorWithTouch = words[1] == "on";
                break;
            case "fruit":
                // Defaults to one hit; all hits land without any frame passing between them.
                int hits = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < hits; i++)
                {
                    scene.Score.OnFruitHit();
                }
                break;
            case "bomb":
                scene.Score.OnBombHit();
                break;
            case "click":
                // An unknown name throws KeyNotFoundException; the listeners run only while the
                // button is interactable and active in the hierarchy.
                Engine.Click(scene.Buttons[words[1]]);
                break;
            default:
                Console.WriteLine("Commands: wait S, press X Y, hold S, release, look DX DY, touch on|off, fruit [N], bomb, click NAME");
                break;
        }
    }

    public static string Status()
    {
        GameScene s = GameScene.Current;
        string scene = SceneManager.GetActiveScene().name;
        // Outside Game, Current still holds the old scene's objects, so only the scene name is
        // printed.
        if (scene != "Game")
        {
            return "scene " + scene;
        }
        string gameOver = s.GameOverCanvas.activeSelf ? $" | game over alpha {s.CanvasGroup.alpha:F2} \"{s.FinalScoreText.text}\" \"{s.HighScoreText.text}\"" : "";
        // "gray" stands for any colour other than exact white.
        IEnumerable<string> buttons = new[] { "AK47", "PVZ", "Item1" }.Select(b => $"{b} {(s.Buttons[b].interactable ? "on" : "off")} {(s.Buttons[b].GetComponent<Image>().color == Color.white ? "white" : "gray")}");
        IEnumerable<string> playing = s.Sounds.Where(p => p.Value.isPlaying).Select(p => p.Key)
            .Concat(new[] { s.Shooting.shootEffect, s.Shooting.shootEffect2 }.Where(e => e.isPlaying).Select(e => e.gameObject.name));
        // Pitch is an euler angle in 0..360, so a camera tilted 10 degrees the other way shows
        // 350; alive counts only active Rigidbody objects.
        return $"scene Game | score {s.ScoreText.text} | {s.MaxScoreText.text} | time {s.TimeText.text} | hearts {s.Hearts.Count(h => h.activeSelf)}{gameOver}"
            + $" | cursor {Cursor.lockState} {(Cursor.visible ? "shown" : "hidden")} | camera {s.Camera.localPosition}"
            + $" pitch {s.Camera.localRotation.eulerAngles.x:F0} yaw {s.Body.localRotation.eulerAngles.y:F0} | alive {UnityEngine.Object.FindObjectsOfType<Rigidbody>().Length}"
            + $" | shown {string.Join(" ", s.Unlockables.Where(u => u.activeSelf).Select(u => u.name))} | {string.Join(" ", buttons)} | playing {string.Join(" ", playing)}";
    }
}
