using UnityEngine;
using TMPro;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance; //Instance of ScoreManager
    public TextMeshProUGUI scoreText; //Text on Top-Left
    public TextMeshProUGUI totalScoreText;
    private int score = 0; //Current score
    public static int totalScore = 0;

    void Start()
    {
        // The first instance stays until a scene load destroys it; then the new scene's one
        // takes over.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        // Refreshed every frame so that changes to the static total from other scripts show.
        totalScoreText.text = totalScore.ToString();
    }

    public void ChangeScore(int value)
    {
        score += value;
        scoreText.text = score.ToString();

        // Once totalScore is negative it no longer changes here.
        if (totalScore >= 0)
        {
            totalScore += value;
            totalScoreText.text = totalScore.ToString();
        }
    }

    public void SetScore(int value)
    {
        totalScore = value;
        totalScoreText.text = totalScore.ToString();
    }
}
