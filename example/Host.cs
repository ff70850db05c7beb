// The host's part: one command a line (call, click, cross, slide, key, axis, button, wait, load, show), frames in between.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game from text commands. Start loads the "loading" scene, and each Run parses one line
/// and acts on the live scene through reflection, UI components, the Input class or SceneManager,
/// then steps one engine frame. The only shared state is the last scene name printed. NoteScene
/// compares it with the active scene after each frame and logs a "[scene …]" line when it changes.
/// Wait steps frames until enough unscaled time has passed, and Show prints what is on screen
/// without stepping.
/// </summary>
public static class Host
{
    /// <summary>
    /// Starts empty, so the first NoteScene always prints the scene that is active then.
    /// </summary>
    static string scene = "";

    public static void Start()
    {
        SceneManager.LoadScene("loading");
        // Logs the scene active right after the load call, so the output opens with a scene line.
        NoteScene();
    }

    public static void Run(string line)
    {
        // Repeated spaces are dropped, so "slide  Handle 0.5" still gives three parts.
        var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return;
        // Comment lines are echoed as they are and step no frame.
        if (p[0].StartsWith("#")) { Console.WriteLine(line.Trim()); return; }
        Console.WriteLine("> " + string.Join(" ", p));
        // A method run by Invoke arrives here wrapped, and its inner exception goes to standard
        // error in full. Any other failure, such as a missing argument or a bad number, prints a
        // short "cannot:" line and still steps the frame below.
        try
        {
            switch (p[0])
            {
                case "call": Call(p[1], p.Length > 2 ? int.Parse(p[2]) : (int?)null); break;
                case "click": Find(p[1]).GetComponent<UIButton>().OnClick(); break;
                case "cross": AMEvents.Ad.ClickCross(); break;
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                case "slide": Find(p[1]).GetComponent<Slider>().value = float.Parse(p[2], CultureInfo.InvariantCulture); break;
                // Key names are matched ignoring case, so "space" and "Space" give the same key.
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); break;
                case "axis": Input.SetAxis(p[1], float.Parse(p[2], CultureInfo.InvariantCulture)); break;
                // Only "1" holds the button; any other value releases it.
                case "button": Input.SetButton(p[1], p[2] == "1"); break;
                case "load": SceneManager.LoadScene(p[1]); break;
                // wait and show return before the single frame below: wait steps its own frames
                // and show steps none.
                case "wait": Wait(float.Parse(p[1], CultureInfo.InvariantCulture)); return;
                case "show": Show(); return;
                default: Console.WriteLine("unknown command " + p[0]); return;
            }
        }
        catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        catch (Exception e) { Console.WriteLine("cannot: " + e.Message); }
        // Reached by every acting command, whether it worked or was caught, so each one costs
        // exactly one frame.
        Frame();
    }

    // What a UI button's OnClick does: the public method on the scene's active component of that type.
    // AccessPack credits a purchase: only the store's success callback runs it.
    static void Call(string target, int? arg)
    {
        // The pack credit is refused here so that a test cannot grant a purchase without the
        // store's callback.
        if (target == "ShopSubway.AccessPack") throw new Exception("only the store's success callback credits a pack");
        // The last dot splits type from method: "ShopSubway.AccessPack" gives type "ShopSubway"
        // and method "AccessPack", and any earlier dots stay with the type name.
        int dot = target.LastIndexOf('.');
        // Types are looked up in the assembly that holds GameController. Passing true makes an
        // unknown name throw rather than return null.
        var type = typeof(GameController).Assembly.GetType(target.Substring(0, dot), true);
        // Picks the first public method with that name and with one parameter when an argument was
        // given, none otherwise. First throws if there is no such method.
        var m = type.GetMethods().First(x => x.Name == target.Substring(dot + 1) && x.GetParameters().Length == (arg == null ? 0 : 1));
        // The generic FindObjectsOfType is built through reflection because the type is only known
        // at run time.
        var all = (Array)typeof(UnityEngine.Object).GetMethod("FindObjectsOfType").MakeGenericMethod(type).Invoke(null, null);
        // An instance method needs a live object, while a static one runs even with none in the
        // scene.
        if (!m.IsStatic && all.Length == 0) throw new Exception("no active " + type.Name);
        // An instance method runs on the first object found; the integer argument is boxed into
        // the argument array.
        m.Invoke(m.IsStatic ? null : all.GetValue(0), arg == null ? null : new object[] { arg.Value });
    }

    static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) throw new Exception("no active object " + name);
        return go;
    }

    public static void Wait(float seconds)
    {
        // Half a frame comes off the end so that time arriving just short of the target does not
        // cost one more frame. A wait of zero or less steps no frame.
        float end = Time.unscaledTime + seconds - EngineLoop.FrameTime / 2;
        while (Time.unscaledTime < end) Frame();
    }

    static void Frame()
    {
        EngineLoop.Step();
        // Checked after every step, so a scene change is logged right after the frame that made
        // it.
        NoteScene();
    }

    static void NoteScene()
    {
        var now = SceneManager.GetActiveScene().name;
        // The assignment inside the message stores the new name and prints it in one step.
        if (now != scene) Console.WriteLine("[scene " + (scene = now) + "]");
    }

    // What the screen shows: the texts of the active labels, UI texts and text meshes; then the player
    // train's paint, the active cameras, the objects whose tweens play and the ball's position.
    public static void Show()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        // Disabled labels and UI texts are skipped, while text meshes are listed whatever their
        // enabled flag.
        var texts = UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.enabled).Select(l => (l.name, l.text))
            .Concat(UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => (t.name, t.text)))
            .Concat(UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => (t.name, t.text)));
        foreach (var (name, text) in texts)
            if (!string.IsNullOrEmpty(text)) Console.WriteLine("  " + name + ": " + text.Replace("\n", " ").Trim());
        if (Train.player)
        {
            // Takes the first non-null main texture across the player train's renderers and their
            // material slots, in order, skipping null materials.
            var paint = Train.player.GetComponentsInChildren<Renderer>().SelectMany(r => r.sharedMaterials)
                .Select(m => m ? m.GetTexture("_MainTex") : null).FirstOrDefault(t => t);
            Console.WriteLine("  " + Train.player.name + " paint: " + (paint ? paint.name : "none"));
        }
        Line("camera", UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled).Select(c => c.name).Distinct());
        // Each tween is shown as parent/name when it has a parent, so tweens with the same name
        // stay apart.
        Line("tweens", UnityEngine.Object.FindObjectsOfType<UITweener>().Where(t => t.enabled).Select(t => (t.transform.parent ? t.transform.parent.name + "/" : "") + t.name).Distinct());
        var ball = UnityEngine.Object.FindObjectOfType<Ball>();
        if (ball) Console.WriteLine("  " + ball.name + " at " + Vec(ball.transform.position));
    }

    static void Line(string what, IEnumerable<string> names)
    {
        // A heading with no names is left out entirely.
        if (names.Any()) Console.WriteLine("  " + what + ": " + string.Join(", ", names));
    }

    static string Vec(Vector3 v)
    {
        // Two decimals in the invariant culture, such as (0.00, 0.50, 0.00).
        return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z);
    }
}
