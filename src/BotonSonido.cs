/*
 * Plays an AudioSource when a Button is clicked. The listener is added in Start only when both
 * references are set. Clicks that arrive while the sound is still playing are ignored rather than
 * restarting it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonSonido : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private Button button;

    private void Start()
    {
        if (button != null && audioSource != null)
        {
            button.onClick.AddListener(PlaySound);
        }
        else
        {
            Debug.LogWarning("El botón o el AudioSource no están asignados en el Inspector.");
        }
    }

    private void PlaySound()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }
}
