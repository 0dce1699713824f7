using System;
using System.Linq;
using UnityEngine;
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
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Execute(line);
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        GameScene.Register();
        SceneManager.LoadScene("Game");
        Engine.Step();
    }

    public static void Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
        GameScene scene = GameScene.Current;
        switch (words.FirstOrDefault())
        {
            case "wait":
                Engine.Run(Number(1));
                break;
            case "press":
                Engine.MousePosition = new Vector3(Number(1), Number(2), 0f);
                Engine.MouseHeld = true;
                Engine.Step();
                break;
            case "hold":
                Engine.Run(Number(1));
                break;
            case "release":
                Engine.MouseHeld = false;
                Engine.Step();
                break;
            case "look":
                Engine.MouseX = Number(1);
                Engine.MouseY = Number(2);
                Engine.Step();
                break;
            case "touch":
                scene.Look.controlCursorWithTouch = words[1] == "on";
                break;
            case "fruit":
                for (int i = 0; i < (words.Length > 1 ? Number(1) : 1); i++)
                {
                    scene.Score.OnFruitHit();
                }
                break;
            case "bomb":
                scene.Score.OnBombHit();
                break;
            case "click":
                Engine.Click(scene.Buttons[words[1]]);
                break;
            default:
                Console.WriteLine("Commands: wait S, press X Y, hold S, release, look DX DY, touch on|off, fruit [N], bomb, click NAME");
                break;
        }
    }

    public static string Status()
    {
        string name = SceneManager.GetActiveScene().name;
        GameScene s = GameScene.Current;
        if (name != "Game")
        {
            return "scene " + name;
        }
        string status = $"scene Game | score {s.ScoreText.text} | {s.MaxScoreText.text} | time {s.TimeText.text} | hearts {s.Hearts.Count(h => h.activeSelf)}";
        if (s.GameOverCanvas.activeSelf)
        {
            status += $" | game over alpha {s.CanvasGroup.alpha:F2} \"{s.FinalScoreText.text}\" \"{s.HighScoreText.text}\"";
        }
        float pitch = s.Camera.localRotation.eulerAngles.x, yaw = s.Body.localRotation.eulerAngles.y;
        status += $" | cursor {Cursor.lockState} {(Cursor.visible ? "shown" : "hidden")} | camera {s.Camera.localPosition}";
        status += $" pitch {(pitch > 180f ? pitch - 360f : pitch):F0} yaw {(yaw > 180f ? yaw - 360f : yaw):F0}";
        status += $" | alive {UnityEngine.Object.FindObjectsOfType<Rigidbody>().Length}";
        status += " | shown " + string.Join(" ", s.Unlockables.Where(u => u.activeSelf).Select(u => u.name));
        status += " | " + string.Join(" ", new[] { "AK47", "PVZ", "Item1" }.Select(b => $"{b} {(s.Buttons[b].interactable ? "on" : "off")} {(s.Buttons[b].GetComponent<UnityEngine.UI.Image>().color == Color.white ? "white" : "gray")}"));
        string effects = (s.Shooting.shootEffect.isPlaying ? " effect1" : "") + (s.Shooting.shootEffect2.isPlaying ? " effect2" : "");
        return status + " | playing" + string.Join(",", s.Sounds.Where(p => p.Value.isPlaying).Select(p => " " + p.Key)) + effects;
    }
}
