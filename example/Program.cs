// The start: it plays the host's part. It builds the menu (scene 0) and the level scene (scene 1)
// as the game's scene files would hold them, runs frames, and hands a player's taps and keys to
// the scripts, one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController.Wrappers;

public static class Game
{
    /// <summary>
    /// 1/64 is exact in binary, so at time scale 1 the clock moves in exact steps: wait 0.5 is
    /// exactly 32 frames.
    /// </summary>
    public const float frame = 1 / 64f;

    /// <summary>
    /// The loop ends at the end of input or once a script calls Application.Quit, which sets
    /// Engine.quit.
    /// </summary>
    public static void Main()
    {
        Open();
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// The builder must be set before Load calls it. quit is cleared so an earlier quit does not
    /// end the loop, and the frame runs Start on the active scripts before any command.
    /// </summary>
    public static void Open()
    {
        Engine.BuildScene = Build;
        Engine.quit = false;
        Engine.Load(0);
        Engine.Frame(frame);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "wait")
        {
            // Whole frames, rounded up: wait 0.01 is 0.64 frames, so one, and wait 0.6 is 38.4, so
            // 39. Frames are counted, not game time, so at time scale 0 the game clock stays
            // still.
            for (var n = Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / frame); n > 0; n--)
                Engine.Frame(frame);
            return;
        }
        // The key reads as down only in the frame at the end of this method, and as up in the
        // frame after.
        if (words[0] == "key")
            Engine.Press(Enum.Parse<KeyCode>(words[1]));
        else if (words[0] == "level")
        {
            PlayerPrefs.SetInt("Level", int.Parse(words[1]));
            // LoadLevel only marks the load, so scene 1 is built at the end of the frame below,
            // with the level number already saved.
            Application.LoadLevel(1);
        }
        else if (words[0] == "set")
        {
            // Only public static fields can be set, and GameManager is searched first. The text is
            // converted to the field's type, as with true or 35.
            var field = typeof(GameManager).GetField(words[1]) ?? typeof(cameraChange).GetField(words[1]);
            field.SetValue(null, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
        }
        else
        {
            // Any other word presses a button: the first behaviour whose own class declares a
            // public instance method of that name, in creation order and with hidden objects
            // included. Inherited methods such as Invoke never match.
            var button = Engine.objects.SelectMany(o => o.Behaviours)
                .Select(b => b.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is MethodInfo m ? (b, m) : default)
                .FirstOrDefault(c => c.m != null);
            if (button.m == null)
                Console.WriteLine("unknown command: " + line);
            else
                button.m.Invoke(button.b, null);
        }
        // Every command but wait ends with one frame, so keys and scene loads take effect.
        Engine.Frame(frame);
    }

    public static string Screen()
    {
        var shown = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        return "objects: " + string.Join(", ", shown.Select(o => o.name))
            + "\ntexts: " + string.Join(", ", shown.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.name + " \"" + t.text + "\""))
            + string.Concat(shown.Select(o => o.GetComponent<Image>()).Where(i => i != null).Select(i => "\nhealth: " + i.fillAmount))
            + string.Concat(shown.Select(o => o.GetComponent<Camera>()).Where(c => c != null).Select(c => "\ncamera: " + c.name + (c.enabled ? " on" : " off") + ", mask " + c.cullingMask))
            + "\ntime scale: " + Time.timeScale + ", volume: " + AudioListener.volume + ", banner: " + (AdsManager.Instance.banner ? "shown" : "hidden") + "\n";
    }

    /// <summary>
    /// The constructor registers the object, so creation order is the order that commands and the
    /// screen see.
    /// </summary>
    static GameObject Add(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    static void Build(int scene)
    {
        if (scene == 0)
            BuildMenu();
        else
            BuildLevel();
    }

    static void BuildMenu()
    {
        var menu = Add("MainMenuManager");
        menu.AddComponent<AudioSource>();
        var m = menu.AddComponent<MainMenuManager>();
        m.tick = new AudioClip();
        m.soundOff = Add("soundOff");
        m.soundOn = Add("soundOn");
        m.MainMenuBtn = Add("MainMenuBtn");
        m.LevelsPanel = Add("LevelsPanel", null, false);
        m.QuitPanel = Add("QuitPanel", null, false);
    }

    static void BuildLevel()
    {
        var manager = Add("GameManager");
        manager.AddComponent<AudioSource>();
        var g = manager.AddComponent<GameManager>();
        // One time per level. The tests expect level 1 to start at 60 and level 10 at 240.
        g.timers = new float[] { 60, 90, 90, 120, 120, 150, 150, 180, 180, 240 };
        g.Levels = Enumerable.Range(1, 10).Select(n => Add("Level" + n, null, false)).ToArray();
        // Each spawn point is a child of its level, so it shows only with that level.
        g.PlayerPos = Enumerable.Range(1, 10).Select(n => Add("PlayerPos" + n, g.Levels[n - 1].transform)).ToArray();
        g.instructionsPanels = Add("instructionsPanels");
        for (var n = 1; n <= 10; n++)
            Add("InstructionBox" + n, Add("Instructions" + n, g.instructionsPanels.transform, false).transform).AddComponent<Animator>();
        g.fpsPlayer = Add("fpsPlayer");
        g.Controls = Add("Controls");
        g.SwimInfo = Add("SwimInfo", null, false);
        g.BloodSplatterImg = Add("BloodSplatterImg", null, false);
        g.healthFg = Add("healthFg").AddComponent<Image>();
        g.target = Add("target").AddComponent<Text>();
        g.TimerTxt = Add("TimerTxt").AddComponent<Text>();
        g.PauseDialogue = Add("PauseDialogue", null, false);
        g.GameOverDialogue = Add("GameOverDialogue", null, false);
        g.gameOverTxt = Add("gameOverTxt", g.GameOverDialogue.transform).AddComponent<Text>();
        g.MissionCompDialogue = Add("MissionCompDialogue", null, false);
        g.MLCSDialogue = Add("MLCSDialogue", null, false);
        Camera.main = Add("Main Camera").AddComponent<Camera>();
        var second = Add("Camera1");
        second.AddComponent<Camera>().enabled = false;
        // The second camera starts disabled. Camera.main is a plain field in this stub, so the
        // host assigns it above.
        second.AddComponent<cameraChange>().Camera1 = second.GetComponent<Camera>();
    }
}
