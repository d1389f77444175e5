// The start program: does the engine's part (scenes, frames at 60 a second) and reads a player's
// actions from standard input, one a line: tap [x], key NAME, click NAME, wait S, show NAME, prefs,
// shareimg N. --language NAME sets the system language.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The value must directly follow the flag. Enum.Parse ignores case here, so "--language
        // german" gives SystemLanguage.German. The language is set before Start so the first scene
        // already sees it.
        int i = Array.IndexOf(args, "--language");
        if (i >= 0) Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1], true);
        // Actions are read only after Start has loaded HOME and run one second of frames, so the
        // first action meets a screen that has already been built and updated.
        Start();
        string line;
        // Reading stops when Application.quit is set or input ends. Each line is trimmed and blank
        // lines are skipped, so "  tap 0.3 " reaches Act as "tap 0.3".
        while (!Application.quit && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Act(line.Trim());
    }

    public static void Start()
    {
        // Register must come first, because LoadScene finds each scene by the name Register gives
        // it.
        Scenes.Register();
        SceneManager.LoadScene("HOME");
        // One second is about 60 frames at the engine's rate.
        Engine.Run(1);
    }

    public static void Act(string line)
    {
        // Each action is echoed with "> " so the printed output can be matched to the line that
        // caused it.
        Console.WriteLine("> " + line);
        // Splitting into at most two parts keeps everything after the first space as one argument.
        // A one-word line leaves arg as "".
        var words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                // A bare "tap" uses 0.5. The invariant culture makes "0.25" parse the same
                // whatever the machine's locale.
                Input.Tap(arg == "" ? 0.5f : float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                // Each input action is followed by one frame, so the game reacts to it before the
                // next line is read.
                Engine.Frame();
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(arg, true));
                Engine.Frame();
                break;
            case "click":
                Click(arg);
                Engine.Frame();
                break;
            case "wait":
                // "wait 0.5" runs half a second, about 30 frames at 60 a second.
                Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(arg);
                break;
            case "prefs":
                foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value);
                break;
            case "shareimg":
                ShareImage(int.Parse(arg));
                break;
            default:
                Console.WriteLine("unknown action: " + line);
                break;
        }
    }

    /// <summary>
    /// Only active objects with exactly this name count. Select maps each one to its Button or
    /// null. FirstOrDefault(b =&gt; b) uses the Unity object's bool conversion to pass over objects
    /// without a Button, so the first named object that has one is used.
    /// </summary>
    public static bool Click(string name)
    {
        var button = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b);
        if (button == null || !button.interactable)
        {
            Console.WriteLine(button == null ? "no button " + name + " on the open screens" : name + " is not interactable");
            return false;
        }
        // This runs the same listeners that Scenes attached with AddListener.
        button.onClick.Invoke();
        return true;
    }

    static void Show(string name)
    {
        // The header line shows the scene, the game time to two decimals and timeScale, so a
        // paused game shows timeScale 0.
        Console.WriteLine($"[{SceneManager.GetActiveScene().name} time {Time.time:0.00} timeScale {Time.timeScale}]");
        // Every object with the name is printed, active or not, one line each. If nothing has that
        // name, only the header line appears.
        foreach (var go in Engine.Objects.Where(g => g.name == name))
        {
            var parts = new System.Collections.Generic.List<string> { go.name, go.activeInHierarchy ? "active" : "inactive", "at " + go.transform.position };
            // GetComponentsInChildren with true also returns inactive children's components. The
            // filter keeps only those on go itself. Each component matches at most one case, and
            // components of other kinds add nothing.
            foreach (var c in go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go))
                switch (c)
                {
                    case SpriteRenderer r: parts.Add($"sprite {r.sprite?.name} alpha {r.color.a:0.00}"); break;
                    case TMP_Text t: parts.Add($"text \"{t.text}\" font {t.font?.name} size {t.fontSize} alpha {t.color.a:0.00}"); break;
                    case Image im: parts.Add($"image {im.sprite?.name} alpha {im.color.a:0.00}"); break;
                    case CanvasGroup g: parts.Add($"alpha {g.alpha:0.00}"); break;
                    case Button b: parts.Add(b.interactable ? "interactable" : "not interactable"); break;
                    // The volume printed is AudioListener's global volume, shared by every source,
                    // not this source's own.
                    case AudioSource a: parts.Add($"audio {a.clip?.name} {(a.isPlaying ? "playing" : "stopped")} volume {AudioListener.volume}"); break;
                }
            Console.WriteLine(string.Join(", ", parts));
        }
    }

    /// <summary>Prints where Helper.Create drew on ShareImg: the columns of each drawn glyph and its shade.</summary>
    static void ShareImage(int number)
    {
        var image = Helper.Create(number);
        // ShareImg from Resources is the unmarked image; each pixel of the drawn image is compared
        // against it.
        var plain = Resources.Load<Texture2D>("ShareImg");
        // Only the middle row is scanned.
        int y = image.height / 2;
        string runs = "";
        for (int x = 0; x < image.width; x++)
        {
            var c = image.GetPixel(x, y);
            // A column is printed when its pixel differs from the plain image and from its left
            // neighbour. A run of one colour therefore prints once at its first column: colour C
            // across x 10 to 14 gives " x10:C". The x == 0 test keeps the scan from reading column
            // -1.
            if (!c.Equals(plain.GetPixel(x, y)) && (x == 0 || !c.Equals(image.GetPixel(x - 1, y))))
                runs += $" x{x}:{c}";
        }
        Console.WriteLine($"ShareImg {image.width}x{image.height}, glyphs at{runs}");
    }
}
