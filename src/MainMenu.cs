/*
 * Menu buttons: starting resets the static lives to 3 and the final score to 0, then loads the
 * next scene in build order; quitting also calls the SDK's exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void StartGame()
    {
        PlayerController.lives = 3;
        PlayerController.scoreNumberFinal = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void QuitGame()
    {
        Application.Quit();
        com.brirevio.sdk.BrirevioSDK.GetInstance().Exit();
        Debug.Log("Quitting Game.");
    }
}
