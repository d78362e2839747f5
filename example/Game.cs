// The host's part of the game: it loads the scene, runs the frame loop and turns typed commands into touches and taps.
// After each command it prints the screen: what the device showed, the active UI and one line of the world.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game holds the one Scene it reads from. Its static Main reads commands, and each Run call
/// advances the engine through EngineHost by whole frames.
/// </summary>
public class Game
{
    /// <summary>
    /// One frame is 1/60 s, about 0.0167 s. Hold and wait turn their seconds into a count of these
    /// frames, so 0.5 s becomes Round(30) = 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    public const string Help = "commands: tap NAME | hold SECONDS | wait SECONDS | show | quit";

    /// <summary>
    /// Set only by Launch. Screen and World read the UI and the world through it, so a Game made
    /// with new alone has no scene to describe.
    /// </summary>
    public Scene scene;

    public static void Main()
    {
        Game game = Launch();
        Console.WriteLine(Help);
        string line;
        // ReadLine returns null at the end of input. That ends the loop just as quit does, and
        // EngineHost.Quit still runs afterwards.
        while ((line = Console.ReadLine()) != null)
        {
            string screen = game.Run(line);
            // Run returns null only for quit. Unknown verbs and bad numbers still return text to
            // print.
            if (screen == null)
            {
                break;
            }
            Console.Write(screen);
        }
        EngineHost.Quit();
    }

    /// <summary>Builds and loads the scene, then runs its first frame.</summary>
    public static Game Launch()
    {
        // The scene objects exist before EngineHost.LoadScene is called, and one frame runs before
        // the game is returned, so the first command starts one frame in.
        var game = new Game { scene = Scene.Build() };
        EngineHost.LoadScene();
        EngineHost.Frame(FrameTime);
        return game;
    }

    /// <summary>Runs one command and returns the screen; null for quit.</summary>
    public string Run(string command)
    {
        // Splits at the first run of spaces into at most two words, so "tap Buy2000" gives verb
        // "tap" and argument "Buy2000", and anything after the verb stays whole. A blank line
        // gives an empty verb, which falls through to the help text.
        string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : string.Empty;
        string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
        float seconds = 0f;
        // Only hold and wait need a number. The invariant culture reads "1.5" the same on any
        // machine, and a bad number returns a message before any frame runs.
        if ((verb == "hold" || verb == "wait") && !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            return $"{verb} takes a number of seconds\n";
        }
        switch (verb)
        {
            case "tap":
                bool tapped = false;
                // tapped is set only inside the callback handed to Frame. It stays false if Tap
                // returns false, and then the notice is put before the screen text. A second,
                // plain frame follows the tap.
                EngineHost.Frame(FrameTime, () => tapped = EngineHost.Tap(argument));
                EngineHost.Frame(FrameTime);
                return (tapped ? string.Empty : $"nothing to tap named {argument}\n") + Screen();
            case "hold":
                // The finger stays down for the given time. Frames(0, false) then runs exactly one
                // frame with the finger up, because Frames never runs fewer than one.
                Frames(seconds, true);
                Frames(0f, false);
                return Screen();
            case "wait":
                Frames(seconds, false);
                return Screen();
            case "show":
                return Screen();
            case "quit":
                return null;
            default:
                return Help + "\n";
        }
    }

    /// <summary>At least one frame, with or without a finger on the screen.</summary>
    public void Frames(float seconds, bool finger)
    {
        // fingerDown keeps this value after the method returns, so the next frames run with
        // whatever the last call set.
        EngineHost.fingerDown = finger;
        // The count is seconds / FrameTime rounded, with a minimum of 1. For example, wait 2 gives
        // 120 frames, wait 0.01 gives Round(0.6) = 1, and wait 0 or a negative time still gives 1.
        for (int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0; i--)
        {
            EngineHost.Frame(FrameTime);
        }
    }

    public string Screen()
    {
        var text = new StringBuilder();
        // What the device showed is printed first and then cleared, so each of its lines appears
        // in one screen only.
        EngineHost.screen.ForEach(line => text.AppendLine(line));
        EngineHost.screen.Clear();
        // Only direct children of the canvas count as panels. Each active one prints on a single
        // line with its contents.
        Transform canvas = scene.ui.transform;
        for (int i = 0; i < canvas.childCount; i++)
        {
            GameObject panel = canvas.GetChild(i).gameObject;
            if (panel.activeSelf)
            {
                text.AppendLine($"[{panel.name}]{Describe(panel.transform)}");
            }
        }
        return text.AppendLine(World()).ToString();
    }

    /// <summary>Texts, pictures by sprite name, buttons and toggles as [Name] (or (Name) when they take no tap).</summary>
    private static string Describe(Transform node)
    {
        var text = new StringBuilder();
        for (int i = 0; i < node.childCount; i++)
        {
            GameObject child = node.GetChild(i).gameObject;
            // An inactive child hides its whole subtree, because the recursion below is skipped
            // too.
            if (!child.activeSelf)
            {
                continue;
            }
            // A Button wins over a Toggle on the same object. A null Button casts to a null
            // Behaviour, so ?? then tries the Toggle.
            Behaviour tappable = (Behaviour)child.GetComponent<Button>() ?? child.GetComponent<Toggle>();
            if (tappable != null)
            {
                text.Append(tappable.enabled ? $" [{child.name}]" : $" ({child.name})");
            }
            Text label = child.GetComponent<Text>();
            // Text that is empty or only whitespace is left out.
            if (label != null && label.text.Trim().Length > 0)
            {
                text.Append(' ').Append(label.text.Trim());
            }
            Image image = child.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                text.Append($" <{image.sprite.name}>");
            }
            // Depth-first, so nested elements follow their parent on the same line.
            text.Append(Describe(child.transform));
        }
        return text.ToString();
    }

    private string World()
    {
        // The season clip's name is shown only while seasonAudio plays, and "-" otherwise. fx is
        // likewise "-" when no particle system is playing.
        string season = scene.background.seasonAudio.isPlaying ? scene.background.seasonAudio.clip.name : "-";
        string fx = string.Join(",", scene.particles.Where(p => p.isPlaying).Select(p => p.name));
        // The invariant culture keeps decimal points as dots. cloud is the red channel of the
        // cloud's colour, and lightning is the count of objects tagged Thunder.
        string line = string.Format(CultureInfo.InvariantCulture,
            "world: {0} y={1:F1} cam={2:F1} score={3} stamina={4:F2} coins={5} thunder={6} music={7} season={8} fx={9} cloud={10:F2} lightning={11}",
            scene.character.curStatue, scene.character.transform.localPosition.y, scene.camera.transform.localPosition.y,
            GameControl.Score, scene.stamina.value, scene.runCoins.text, GameControl.isThunder ? "on" : "off",
            scene.audio.musicsource.isPlaying ? "on" : "off", season, fx.Length > 0 ? fx : "-", scene.cloud.color.r,
            GameObject.FindGameObjectsWithTag("Thunder").Length);
        // The title and the best-score line are added only when the title has a sprite or the line
        // is active.
        SpriteRenderer title = scene.background.seasonTextSp;
        if (title.sprite != null)
        {
            line += string.Format(CultureInfo.InvariantCulture, " title={0}@{1:F1}", title.sprite.name, title.transform.localPosition.y);
        }
        if (scene.bestScoreLine.activeSelf)
        {
            line += string.Format(CultureInfo.InvariantCulture, " bestline={0:F1}", scene.bestScoreLine.transform.localPosition.y);
        }
        return line;
    }
}
