// The console host: it does the engine's part. It lays out the scenes (Scenes.cs), runs the
// frames, and hands the player's taps and the physics contacts to the scripts; the game's logic
// stays in src/.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameLength = 0.02f;

    public static void Main(string[] args)
    {
        Console.WriteLine("persistentDataPath: " + Application.persistentDataPath);
        Scenes.Boot(args.Length > 0 && args[0] == "MenuBeh");
        Settle();
        Console.WriteLine(Status());
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Runs one command and prints the status line, or one line for an unknown command or name.</summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = w.Length > 1 ? w[1] : null;
        string name = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : null;
        bool known;
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            case "wait":
                known = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                Wait(known ? seconds : 0);
                break;
            case "tap":
                known = Tap(name);
                break;
            case "touch":
            case "leave":
                known = Contact(name, w[0] == "touch");
                break;
            case "key":
                if (known = Enum.TryParse(arg, out KeyCode key))
                {
                    UnityEngine.Input.PressKey(key);
                    Wait(FrameLength);
                }
                break;
            case "native":
                known = Native(arg, w.Length > 2 ? w[2] : "");
                break;
            case "show":
                known = Show(name);
                break;
            default:
                known = false;
                break;
        }
        Settle();
        Console.WriteLine(known ? Status() : "unknown: " + line);
    }

    /// <summary>As in Unity, a scene that has just loaded has its Start and a first frame before the next command acts.</summary>
    static void Settle()
    {
        while (Scenes.Loaded && !Application.quitting)
        {
            Scenes.Loaded = false;
            Engine.Frame(FrameLength);
        }
    }

    static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameLength); i > 0 && !Application.quitting; i--)
        {
            Engine.Frame(FrameLength);
        }
    }

    /// <summary>The active button's onClick runs only while it is interactable and the current EventSystem is enabled.</summary>
    static bool Tap(string name)
    {
        Button b = GameObject.Find(name)?.GetComponent<Button>();
        if (b == null)
        {
            return false;
        }
        if (!b.interactable || EventSystem.current == null)
        {
            Console.WriteLine(name + " does not react");
        }
        else
        {
            b.onClick.Invoke();
        }
        Wait(FrameLength);
        return true;
    }

    /// <summary>The runner touches or leaves an object: both get the messages that the physics engine sends.</summary>
    static bool Contact(string name, bool enter)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject other = GameObject.Find(name);
        Collider2D c = other?.GetComponent<Collider2D>();
        if (player == null || c == null)
        {
            return false;
        }
        // A contact means that the two meet: the object is brought up against the runner's front.
        Transform t = other.transform;
        t.position = new Vector3(player.transform.position.x + (player.transform.localScale.x + t.localScale.x) / 2, t.position.y, t.position.z);
        if (c.isTrigger)
        {
            string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            player.SendMessage(message, c);
            other.SendMessage(message, player.GetComponent<Collider2D>());
        }
        else if (enter)
        {
            player.SendMessage("OnCollisionEnter2D", new Collision2D(other));
            other.SendMessage("OnCollisionEnter2D", new Collision2D(player));
        }
        Wait(FrameLength);
        return true;
    }

    /// <summary>A message from the phone, as it sends them to the object named ZenvirixCMS.</summary>
    static bool Native(string method, string arg)
    {
        GameObject cms = GameObject.Find("ZenvirixCMS");
        if (cms == null || !typeof(ZenvirixCMS).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(m => m.Name == method))
        {
            return false;
        }
        cms.SendMessage(method, arg);
        Wait(FrameLength);
        return true;
    }

    static bool Show(string name)
    {
        GameObject go = Engine.Objects.FirstOrDefault(g => g.name == name);
        if (go == null)
        {
            return false;
        }
        string s = name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position;
        s += go.GetComponent<Button>() is Button b ? " interactable=" + b.interactable : "";
        s += go.GetComponent<Image>() is Image i ? " sprite=" + (i.sprite == null ? "none" : i.sprite.name) : "";
        s += go.GetComponent<Text>() is Text t ? " text=" + t.text : "";
        s += go.GetComponent<CanvasGroup>() is CanvasGroup c ? " alpha=" + c.alpha : "";
        s += go.GetComponent<Animator>() is Animator a ? " animator={" + string.Join(", ", a.values.Select(p => p.Key + "=" + p.Value)) + "}" : "";
        s += go.GetComponent<Rigidbody2D>() is Rigidbody2D r ? " velocity=" + r.velocity : "";
        Console.WriteLine(s);
        return true;
    }

    /// <summary>The active scene, every active Text as name=text, and the sounds playing.</summary>
    public static string Status()
    {
        string texts = string.Join(" ", Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => t.name + "=" + t.text));
        string sounds = AudioManager.inst == null ? "" : string.Join(", ", AudioManager.inst.sounds.Where(s => s.source != null && s.source.isPlaying).Select(s => s.name));
        return "[" + SceneManager.GetActiveScene().name + "] " + texts + " | playing: " + sounds;
    }
}
