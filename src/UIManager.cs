/*
 * Handles level UI buttons and the Escape key: loading the next level, retrying or going back to
 * the menu, sharing a link with the displayed score, and exiting through the SDK when it asks for
 * that. IncreaseLives adds lives and refreshes the label through PlayerController's static
 * reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System;
using com.brirevio.sdk;

public class UIManager : MonoBehaviour
{

    public TMP_Text scoreText;

    public static void IncreaseLives(int num, string reason)
    {
        PlayerController.lives += num;
        // newlivesTotal is only set in PlayerController.Update, so this needs a player that has
        // run at least one frame.
        PlayerController.newlivesTotal.text = Convert.ToString(PlayerController.lives);
    }

    public void OnNextLevelButton()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape key was pressed.");

            // The SDK's exit is used when it asks for it; otherwise the game quits itself.
            if (BrirevioSDK.GetInstance().ShouldUseSDKExit())
            {
                BrirevioSDK.GetInstance().Exit();
            }
            else
            {
                Application.Quit();
                Debug.Log("Game exited");
            }
        }
    }

    public void OnShareButton()
    {
        string url = "http://twitter.com/intent/tweet";
        string language = "en";
        string default_text = "I have just gained " + scoreText.text + " point(s) on The Falling Noob! Download the app here: ";

        // The message and the language are each URL-escaped before being joined as query
        // parameters.
        Application.OpenURL(url + "?text=" + WWW.EscapeURL(default_text) + "&lang=" + WWW.EscapeURL(language));
    }

    public void OnRetryButton()
    {
        if (PlayerController.lives >= 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public void OnQuitButton()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
