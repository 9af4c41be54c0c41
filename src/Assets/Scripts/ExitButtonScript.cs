using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitButtonScript : MonoBehaviour
{
    // Called when the button is clicked
    public void OnButtonClick() {
        // Restores normal time, because the pause menu sets timeScale to zero.
        Time.timeScale = 1f;
        // Load the main menu scene
        SceneManager.LoadScene("Main Menu");
        AudioManagerScript.Instance.PlayMainMenuMusic();
    }
}
