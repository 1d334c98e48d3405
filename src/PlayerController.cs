/*
 * Drives the falling player from a joystick and turns its collisions into level results. Move
 * reads the stick each frame into movement, and FixedUpdate pushes the Rigidbody sideways from it.
 * A Ground contact shows the win screen. An Enemy or Wall contact costs a life and shows a
 * game-over screen. Each of these copies ScoreManager's displayed score into the final texts and
 * scoreNumberFinal. The static lives, score and flags keep their values across scene loads and are
 * shared with the menu, UI and scroller scripts.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    //Scroll Settings
    public static float scrollSpeed = -1.5f;

    //Player Settings
    [Header("Player Settings")]
    private float moveSpeed = 2f;  
    private float getDrag = 0.0001f;
    public static bool isDead = false;
    public static bool isAlive = true;

    public AdManager adManager;

    public Joystick joystick;
    private Vector2 movement;

    //Player Objects
    public Rigidbody2D rig;
    public GameObject player;


    //Scripts
    public static int lives = 3;

    public GameObject gameOverScreen;
    public GameObject winScreen;
    public GameObject finalGameOverScreen;

    public TMP_Text scoreText;
    public TMP_Text finalscoreTextWin;
    public TMP_Text finalscoreTextLose;
    public TMP_Text finalscoreTextGameOver;
    public static int scoreNumberFinal;

    public static bool gameOver = false;

    public int livesNew;
    public static TMP_Text newlivesTotal;
    public TMP_Text livesTotal;

    int scoreNumber;


    void Start()
    {
        // Parenting the camera to the player makes it follow; each collision branch below
        // unparents it so the view stays put when the player is removed.
        Camera.main.transform.SetParent(this.transform);
        livesTotal.text = Convert.ToString(lives);
        gameOver = false;

        adManager = FindObjectOfType<AdManager>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();

        // Republishes the label through a static field so the static UIManager.IncreaseLives can
        // update it without an instance.
        newlivesTotal = livesTotal;
    }

    public void Move()
    {
        //Up/Down
        if (joystick.Vertical >= 0.2f)
        {
            movement.y = moveSpeed;
            rig.drag = 1.5f;
            rig.gravityScale = 0.05f;
        }
        else if (joystick.Vertical <= 0.2f)
        {
            // Any reading under 0.2, including a centred stick at 0, lands here, so the player
            // falls under full gravity unless the stick is pushed up.
            movement.y = -moveSpeed;
            rig.drag = 0f;
            rig.gravityScale = 1f;
        }

        //Left/Right
        if (joystick.Horizontal >= 0.2f)
        {
            movement.x = moveSpeed;
        }
        else if (joystick.Horizontal <= -0.2f)
        {
            movement.x = -moveSpeed;
        }
        else
        {
            // Inside the ±0.2 dead zone the sideways push stops.
            movement.x = 0f;
        }
    }

    public void saveScores()
    {
        // Outside the scene named Game the score is saved and then reset to 0; inside it the
        // running value is kept.
        if (SceneManager.GetActiveScene() != SceneManager.GetSceneByName("Game"))
        {
            Debug.Log("Got here saving score");
            PlayerPrefs.SetInt("Score", scoreNumberFinal);
            Debug.Log("Saving score as dddd " + scoreNumberFinal);
            scoreNumberFinal = 0;
        }
        else
        {
            PlayerPrefs.SetInt("Score", scoreNumberFinal);
            Debug.Log("Saving score as " + scoreNumberFinal);
        }
    }

    public int getSavedScores()
    {
        // A missing key reads as 0.
        int savedScore = PlayerPrefs.GetInt("Score");
        Debug.Log("Returning saved score of " + savedScore);
        // ChangeScore adds the saved value to both totals, then totalScore is overwritten: with
        // totalScore 5 and a saved 10 it goes to 15 and then back to 10, while the level score
        // keeps the added 10.
        ScoreManager.instance.ChangeScore(savedScore);
        ScoreManager.totalScore = savedScore;
        return savedScore;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //If player hits ground
        if (other.gameObject.tag == "Ground")
        {
            // Only on Level4 does reaching the ground also play a video ad.
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Level4"))
            {
                adManager.VideoAd();
            }
            
            scoreText = ScoreManager.instance.scoreText;

            finalscoreTextWin.text = scoreText.text;
            finalscoreTextLose.text = scoreText.text;

            // Parses the displayed score; text that isn't an integer makes Convert throw.
            scoreNumberFinal = Convert.ToInt32(finalscoreTextWin.text);

            Camera.main.transform.parent = null;
            player.SetActive(false);
            winScreen.SetActive(true);
        }

        //If player hits enemy
        if (other.gameObject.tag == "Enemy")
        {
            scoreText = ScoreManager.instance.scoreText;
            finalscoreTextWin.text = scoreText.text;
            finalscoreTextLose.text = scoreText.text;

            Camera.main.transform.parent = null;
            lives--;
            livesTotal.text = Convert.ToString(lives);

            // On the last life the final game-over screen replaces the retry screen, and lives
            // stays at 0 in this branch.
            if (lives == 0)
            {
                finalGameOverScreen.SetActive(true);
            }
            else
            {
                gameOverScreen.SetActive(true);
            }

            scoreNumberFinal = Convert.ToInt32(finalscoreTextWin.text);

            Destroy(player);
            player.SetActive(false);
            isDead = true;
            gameOver = true;
        }

        //If player hits wall
        if (other.gameObject.tag == "Wall")
        {
            scoreText = ScoreManager.instance.scoreText;
            finalscoreTextWin.text = scoreText.text;
            finalscoreTextLose.text = scoreText.text;

            Camera.main.transform.parent = null;
            lives--;
            livesTotal.text = Convert.ToString(lives);

            if (lives == 0)
            {
                finalGameOverScreen.SetActive(true);
                // Unlike the enemy branch, a wall hit on the last life refills lives to 3.
                lives = 3;
            }
            else
            {
                gameOverScreen.SetActive(true);
            }

            scoreNumberFinal = Convert.ToInt32(finalscoreTextWin.text);

            Destroy(player);
            player.SetActive(false);
            isDead = true;
            gameOver = true;
        }

        if (other.gameObject.tag == "Item")
        {
            Destroy(other.gameObject);
            // Parses the current label text; with a score of 3 or more the angular drag becomes
            // half of the body's linear drag.
            scoreNumber = Convert.ToInt32(scoreText.text);

            if (scoreNumber > 2)
            {
                getDrag = GetComponent<Rigidbody2D>().drag;
                // For example, a drag of 1.5 gives an angularDrag of 0.75.
                rig.angularDrag = (getDrag / 100) * 50; //Gets the original drag and makes it 50% less
            }
            
        }
    }

    void FixedUpdate()
    {
        // Only the horizontal input is applied: a full push gives a force of 2 × 2 = 4 along x
        // each physics step, and the Rigidbody's drag and gravity handle the fall.
        Vector2 force = new Vector2(moveSpeed * movement.x, 0);
        rig.AddForce(force);


    }
}
