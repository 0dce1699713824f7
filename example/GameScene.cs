/*
 * Builds the Game scene by hand: it creates each game object, attaches the game's scripts, and
 * fills their private serialized fields by reflection through Set, so the scripts hold the same
 * references a loaded scene would give them. Build publishes the new instance in Current before
 * wiring anything, and keeps the objects that Program's Status reads and its commands drive:
 * texts, hearts, canvas, camera, body, and the Buttons and Sounds dictionaries keyed by object
 * name. Each call replaces Current with a fresh set of objects.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Game" from the game's scripts, wired as the Inspector would wire them, and
/// keeps what a player sees of it.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Assigned only in Build, so after a load of another scene it still points at the last Game
    /// scene's objects.
    /// </summary>
    public static GameScene Current { get; private set; }

    public ScoreManager Score;
    public TextMeshPro ScoreText, MaxScoreText, TimeText;
    public TextMeshProUGUI FinalScoreText, HighScoreText;
    public GameObject[] Hearts;
    public GameObject GameOverCanvas;
    public CanvasGroup CanvasGroup;
    public Image MovingImage;
    public Transform Body, Camera;
    public ScriptMoverPersonaje Look;
    public ScriptDisparo Shooting;
    /// <summary>
    /// Filled in the order of the fields array in Build, so entries alternate normal object, then
    /// its unlocked version.
    /// </summary>
    public readonly List<GameObject> Unlockables = new List<GameObject>();
    public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
    public readonly Dictionary<string, AudioSource> Sounds = new Dictionary<string, AudioSource>();

    public static GameScene Build()
    {
        // Current is set first, before any object exists, so it already refers to this scene while
        // the rest is wired.
        GameScene s = Current = new GameScene();

        // The body turns left and right; its camera looks up and down and shoots.
        s.Body = new GameObject("Player").transform;
        GameObject camera = Child("Main Camera", s.Body);
        camera.transform.localPosition = new Vector3(0f, 1.6f, 0f);
        // As the body's child, the camera's world position and rotation follow the body's yaw, so
        // Status reads pitch from the camera and yaw from the body.
        s.Camera = camera.transform;
        s.Look = camera.AddComponent<ScriptMoverPersonaje>();
        s.Shooting = camera.AddComponent<ScriptDisparo>();
        s.Shooting.shootEffect = Child("MuzzleFlash", s.Camera).AddComponent<ParticleSystem>();
        s.Shooting.shootEffect2 = Child("Shells", s.Camera).AddComponent<ParticleSystem>();
        // A length of 0.3 s becomes a clip of 13230 samples at 44100 Hz, which is 0.3 s again.
        s.Shooting.shootAudioSourceOne = s.Sound("SingleShot", 0.3f, s.Camera);
        s.Shooting.shootAudioSourceLoop = s.Sound("ShotLoop", 0.5f, s.Camera);
        s.Shooting.mainCamera = s.Camera;

        GameObject spawner = new GameObject("Spawner");
        // Wired while inactive, so that its OnEnable finds its fields set, as in a loaded scene.
        spawner.SetActive(false);
        Spawn spawn = spawner.AddComponent<Spawn>();
        Transform[] points = new Transform[3];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = Child("Spawn point " + i, spawner.transform).transform;
            // For i = 0, 1, 2 this gives x = -2, 0, 2 at z = 8, with a roll of -15, 0 and 15
            // degrees.
            points[i].localPosition = new Vector3(i * 2f - 2f, 0f, 8f);
            points[i].localRotation = Quaternion.Euler(0f, 0f, i * 15f - 15f);
        }
        Set(spawn, "spawnPoints", points);
        Set(spawn, "prefabs", new List<GameObject> { Prefab("Apple"), Prefab("Orange"), Prefab("Bomb") });
        spawner.SetActive(true);

        GameObject manager = new GameObject("ScoreManager");
        s.Score = manager.AddComponent<ScoreManager>();
        // The assignment inside the argument stores the component in this class and hands the same
        // object to ScoreManager, so Status prints exactly the text the script writes.
        Set(s.Score, "currentScoreText", s.ScoreText = Child("Score", manager.transform).AddComponent<TextMeshPro>());
        Set(s.Score, "maxScoreText", s.MaxScoreText = Child("Max score", manager.transform).AddComponent<TextMeshPro>());
        Set(s.Score, "timeText", s.TimeText = Child("Time", manager.transform).AddComponent<TextMeshPro>());
        s.Hearts = new[] { Child("Heart 1", manager.transform), Child("Heart 2", manager.transform), Child("Heart 3", manager.transform) };
        Set(s.Score, "hearts", s.Hearts);
        AudioSource typing = s.Sound("Typing", 0.1f, manager.transform);
        // Set before the source is handed over, so once played it keeps playing past its 0.1 s
        // clip until stopped.
        typing.loop = true;
        Set(s.Score, "typingSound", typing);
        Set(s.Score, "gameOverSound", s.Sound("GameOverSound", 1.5f, manager.transform));
        Set(s.Score, "scriptsToDisable", new MonoBehaviour[] { s.Look, s.Shooting });
        Set(s.Score, "spawnFrutas", spawner);

        s.GameOverCanvas = new GameObject("Game over canvas");
        Transform canvas = s.GameOverCanvas.transform;
        Set(s.Score, "gameOverCanvas", s.GameOverCanvas);
        Set(s.Score, "gameOverCanvasGroup", s.CanvasGroup = s.GameOverCanvas.AddComponent<CanvasGroup>());
        Set(s.Score, "finalScoreText", s.FinalScoreText = Child("Final score", canvas).AddComponent<TextMeshProUGUI>());
        Set(s.Score, "highScoreText", s.HighScoreText = Child("High score", canvas).AddComponent<TextMeshProUGUI>());
        ScriptPantalllaGameOverTransicion screen = s.GameOverCanvas.AddComponent<ScriptPantalllaGameOverTransicion>();
        Set(screen, "movingImage", s.MovingImage = Child("Transition", canvas).AddComponent<Image>());
        s.MovingImage.rectTransform.anchoredPosition = new Vector3(0f, 1200f, 0f);
        foreach (string name in new[] { "Retry", "Menu", "Quit" })
        {
            Button button = s.AddButton(name, canvas);
            BotonSonido click = button.gameObject.AddComponent<BotonSonido>();
            Set(click, "button", button);
            Set(click, "audioSource", s.Sound(name + "Click", 0.2f, button.transform));
            // Lower-cased names give retryButton, menuButton and quitButton; the field names must
            // match exactly or Set throws.
            Set(screen, name.ToLower() + "Button", button);
        }
        // A length of 0 gives this source no clip; the screen receives its one-second clip (44100
        // samples at 44100 Hz) separately as soundClip.
        Set(screen, "audioSource", s.Sound("ScreenSound", 0f, canvas));
        Set(screen, "soundClip", AudioClip.Create("Game over screen", 44100, 1, 44100, false));
        // Deactivated only after all its children and scripts are attached; Status prints the
        // game-over details only while it is active again.
        s.GameOverCanvas.SetActive(false);

        // The normal objects show until the unlocked ones replace them.
        GameObject unlocks = new GameObject("Unlocks");
        UnlockableObjectsManager objects = unlocks.AddComponent<UnlockableObjectsManager>();
        string[] fields = { "normalAK47", "goldenAK47", "normalMap", "pvzMap", "normalObject", "item1" };
        for (int i = 0; i < fields.Length; i++)
        {
            GameObject shown = Child(fields[i], unlocks.transform);
            // Even indexes are the normal objects, so normalAK47, normalMap and normalObject start
            // shown and goldenAK47, pvzMap and item1 hidden.
            shown.SetActive(i % 2 == 0);
            s.Unlockables.Add(shown);
            Set(objects, fields[i], shown);
        }
        UnlockManager unlockManager = unlocks.AddComponent<UnlockManager>();
        Set(unlockManager, "unlockableObjectsManager", objects);
        Set(unlockManager, "scoreManager", s.Score);
        foreach (string name in new[] { "AK47", "PVZ", "Item1", "DeleteData" })
        {
            Button button = s.AddButton(name, unlocks.transform);
            // Status reads this Image's colour, which starts white, to report the button as white
            // or gray; without it GetComponent returns null there.
            button.gameObject.AddComponent<Image>();
            Set(unlockManager, "button" + name, button);
            // The scene's persistent listener, which names the method to call.
            button.onClick.AddListener((System.Action)System.Delegate.CreateDelegate(typeof(System.Action), unlockManager, "OnButton" + name + "Pressed"));
        }
        return s;
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    // A prefab is kept inactive: only its copies take part in the scene.
    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Status counts active Rigidbody objects as alive; an inactive prefab is not found, so
        // only spawned copies count.
        prefab.AddComponent<Rigidbody>();
        prefab.SetActive(false);
        return prefab;
    }

    private AudioSource Sound(string name, float seconds, Transform parent)
    {
        AudioSource source = Child(name, parent).AddComponent<AudioSource>();
        // For example 0.2 s gives 8820 samples; a length of 0 or less leaves the clip null.
        if (seconds > 0f)
        {
            source.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }
        // The indexer assignment replaces an earlier source of the same name instead of throwing.
        return Sounds[name] = source;
    }

    private Button AddButton(string name, Transform parent)
    {
        // Same overwrite rule as Sounds: a repeated name keeps only the newest button.
        return Buttons[name] = Child(name, parent).AddComponent<Button>();
    }

    // The engine's serializer sets private [SerializeField] fields from the scene file.
    private static void Set(object target, string field, object value)
    {
        // GetField with Instance and NonPublic finds only non-public fields declared on the
        // target's own class; a misspelled or public name yields null and a
        // NullReferenceException, and a value of the wrong type an ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
