// example/: does the Unity engine's part for the scripts in src/, on the stand-in in stubs/. It loads the
// scene "menu", runs frames, and turns typed commands into touches, keys, button clicks and contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the part of Unity's player loop: each typed command becomes input, a click or a contact,
/// and then one or more frames call Start and Update by reflection.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set through Application.quitting; Main stops reading once it is true, and the tests set it
    /// back to false before each run.
    /// </summary>
    public static bool quit;
    /// <summary>
    /// Scripts that have had Start, matched by reference and never cleared; a copy made by
    /// Instantiate is a new object, so it gets its own Start.
    /// </summary>
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    /// <summary>
    /// Fractions of the screen size, turned into pixels in Run; on a 1080x1920 screen "left" lands
    /// at (270, 960).
    /// </summary>
    static readonly Dictionary<string, Vector2> touchAt = new Dictionary<string, Vector2>
    {
        ["left"] = new Vector2(0.25f, 0.5f), ["right"] = new Vector2(0.75f, 0.5f), ["bottom"] = new Vector2(0.5f, 0.05f),
    };

    static readonly Dictionary<string, KeyCode> keyFor = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
    };

    /// <summary>Each command's button, and the handler that its click calls.</summary>
    static readonly Dictionary<string, (string button, Action<GameObject> click)> buttons = new Dictionary<string, (string, Action<GameObject>)>
    {
        // A click calls the script's method directly, as the Button's onClick would; "menu" calls
        // gomenu on btnPause, because btnMenu carries only a Button.
        ["left"] = ("btnLeft", o => o.GetComponent<changeBallScript>().changeleft()),
        ["right"] = ("btnRight", o => o.GetComponent<changeBallScript>().changeright()),
        ["buy"] = ("btnUnlock", o => o.GetComponent<changeBallScript>().buyball()),
        ["mute"] = ("btnMute", o => o.GetComponent<mutescript>().switchmute()),
        ["start"] = ("btnStart", o => o.GetComponent<startScript>().startgame()),
        ["shoot"] = ("btnShoot", o => o.GetComponent<btnShoot>().Shoot()),
        ["again"] = ("btnAgain", o => o.GetComponent<startScript>().startgame()),
        ["menu"] = ("btnMenu", o => GameObject.Find("btnPause").GetComponent<btnPause>().gomenu()),
    };

    static Program()
    {
        // Builds the prefabs and the scene builders before the first Load; the first LoadScene
        // clears the prefabs out of the scene list.
        Scenes.Register();
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Load("menu");
        Print();
        string line;
        // Stops on quit or at the end of input, where ReadLine gives null.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            // Nothing is printed after quitting.
            if (!quit)
                Print();
        }
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // One frame, so every Start and the first Update have run before the scene is printed or
        // checked.
        Frame();
    }

    /// <summary>Does one typed command, then runs a frame.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string side = words.ElementAtOrDefault(1) ?? string.Empty;
        // The last word counts as a frame count only when there are at least two words: "touch
        // left 10" gives 10, while "touch left" fails to parse "left" and gives 1.
        int frames = words.Length > 1 && int.TryParse(words[^1], out int n) ? n : 1;
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                // With an unknown side the guard fails and the line falls through to Click, which
                // prints "unknown command: touch up".
                case "touch" when touchAt.ContainsKey(side):
                    Input.touches.Add(new Touch { position = new Vector2(touchAt[side].x * Screen.width, touchAt[side].y * Screen.height) });
                    // "touch left 10" holds the touch for 10 frames; Hold then releases it, so the
                    // closing frame below runs with no touch.
                    Hold(frames);
                    break;
                case "key" when keyFor.ContainsKey(side):
                    Input.keys.Add(keyFor[side]);
                    Hold(frames);
                    break;
                case "escape":
                    // A press, not a hold: it is seen only in the frame run at the end of Run.
                    Input.keysDown.Add(KeyCode.Escape);
                    break;
                case "wait":
                    // One frame fewer, because Run always closes with one more frame: "wait" alone
                    // runs one frame and "wait 10" runs ten.
                    Hold(frames - 1);
                    break;
                case "hit":
                    Contact(side, "OnCollisionEnter2D", o => new Collision2D(o));
                    break;
                case "enter":
                    Contact(side, "OnTriggerEnter2D", o => o.GetComponent<Collider2D>());
                    break;
                default:
                    // The whole trimmed line is the button command, so "left" clicks btnLeft but
                    // "left 2" is unknown.
                    Click(line.Trim());
                    break;
            }
        }
        catch (Exception e)
        {
            // Errors raised through reflection come wrapped, so the inner message is printed when
            // there is one.
            Console.WriteLine("exception: " + (e.InnerException ?? e).Message);
        }
        // Every command, known or not, ends with exactly one frame.
        Frame();
        Input.keysDown.Clear();
    }

    /// <summary>
    /// A count of zero or less runs no frame but still releases all touches and held keys.
    /// </summary>
    static void Hold(int frames)
    {
        for (int i = 0; i < frames; i++)
            Frame();
        Input.touches.Clear();
        Input.keys.Clear();
    }

    static void Click(string command)
    {
        if (!buttons.TryGetValue(command, out var button))
            Console.WriteLine("unknown command: " + command);
        else if (GameObject.Find(button.button) is GameObject o && o.GetComponent<Button>().interactable)
            button.click(o);
        else
            Console.WriteLine(command + ": not on show");
    }

    /// <summary>The ball meets the first object with that tag or name, as Unity's physics would report it.</summary>
    static void Contact(string what, string handler, Func<GameObject, object> contact)
    {
        GameObject ball = GameObject.FindGameObjectWithTag("player");
        // The tag is tried first, so "hit def" reaches a block or a wall, while "enter UU" is
        // found by its name.
        GameObject other = GameObject.FindGameObjectWithTag(what) ?? GameObject.Find(what);
        // The other object needs a Collider2D; otherwise this prints "no ball here" or, for
        // example, "no coin here".
        if (ball == null || other?.GetComponent<Collider2D>() == null)
            Console.WriteLine("no " + (ball == null ? "ball" : what) + " here");
        else
            ball.SendMessage(handler, contact(other));
    }

    /// <summary>Each enabled script on an active object gets Start once, just before its first Update.</summary>
    public static void Frame()
    {
        List<MonoBehaviour> waiting;
        // Start can make new objects, whose scripts also get Start in this same frame; the loop
        // repeats until no script is waiting, so all of them have started before any Update.
        while ((waiting = Scripts().Where(s => !started.Contains(s)).ToList()).Count > 0)
            foreach (MonoBehaviour script in waiting.Where(Live))
            {
                started.Add(script);
                Call(script, "Start");
            }
        // Works on a snapshot, and Live is checked again for each script, since an earlier Update
        // can destroy, hide or unload objects; scripts made during Update wait for the next
        // frame's Start.
        foreach (MonoBehaviour script in Scripts().Where(started.Contains).ToList())
            if (Live(script))
                Call(script, "Update");
    }

    /// <summary>
    /// Order is the scene list's order, then each object's component order.
    /// </summary>
    static List<MonoBehaviour> Scripts() =>
        GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToList();

    static bool Live(MonoBehaviour script) =>
        script.enabled && script.gameObject.activeInHierarchy && GameObject.scene.Contains(script.gameObject);

    static void Call(MonoBehaviour script, string method)
    {
        try
        {
            // The method is looked up by name at any visibility; a script without it is skipped
            // silently.
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("exception: " + e.InnerException.Message);
        }
    }

    /// <summary>A line for each active object: name, tag, position and what it shows.</summary>
    public static void Print()
    {
        foreach (GameObject o in GameObject.scene.Where(o => o.activeInHierarchy))
        {
            string shown = $"{o.name} [{o.tag}] ({F(o.transform.position.x)}, {F(o.transform.position.y)})";
            if (o.GetComponent<Text>() is Text text)
                shown += $" text \"{text.text}\" alpha {F(text.color.a)}";
            if (o.GetComponent<Button>() is Button button)
                shown += button.interactable ? " button on" : " button off";
            if (o.GetComponent<Image>() is Image image)
                shown += $" image alpha {F(image.color.a)}";
            if (o.GetComponent<AudioSource>() is AudioSource audio)
                shown += $" volume {F(audio.volume)}";
            // For the aiming "line" child, its turn about z is also shown.
            if (o.name == "line")
                shown += $" angle {F(o.transform.eulerAngles.z)}";
            if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                shown += $" force ({F(body.force.x)}, {F(body.force.y)})";
            if (o.GetComponent<ConstantForce2D>() is ConstantForce2D spin)
                shown += $" torque {F(spin.torque)}";
            Console.WriteLine(shown);
        }
        // Marks the end of one printout.
        Console.WriteLine("--");
    }

    /// <summary>
    /// At most two decimals and a culture-independent point: 0.5 prints "0.5" and 2 prints "2".
    /// </summary>
    static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
