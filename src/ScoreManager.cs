/*
 * Keeps a round's score, high score, countdown and hearts, and ends the round when the time or the
 * hearts run out. A fruit hit adds a point and a second; a bomb hit takes 15 points, 20 seconds
 * and a heart. Every score change passes through UpdateScoreText, which raises the high score and
 * saves it to PlayerPrefs when it is beaten. IncreaseScore, DecreaseScore and DoubleScore then
 * raise OnScoreChanged. Timer ticks once a second while isGameActive holds; FreezeGame clears that
 * flag, shuts gameplay down and shows the game-over canvas with a fade and typed text.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    [Header("UI Elements")]
    [SerializeField] private TextMeshPro currentScoreText;
    [SerializeField] private TextMeshPro maxScoreText;
    [SerializeField] private TextMeshPro timeText;
    [SerializeField] private TextMeshProUGUI finalScoreText;
    [SerializeField] private TextMeshProUGUI highScoreText;
    [SerializeField] private AudioSource typingSound;

    [Header("Game Over Elements")]
    [SerializeField] private AudioSource gameOverSound;

    [Header("Hearts")]
    [SerializeField] private GameObject[] hearts;

    [Header("Cameras")]
    [SerializeField] private Camera gameCamera;
    [SerializeField] private Camera endGameCamera;

    [Header("Game Over Canvas")]
    [SerializeField] private GameObject gameOverCanvas;
    [SerializeField] private CanvasGroup gameOverCanvasGroup;

    [Header("Scripts to Disable")]
    [SerializeField] private MonoBehaviour[] scriptsToDisable;

    [Header("Spawn Frutas")]
    [SerializeField] private GameObject spawnFrutas;

    private int currentScore;
    private int highScore;
    private int textsBeingTyped;
    public float remainingTime = 10f;
    public bool isGameActive = true;
    public int heartsVisible = 3;
    public int CurrentScore => currentScore;
    public int HighScore => highScore;
    public event Action<int> OnScoreChanged;

    private void Start()
    {
        // Loads the saved best so it carries over between sessions; it is 0 on the first run.
        highScore = PlayerPrefs.GetInt("HighScore", 0);
        UpdateScoreText();
        UpdateMaxScoreText();
        UpdateTimeText();
        StartCoroutine(Timer());
    }

    public void IncreaseScore()
    {
        currentScore++;
        UpdateScoreText();
        // Each point also adds one more second to the clock.
        AddTime(1f);
        OnScoreChanged?.Invoke(currentScore);
    }

    public void DecreaseScore()
    {
        // Example: 10 points becomes -5 and is clamped to 0, so the score never goes below zero
        // here.
        currentScore -= 15;
        if (currentScore < 0)
        {
            currentScore = 0;
        }
        UpdateScoreText();
        OnScoreChanged?.Invoke(currentScore);
    }

    public void DoubleScore()
    {
        // Adds the score to itself, so 7 becomes 14; the doubled value can set a new high score.
        currentScore += currentScore;
        UpdateScoreText();
        OnScoreChanged?.Invoke(currentScore);
    }

    private void UpdateScoreText()
    {
        currentScoreText.text = currentScore.ToString();
        // The high score is saved as soon as it is beaten, not at the end of the round.
        if (currentScore > highScore)
        {
            highScore = currentScore;
            PlayerPrefs.SetInt("HighScore", highScore);
            UpdateMaxScoreText();
        }
    }

    private void UpdateMaxScoreText()
    {
        maxScoreText.text = "High Score: " + highScore.ToString();
    }

    private void UpdateTimeText()
    {
        // Rounded up, so 0.4 s left shows 1, and the display reaches 0 only when the time is
        // spent.
        timeText.text = Mathf.Ceil(remainingTime).ToString();
    }

    private void AddTime(float seconds)
    {
        remainingTime += seconds;
    }

    private void SubtractTime(float seconds)
    {
        remainingTime -= seconds;
        if (remainingTime < 0f)
        {
            remainingTime = 0f;
        }
    }

    private IEnumerator Timer()
    {
        while (isGameActive)
        {
            yield return new WaitForSeconds(1f);
            // A bomb can end the game during the wait; the countdown stops there, so the game
            // over does not run twice.
            if (!isGameActive)
            {
                yield break;
            }
            // Starting from 10, the round lasts ten ticks unless fruit hits add time; after a bomb
            // clamps the time to 0, the next tick ends the round.
            remainingTime--;
            UpdateTimeText();
            if (remainingTime <= 0f)
            {
                FreezeGame();
            }
        }
    }

    private void FreezeGame()
    {
        isGameActive = false;
        foreach (MonoBehaviour script in scriptsToDisable)
        {
            script.enabled = false;
        }
        // Destroy only takes effect at the end of the frame, so the spawner is deactivated first
        // to stop it at once.
        if (spawnFrutas != null)
        {
            spawnFrutas.SetActive(false);
            Destroy(spawnFrutas);
        }
        finalScoreText.text = currentScore.ToString();
        highScoreText.text = "High Score: " + highScore.ToString();
        gameOverCanvas.SetActive(true);
        StartCoroutine(FadeInCanvasGroup(gameOverCanvasGroup, 0.4f));
        gameOverSound.Play();
        // ScriptMoverPersonaje re-locks the cursor every frame while it is enabled, so it must be
        // one of the disabled scripts for this unlock to stay.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // Both texts type at the same time; each string is passed in before its coroutine clears
        // the field.
        StartCoroutine(ShowTextWithTypingEffect(finalScoreText, finalScoreText.text));
        StartCoroutine(ShowTextWithTypingEffect(highScoreText, highScoreText.text));
    }

    private IEnumerator FadeInCanvasGroup(CanvasGroup canvasGroup, float duration)
    {
        float elapsedTime = 0f;
        canvasGroup.alpha = 0f;
        while (elapsedTime < duration)
        {
            // Unscaled time keeps the fade running even if the time scale is changed.
            elapsedTime += Time.unscaledDeltaTime;
            canvasGroup.alpha = Mathf.Clamp01(elapsedTime / duration);
            yield return null;
        }
        canvasGroup.alpha = 1f;
    }

    private IEnumerator ShowTextWithTypingEffect(TextMeshProUGUI textMesh, string text)
    {
        textMesh.text = "";
        textsBeingTyped++;
        typingSound.Play();
        foreach (char letter in text)
        {
            textMesh.text += letter;
            yield return new WaitForSecondsRealtime(0.15f);
        }
        // The texts share the sound, so the last one typed stops it.
        if (--textsBeingTyped == 0)
        {
            typingSound.Stop();
        }
    }

    public void OnFruitHit()
    {
        IncreaseScore();
    }

    public void OnBombHit()
    {
        DecreaseScore();
        // With 10 s left, taking 20 s clamps the clock to 0.
        SubtractTime(20f);
        // Hearts are hidden from the last one down: starting at 3, hits hide hearts[2], hearts[1]
        // and then hearts[0]. The hit that hides the last heart ends the round, so hearts must
        // hold at least heartsVisible items.
        if (heartsVisible > 0)
        {
            hearts[heartsVisible - 1].SetActive(false);
            heartsVisible--;
            if (heartsVisible <= 0)
            {
                FreezeGame();
            }
        }
    }

    public void ResetCurrentScore()
    {
        currentScore = 0;
        UpdateScoreText();
    }
}
