/*
 * Drives the game from text. Main starts the build's first scene through Scenes, then passes each
 * input line to Run until input ends or Engine.quit is set. Run splits the line and lets Do act on
 * the current scene: it touches the joystick, holds a key, fakes a trigger hit, invokes a
 * behaviour's method by name or types into a validator. It then returns any output of the command
 * followed by the Status line. The only state kept here is the text and caret of each typed-into
 * field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the game from typed commands, one a line, and prints a status line after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Keyed by validator name, so "type Digit 1" followed by "type Digit 2" continues the same
    /// field from the text and caret the first left.
    /// </summary>
    static readonly Dictionary<string, (string text, int caret)> fields = new Dictionary<string, (string, int)>();

    public static void Main()
    {
        Scenes.Start();
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Carries out one command; every command but wait is followed by one frame.
    /// </summary>
    public static string Run(string line)
    {
        // An empty or all-space line gives no words, so words[0] throws inside the try and the
        // line is answered with a "can't do" message.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            string said = Do(words);
            if (words[0] != "wait")
                Engine.Frame();
            return (said == null ? "" : said + Environment.NewLine) + Status();
        }
        catch (Exception e)
        {
            // Click invokes through reflection, which wraps the method's own exception; the inner
            // exception carries the message the method threw.
            return "can't do \"" + line + "\": " + (e.InnerException ?? e).Message;
        }
    }

    static string Do(string[] words)
    {
        // Null in scenes without a joystick, such as the menus; touch, drag and release there
        // throw, and Run reports it.
        Joystick joystick = UnityEngine.Object.FindObjectOfType<Joystick>();
        switch (words[0])
        {
            // Runs round(seconds / 0.02) frames: "wait 2" is 100 frames, while "wait 0.01" rounds
            // to none. The invariant culture keeps the dot as the decimal point.
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return null;
            case "touch": joystick.OnPointerDown(Finger(words)); return null;
            case "drag": joystick.OnDrag(Finger(words)); return null;
            case "release": joystick.OnPointerUp(new PointerEventData()); return null;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); return null;
            case "hit": Hit(words[1]); return null;
            case "click": return Click(words[1], words.Skip(2).ToArray());
            case "type": return Type(words[1], words[2]);
            default: throw new FormatException("unknown command");
        }
    }

    static PointerEventData Finger(string[] words)
    {
        return new PointerEventData { position = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) };
    }

    /// <summary>The player's trigger touches a collider with that tag.</summary>
    static void Hit(string tag)
    {
        GameObject other = new GameObject(tag) { tag = tag };
        Scenes.player.SendMessage("OnTriggerEnter2D", other.AddComponent<Collider2D>());
    }

    /// <summary>A button: the public method of that name on the behaviour in the scene that has it.</summary>
    static string Click(string methodName, string[] args)
    {
        foreach (MonoBehaviour behaviour in Engine.Components<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (method == null)
                continue;
            // Words are matched to parameters by position and converted to each parameter's type;
            // extra words are ignored, and too few throw.
            object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result = method.Invoke(method.IsStatic ? null : behaviour, values);
            // A void method returns null, so nothing is printed for it.
            return result == null ? null : methodName + " returned " + result;
        }
        throw new MissingMethodException("no behaviour in the scene has " + methodName);
    }

    /// <summary>An input field using that TMP validator; text and caret are kept between characters.</summary>
    static string Type(string validatorName, string chars)
    {
        Type type = typeof(TMP_DigitValidator).Assembly.GetType("TMPro.TMP_" + validatorName + "Validator", true);
        TMP_InputValidator validator = (TMP_InputValidator)Activator.CreateInstance(type);
        // For a name not seen before, TryGetValue leaves the default tuple, whose null text is
        // made empty with caret 0. The tuple is a copy, so it is stored back after typing.
        fields.TryGetValue(validatorName, out var field);
        field.text ??= "";
        foreach (char ch in chars)
            validator.Validate(ref field.text, ref field.caret, ch);
        fields[validatorName] = field;
        return validatorName + " field \"" + field.text + "\" caret " + field.caret;
    }

    public static string Status()
    {
        GameObject player = Scenes.player;
        // GameObject's == counts destroyed screens as null, so the screens of a scene that was
        // left are not listed.
        string[] shown = new[] { Scenes.winScreen, Scenes.gameOverScreen, Scenes.finalGameOverScreen }
            .Where(screen => screen != null && screen.activeSelf).Select(screen => screen.name).ToArray();
        return "scene " + SceneManager.GetActiveScene().name
            + " | player " + (player == null ? "-" : FormattableString.Invariant($"({player.transform.position.x:0.00}, {player.transform.position.y:0.00})"))
            + " | lives " + PlayerController.lives
            + " | score " + (Scenes.scoreLabel == null ? "-" : Scenes.scoreLabel.text)
            + " | total " + ScoreManager.totalScore
            + " | screens " + (shown.Length == 0 ? "none" : string.Join(",", shown))
            + " | quit " + Engine.quit;
    }
}
