/*
 * Builds each scene by hand. Start registers the six scenes with Engine in build order and loads
 * the first. Each fill method creates that scene's objects and wires their fields the way the
 * inspector would. The level fill also records the player, the three end screens and the score
 * label in static fields for Program's status line and the tests.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The engine's part: the scenes in build order, each filled in code as its inspector would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Overwritten by each level fill; after a level is left, they keep pointing at destroyed
    /// objects, which compare equal to null.
    /// </summary>
    public static GameObject player, winScreen, gameOverScreen, finalGameOverScreen;
    public static TextMeshProUGUI scoreLabel;

    public static void Start()
    {
        // Build indices are Splash 0, MainMenu 1, and the four levels 2 to 5, which are all filled
        // alike.
        Engine.Start(("Splash", FillSplash), ("MainMenu", FillMainMenu), ("Game", FillLevel), ("Level2", FillLevel), ("Level3", FillLevel), ("Level4", FillLevel));
    }

    public static void FillSplash()
    {
        GameObject semText = new GameObject("semText");
        // Starts hidden; JobTests expects it to be shown after one second of splash.
        semText.SetActive(false);
        new GameObject("Splash").AddComponent<splashScreen>().semText = semText;
    }

    public static void FillMainMenu()
    {
        new GameObject("MainMenu").AddComponent<MainMenu>();
    }

    /// <summary>
    /// The player falls from (0, 0) in a shaft of tiles 10 high; the joystick's centre is at
    /// (150, 150) on the screen.
    /// </summary>
    public static void FillLevel()
    {
        player = new GameObject("Player");
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.player = player;
        controller.rig = player.AddComponent<Rigidbody2D>();
        controller.joystick = new GameObject("Joystick").AddComponent<Joystick>();
        // A touch at (150, 250) is 100 above this centre, which over the joystick's default radius
        // of 100 gives Vertical 1.
        controller.joystick.transform.position = new Vector3(150, 150, 0);

        ScoreManager scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        // One label is shared by ScoreManager, PlayerController, UIManager and Status, so a text
        // set by any of them is what all the others read.
        scoreManager.scoreText = scoreLabel = Label("Score", "0");
        scoreManager.totalScoreText = Label("TotalScore", "0");
        controller.scoreText = scoreLabel;
        new GameObject("UIManager").AddComponent<UIManager>().scoreText = scoreLabel;
        new GameObject("AdManager").AddComponent<AdManager>();

        controller.winScreen = winScreen = Screen("WinScreen");
        controller.gameOverScreen = gameOverScreen = Screen("GameOverScreen");
        controller.finalGameOverScreen = finalGameOverScreen = Screen("FinalGameOverScreen");
        controller.livesTotal = Label("Lives", "3");
        controller.finalscoreTextWin = Label("FinalScoreWin", "0");
        controller.finalscoreTextLose = Label("FinalScoreLose", "0");
        controller.finalscoreTextGameOver = Label("FinalScoreGameOver", "0");

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        Scroller scroller = camera.AddComponent<Scroller>();
        scroller.target = player.transform;
        // Each pair is a tile centred at y -5 and its repeat at y 5. With height 10 they cover y
        // -10 to 10 without overlap. The background sits at x 0 and the walls at x -3 and 3.
        scroller.backGround = Tile("BackGround", 0, -5);
        scroller.backGroundRepeat = Tile("BackGroundRepeat", 0, 5);
        scroller.wallLeft = Tile("WallLeft", -3, -5);
        scroller.wallLeftRepeat = Tile("WallLeftRepeat", -3, 5);
        scroller.wallRight = Tile("WallRight", 3, -5);
        scroller.wallRightRepeat = Tile("WallRightRepeat", 3, 5);
    }

    static TextMeshProUGUI Label(string name, string text)
    {
        TextMeshProUGUI label = new GameObject(name).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static GameObject Screen(string name)
    {
        GameObject screen = new GameObject(name);
        screen.SetActive(false);
        return screen;
    }

    static Transform Tile(string name, float x, float y)
    {
        GameObject tile = new GameObject(name);
        tile.AddComponent<BoxCollider2D>().size = new Vector2(1, 10);
        tile.transform.position = new Vector3(x, y, 0);
        return tile.transform;
    }
}
