/*
 * Runs the game-over screen's buttons: retry reloads the current scene, menu loads the scene named
 * Menu, and quit closes the application. Retry and menu first slide an image to anchoredPosition
 * zero over 0.4 s and then wait 0.2 s, so the scene change comes after the transition. A sound
 * plays once at Start if both the source and the clip are set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScriptPantalllaGameOverTransicion : MonoBehaviour
{ 
    [Header("Image to Move")]
    [SerializeField] private Image movingImage;
    [SerializeField] private Button retryButton;
    [SerializeField] private Button menuButton;
    [SerializeField] private Button quitButton;

    [Header("Audio Settings")]
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip soundClip; 

    void Start()
    {
        retryButton.onClick.AddListener(OnRetryButtonClicked);
        menuButton.onClick.AddListener(OnMenuButtonClicked);
        quitButton.onClick.AddListener(OnQuitButtonClicked);
        PlaySound();
    }

    private void OnRetryButtonClicked()
    {
        StartCoroutine(MoveImageAndRestart());
    }

    private void OnMenuButtonClicked()
    {
        StartCoroutine(MoveImageAndLoadMenu());
    }

    private void OnQuitButtonClicked()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

    IEnumerator MoveImageAndRestart()
    {
        yield return StartCoroutine(AnimateImageToCenter());
        yield return new WaitForSeconds(0.2f);
        // Reloading the active scene by name restarts the round from the scene's initial state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    IEnumerator MoveImageAndLoadMenu()
    {
        yield return StartCoroutine(AnimateImageToCenter());
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("Menu");
    }

    IEnumerator AnimateImageToCenter()
    {
        Vector3 originalPosition = movingImage.rectTransform.anchoredPosition;
        Vector3 targetPosition = Vector3.zero;
        float elapsedTime = 0f;
        float duration = 0.4f;

        while (elapsedTime < duration)
        {
            // The fraction elapsed/duration rises from 0 toward 1 in scaled time; for example, at
            // 0.2 s the image is halfway there.
            movingImage.rectTransform.anchoredPosition = Vector3.Lerp(originalPosition, targetPosition, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // The loop ends before the fraction reaches 1, so this snaps the image to the exact
        // target.
        movingImage.rectTransform.anchoredPosition = targetPosition; 
    }

    private void PlaySound()
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.clip = soundClip; 
            audioSource.Play();
        }
    }
}
