using System;
using System.IO;
using System.Linq;
using com.brirevio.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Each job through the example's scenes and commands, with the engine stand-in's frames.</summary>
public class JobTests
{
    /// <summary>Starts the game as the example does and goes straight to that scene.</summary>
    static PlayerController Play(string scene)
    {
        PlayerController.lives = 3;
        ScoreManager.totalScore = 0;
        Scenes.Start();
        // Splash is scene 0 and is already loaded by Scenes.Start. Any other scene is requested,
        // and the frame that follows loads it at that frame's end.
        if (scene != "Splash")
        {
            SceneManager.LoadScene(scene);
            Engine.Frame();
        }
        return Object.FindObjectOfType<PlayerController>();
    }

    static string[] Run(params string[] lines) => lines.Select(Program.Run).ToArray();
    static string Scene => SceneManager.GetActiveScene().name;
    static StringWriter CaptureLog() { StringWriter log = new StringWriter(); Console.SetOut(log); return log; }

    [Fact]
    public void ExamplePlaysFromTypedCommands()
    {
        Play("Splash");
        // "wait 2" is 100 frames, enough for the splash to hand over to the menu; "click
        // StartGame" runs the frame that loads Game.
        string[] lines = Run("wait 2", "click StartGame", "click ChangeScore 3", "hit Item", "hit Ground", "fly");
        Assert.Equal("scene MainMenu | player - | lives 3 | score - | total 0 | screens none | quit False", lines[0]);
        Assert.StartsWith("scene Game | player (0.00, 0.00) | lives 3 | score 0 |", lines[1]);
        // The Item hit leaves the 3 points from ChangeScore in both the level score and the total.
        Assert.EndsWith("| score 3 | total 3 | screens none | quit False", lines[3]);
        Assert.EndsWith("| score 3 | total 3 | screens WinScreen | quit False", lines[4]);
        Assert.Equal("can't do \"fly\": unknown command", lines[5]);
    }

    [Fact]
    public void SplashShowsItsTextThenTheMainMenu()
    {
        Play("Splash");
        GameObject semText = Object.FindObjectOfType<splashScreen>().semText;
        // At 49 frames the text is still hidden, and the 50th frame (one second) shows it. The
        // switch to MainMenu comes on the 100th frame.
        Engine.Run(0.98f);
        Assert.False(semText.activeSelf);
        Engine.Run(0.02f);
        Assert.True(semText.activeSelf);
        Engine.Run(0.98f);
        Assert.Equal("Splash", Scene);
        Engine.Run(0.02f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuStartsTheFirstLevelAndQuits()
    {
        Play("MainMenu");
        PlayerController.lives = 0;
        PlayerController.scoreNumberFinal = 9;
        Run("click StartGame");
        // StartGame resets the lives from 0 to 3 and the final score from 9 to 0.
        Assert.Equal(("Game", 3, 0), (Scene, PlayerController.lives, PlayerController.scoreNumberFinal));
        Play("MainMenu");
        Run("click QuitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void StickUpBrakesTheFallAndSidewaysPushes()
    {
        Rigidbody2D rig = Play("Game").rig;
        // Each finger command runs one frame; the drop is then measured over the next 50 frames.
        float Fall(string finger)
        {
            Run(finger);
            float y = rig.transform.position.y;
            Engine.Run(1);
            return y - rig.transform.position.y;
        }
        // A touch at (150, 250) is the stick straight up, Vertical 1, which sets drag 1.5 and
        // gravity scale 0.05. Dragging to (150, 50), Vertical -1, restores drag 0 and full
        // gravity, and the body falls over 4 units farther.
        float braked = Fall("touch 150 250");
        Assert.Equal((1.5f, 0.05f), (rig.drag, rig.gravityScale));
        Assert.True(Fall("drag 150 50") > braked + 4);
        Assert.Equal((0f, 1f), (rig.drag, rig.gravityScale));

        float Push(string finger)
        {
            Run(finger);
            float speed = rig.velocity.x;
            Engine.Frame();
            return rig.velocity.x - speed;
        }
        // A full sideways stick changes velocity.x by 0.08 in one 0.02 s frame, in either
        // direction. At (165, 150), which is Horizontal 0.15, the push is 0.
        Assert.Equal(0.08, Push("drag 250 150"), 4);
        Assert.Equal(-0.08, Push("drag 50 150"), 4);
        Assert.Equal(0, Push("drag 165 150"), 4);
    }

    [Fact]
    public void GroundWinsAndShowsAnAdOnLevel4Only()
    {
        foreach (string level in new[] { "Game", "Level4" })
        {
            PlayerController player = Play(level);
            Run("click ChangeScore 5");
            StringWriter log = CaptureLog();
            Run("hit Ground");
            Assert.True(Scenes.winScreen.activeSelf);
            Assert.Equal(("5", "5", 5), (player.finalscoreTextWin.text, player.finalscoreTextLose.text, PlayerController.scoreNumberFinal));
            // Both levels show the win screen and a final score of 5, but only Level4 prints the
            // ad.
            Assert.Equal(level == "Level4", log.ToString().Contains("Advertisement.Show video"));
        }
    }

    [Fact]
    public void EnemyAndWallTakeALifeAndEndTheRun()
    {
        Play("Game");
        Scroller scroller = Object.FindObjectOfType<Scroller>();
        Run("hit Enemy");
        // The first enemy costs one of three lives, shows the game over screen and destroys the
        // player, leaving the camera's Scroller with no target.
        Assert.Equal((2, true), (PlayerController.lives, Scenes.gameOverScreen.activeSelf));
        Assert.True(Scenes.player == null);
        Assert.Null(scroller.target);

        foreach (string tag in new[] { "Enemy", "Wall" })
        {
            PlayerController.lives = 1;
            Run("click OnRetryButton", "hit " + tag);
            // On a retried level with one life left, an Enemy drops lives to 0 while a Wall leaves
            // them at 3. Both show the final game over screen and not the plain one.
            Assert.Equal((tag == "Wall" ? 3 : 0, true, false), (PlayerController.lives, Scenes.finalGameOverScreen.activeSelf, Scenes.gameOverScreen.activeSelf));
            Assert.Null(Object.FindObjectOfType<Scroller>().target);
        }
    }

    [Fact]
    public void ItemIsTakenAndPastTwoPointsHalvesTheAngularDrag()
    {
        Rigidbody2D rig = Play("Game").rig;
        Run("touch 150 250");
        GameObject item = new GameObject("Item") { tag = "Item" };
        // Sent by hand so the item's object can be checked afterwards: it is gone after the frame,
        // and at score 0 the angular drag keeps its 0.05.
        Scenes.player.SendMessage("OnTriggerEnter2D", item.AddComponent<Collider2D>());
        Engine.Frame();
        Assert.True(item == null);
        Assert.Equal(0.05f, rig.angularDrag);

        Run("click ChangeScore 3", "hit Item");
        // With 3 points, the next item sets the angular drag to 0.75.
        Assert.Equal(0.75, rig.angularDrag, 4);
    }

    [Fact]
    public void SavedScoreIsZeroedOutsideGameAndLoadedIntoScoreManager()
    {
        Play("Game");
        PlayerController.scoreNumberFinal = 7;
        Run("click saveScores");
        Assert.Equal((7, 7), (PlayerPrefs.GetInt("Score"), PlayerController.scoreNumberFinal));

        Play("Level2");
        ScoreManager.totalScore = 4;
        Run("click saveScores");
        // In Game, the final score 7 is saved and kept. In Level2 the save leaves the stored 7 and
        // zeroes the final score, and getSavedScores then loads 7 into both labels and the total.
        Assert.Equal((7, 0), (PlayerPrefs.GetInt("Score"), PlayerController.scoreNumberFinal));
        Run("click getSavedScores");
        Assert.Equal(("7", "7", 7), (Scenes.scoreLabel.text, ScoreManager.instance.totalScoreText.text, ScoreManager.totalScore));
    }

    [Fact]
    public void ScoreCountsInTheLevelAndTheTotalUntilNegative()
    {
        Play("Game");
        ScoreManager scores = ScoreManager.instance;
        scores.ChangeScore(5);
        scores.ChangeScore(-8);
        scores.ChangeScore(10);
        // The changes 5, -8 and 10 make 7 in the level label. The total goes to 5, then -3, and
        // once it is negative the 10 is not added.
        Assert.Equal(("7", -3), (Scenes.scoreLabel.text, ScoreManager.totalScore));
        scores.SetScore(4);
        Assert.Equal("4", scores.totalScoreText.text);

        Run("click OnRetryButton", "click ChangeScore 2", "hit Ground");
        // After the retry, 2 points and a Ground hit give a final score of 2 and a total of 6,
        // that is, 4 plus 2.
        Assert.Equal((6, 2), (ScoreManager.totalScore, PlayerController.scoreNumberFinal));
    }

    [Fact]
    public void CameraClosesTheGapAndTilesLeapfrog()
    {
        Play("Game");
        Transform camera = Camera.main.transform;
        camera.position = new Vector3(2, 5, -10);
        Engine.Frame();
        Vector3 gap = camera.position - Scenes.player.transform.position;
        // One frame shrinks the camera's offset from the player, (2, 5), to a fifth, (0.4, 1), and
        // keeps z at -10.
        Assert.Equal((0.4, 1, -10), (Math.Round(gap.x, 4), Math.Round(gap.y, 4), gap.z));

        Scroller scroller = Object.FindObjectOfType<Scroller>();
        Transform[][] pairs = { new[] { scroller.backGround, scroller.backGroundRepeat }, new[] { scroller.wallLeft, scroller.wallLeftRepeat }, new[] { scroller.wallRight, scroller.wallRightRepeat } };
        for (int frame = 0; frame < 150; frame++)
        {
            Engine.Frame();
            foreach (Transform[] pair in pairs)
            {
                float lower = Math.Min(pair[0].position.y, pair[1].position.y), upper = Math.Max(pair[0].position.y, pair[1].position.y);
                // On every frame, each pair must stay exactly 10 apart, and the camera's y must
                // lie within what the pair covers, each tile reaching 5 above and below its
                // centre.
                Assert.True(upper - lower == 10 && lower - 5 <= camera.position.y && camera.position.y <= upper + 5);
            }
        }
        // 150 frames is 3 s of falling, past y -40, so the tiles must have leapfrogged past their
        // starting span of -10 to 10.
        Assert.True(camera.position.y < -40);
    }

    [Fact]
    public void UIButtonsChangeLivesAndScenesAndShareTheScore()
    {
        PlayerController player = Play("Game");
        Run("wait 0.02", "click IncreaseLives 2 bonus", "click ChangeScore 5");
        // The wait runs one frame before the clicks. IncreaseLives 2 takes lives from 3 to 5, and
        // the label shows it.
        Assert.Equal(("5", 5), (player.livesTotal.text, PlayerController.lives));
        StringWriter log = CaptureLog();
        Run("click OnShareButton");
        // The shared text is escaped for the URL and carries the score 5.
        Assert.Contains("OpenURL http://twitter.com/intent/tweet?text=I%20have%20just%20gained%205%20point%28s%29%20on%20", log.ToString());
        Assert.Contains("%3A%20&lang=en", log.ToString());

        Run("click OnNextLevelButton", "click ChangeScore 5", "click OnRetryButton");
        // In Level2, a retry with lives left zeroes the label, while with lives at -1 the retry
        // keeps the 5.
        Assert.Equal(("Level2", "0"), (Scene, Scenes.scoreLabel.text));
        PlayerController.lives = -1;
        Run("click ChangeScore 5", "click OnRetryButton");
        Assert.Equal("5", Scenes.scoreLabel.text);
        Run("click OnQuitButton");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void EscapeQuitsThroughTheSdkOrTheGame()
    {
        Play("Game");
        StringWriter log = CaptureLog();
        Run("key Escape");
        Assert.Contains("Game exited", log.ToString());
        // With the SDK exit off, Escape logs "Game exited" and sets the quit flag.
        Assert.True(Engine.quit);
        Play("Game");
        BrirevioSDK.GetInstance().useSDKExit = true;
        Run("key Escape");
        // The SDK instance is static and shared by all tests, so the flag is put back before the
        // assertion.
        BrirevioSDK.GetInstance().useSDKExit = false;
        Assert.True(Engine.quit);
    }
}
