/*
 * Runs the game from text. Each scene is built by Scenes.Build after Engine.Clear empties the last
 * one. Each typed line becomes held keys, axis values, a frame count and a frame length, which
 * Line hands to Input.Set before stepping Engine.Frame. A SceneManager.LoadScene request made
 * during a frame is picked up after that frame; it loads the new scene and drops the line's
 * remaining frames. Screen then reads the live scene back as text, together with the GUI boxes and
 * the sounds played during the line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scenes, turns a typed line into the input of its frames, runs them
/// and shows the screen.
/// </summary>
public class Game
{
    readonly string controller;

    public Game(string scene = "Menu", string controller = null)
    {
        this.controller = controller;
        Load(scene);
    }

    public string Scene { get; private set; }

    public bool Quit => Application.quitRequested;

    void Load(string scene)
    {
        Engine.Clear();
        Scene = scene;
        // Only the Play scene gets the controller; every other scene name builds the menu buttons.
        Scenes.Build(scene, scene == "Play" ? controller : null);
    }

    /// <summary>
    /// One line: the keys held by their KeyCode names, axes as NAME=VALUE (MouseX for "Mouse X"),
    /// xN for N frames, dt=S for frames of S seconds; or "click NAME" or "hover" for the ButtonFX.
    /// </summary>
    public string Line(string line)
    {
        var keys = new List<KeyCode>();
        var axes = new Dictionary<string, float>();
        int frames = 1;
        float dt = 0.02f;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Emptied first so that Screen lists only the sounds of this line.
        AudioSource.played.Clear();
        if (words.Length > 0 && (words[0] == "click" || words[0] == "hover"))
        {
            // First throws when no ButtonFX is in the scene, as in Play; Program then prints the
            // message.
            var fx = Engine.Scene.Select(o => o.GetComponent<ButtonFX>()).First(b => b != null);
            if (words[0] == "hover") fx.HoverSound();
            else
            {
                fx.ClickSound();
                // The second word names a public method of ButtonFX, e.g. "click ExitClic".
                typeof(ButtonFX).GetMethod(words[1]).Invoke(fx, null);
            }
        }
        else
            foreach (var word in words)
            {
                var pair = word.Split('=');
                // Checked before the '=' split: "x5" gives 5 frames, "MouseX=0.3" sets the "Mouse
                // X" axis, and any other word without '=' must be a KeyCode name such as Space.
                if (word[0] == 'x') frames = int.Parse(word.Substring(1));
                else if (pair[0] == "dt") dt = float.Parse(pair[1], CultureInfo.InvariantCulture);
                else if (pair.Length == 2) axes[pair[0].Replace("Mouse", "Mouse ")] = float.Parse(pair[1], CultureInfo.InvariantCulture);
                else keys.Add(Enum.Parse<KeyCode>(word));
            }
        Input.Set(keys, axes);
        for (int i = 0; i < frames && !Quit; i++)
        {
            Engine.Frame(dt);
            if (SceneManager.requested != null)
            {
                Load(SceneManager.requested);
                SceneManager.requested = null;
                break;
            }
        }
        return Screen();
    }

    public string Screen()
    {
        var screen = new StringBuilder($"== {Scene} ==\n");
        foreach (var o in Engine.Scene)
        {
            if (o.GetComponent<Text>() is Text text) screen.Append($"{o.name}: {text.text}\n");
            if (o.GetComponent<Scrollbar>() is Scrollbar bar) screen.Append($"{o.name}: {bar.size.ToString("0.00", CultureInfo.InvariantCulture)}\n");
            if (o.tag == "Player") screen.Append($"position: {o.transform.position}\n");
            if (o.GetComponent<ButtonFX>() != null) screen.Append("click GameClic | AboutGameClic | Avtor | MenuVClic | ExitClic; hover\n");
        }
        foreach (var box in GUI.boxes) screen.Append($"[{box}]\n");
        if (AudioSource.played.Count > 0)
            screen.Append("played: " + string.Join(", ", AudioSource.played.GroupBy(c => c).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)) + "\n");
        return screen.ToString();
    }
}
