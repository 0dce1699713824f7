/*
 * Enables three unlock buttons based on the high score saved in PlayerPrefs, greys out the locked
 * ones and forwards presses to UnlockableObjectsManager. The button states are read at Start and
 * again after the data-reset button wipes the saved high score. The Item1 unlock also doubles the
 * current score through ScoreManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockManager : MonoBehaviour
{
    [SerializeField] private Button buttonAK47;
    [SerializeField] private Button buttonPVZ;
    [SerializeField] private Button buttonItem1; 
    [SerializeField] private Button buttonDeleteData; 

    [SerializeField] private UnlockableObjectsManager unlockableObjectsManager;

    [SerializeField] private ScoreManager scoreManager;

    private int requiredScoreAK47 = 250;
    private int requiredScorePVZ = 500;
    private int requiredScoreItem1 = 100; 

    void Start()
    {
        buttonAK47.interactable = false;
        buttonPVZ.interactable = false;
        buttonItem1.interactable = false; 

        UpdateButtonStates();
    }

    private void UpdateButtonStates()
    {
        // Example: a saved 300 unlocks Item1 (100) and AK47 (250) but not PVZ (500); a score equal
        // to a threshold unlocks it.
        int highScore = PlayerPrefs.GetInt("HighScore", 0);

        buttonAK47.interactable = highScore >= requiredScoreAK47;
        buttonPVZ.interactable = highScore >= requiredScorePVZ;
        buttonItem1.interactable = highScore >= requiredScoreItem1;  

        buttonAK47.GetComponent<Image>().color = buttonAK47.interactable ? Color.white : Color.gray;
        buttonPVZ.GetComponent<Image>().color = buttonPVZ.interactable ? Color.white : Color.gray;
        buttonItem1.GetComponent<Image>().color = buttonItem1.interactable ? Color.white : Color.gray; 
    }

    public void OnButtonAK47Pressed()
    {
        // A Button that is not interactable raises no onClick; this check also covers direct calls
        // to the method.
        if (buttonAK47.interactable)
        {
            unlockableObjectsManager.ShowAK47();
            Debug.Log("AK47 dorada activada, AK47 normal oculta.");
        }
    }

    public void OnButtonPVZPressed()
    {
        if (buttonPVZ.interactable)
        {
            unlockableObjectsManager.ShowPVZ();
            Debug.Log("Mapa PVZ activado, mapa normal oculto.");
        }
    }

    public void OnButtonItem1Pressed()
    {
        if (buttonItem1.interactable)
        {
            unlockableObjectsManager.ShowItem1();
            scoreManager.DoubleScore();
            Debug.Log("Item 1 activado, objeto normal oculto y puntaje duplicado.");
        }
    }

    public void OnButtonDeleteDataPressed()
    {
        // Save writes PlayerPrefs to disk right away instead of waiting for a normal quit.
        PlayerPrefs.SetInt("HighScore", 0);
        PlayerPrefs.Save();
        // Also sets the running score in ScoreManager to 0.
        scoreManager.ResetCurrentScore();

        // Reading PlayerPrefs again after the wipe greys out all three buttons, since 0 is below
        // every threshold.
        UpdateButtonStates();
        Debug.Log("HighScore ha sido reseteado a 0.");
    }
}
