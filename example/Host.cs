// The host's part at run time: starts the game, plays typed input into the engine stand-in and
// prints what the screen shows. Commands, one a line:
//   tap NAME | key NAME [SECONDS] | drag X1 Y1 X2 Y2 | slide NAME VALUE | type NAME TEXT |
//   wait SECONDS | show | quit
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads as one half whatever the system locale; a
    /// bad number throws FormatException, which Execute catches.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Builds the scene, loads it and runs its first frames.</summary>
    public static void Start()
    {
        // Scene.Build runs first, so every object and field reference exists before Engine.Load is
        // called.
        Scene.Build();
        Engine.Load();
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Takes the first match among what Engine.Live returns; when none matches it throws
    /// ArgumentException, which Execute reports as "cannot do that".
    /// </summary>
    static GameObject Named(string name) =>
        Engine.Live().FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>Runs one command line; false on quit.</summary>
    public static bool Execute(string line)
    {
        // Splitting into at most three parts keeps the rest of the line whole, so "type
        // MedkitCount 1 2" sets the text "1 2".
        var w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            switch (w[0])
            {
                case "tap":
                    var go = Named(w[1]);
                    var tex = go.GetComponent<GUITexture>();
                    // A texture is tapped at its rect's centre, e.g. x 740, y 410, 50 by 50 gives
                    // (765, 435); other objects get OnPress(true) then OnClick, with no error when
                    // nothing receives them.
                    if (tex) { Rect r = tex.ScreenRect; UnityEngine.Input.Tap(new Vector2(r.x + r.width / 2, r.y + r.height / 2)); }
                    else { go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
                    Engine.Run(0.1f);
                    break;
                case "key":
                    // With no seconds given the hold is one frame's delta time; the run afterwards
                    // lasts the hold plus 0.1 s.
                    float held = w.Length > 2 ? F(w[2]) : Time.deltaTime;
                    UnityEngine.Input.Press(Enum.Parse<KeyCode>(w[1], true), held);
                    Engine.Run(held + 0.1f);
                    break;
                case "drag":
                    // w has at most three parts, so the numbers are split again from the whole
                    // line; fewer than four throws IndexOutOfRangeException.
                    var n = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(F).ToArray();
                    Vector2 a = new Vector2(n[0], n[1]), b = new Vector2(n[2], n[3]);
                    FingerGestures.MoveBegin(0, a); Engine.Frame();
                    // Ten even steps, each followed by one frame: from (100, 200) to (300, 200)
                    // the first move is at (120, 200) and the tenth at b.
                    for (int i = 1; i <= 10; i++) { FingerGestures.Move(0, new Vector2(a.x + (b.x - a.x) * i / 10, a.y + (b.y - a.y) * i / 10)); Engine.Frame(); }
                    FingerGestures.MoveEnd(0, b);
                    Engine.Run(0.1f);
                    break;
                case "slide":
                    Named(w[1]).GetComponent<UISlider>().Slide(F(w[2]));
                    Engine.Run(0.1f);
                    break;
                case "type":
                    Named(w[1]).GetComponent<UIInput>().label.text = w.Length > 2 ? w[2] : "";
                    Engine.Run(0.1f);
                    break;
                case "wait":
                    Engine.Run(F(w[1]));
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
        {
            // Only these four kinds are caught, and the loop goes on; any other exception leaves
            // Execute.
            Console.WriteLine("cannot do that: " + e.Message);
        }
        return true;
    }

    /// <summary>The plain renderer: active textures, labels with their text, and what the camera sees.</summary>
    public static string Show()
    {
        var s = new StringBuilder();
        s.AppendLine($"screen {Screen.width}x{Screen.height}, {GameData.gameState}, time {Time.time:0.00}");
        var live = Engine.Live().ToList();
        // A texture is listed only while enabled, and its colour is added only when it differs
        // from Color.gray.
        s.AppendLine("textures: " + string.Join("; ", live.Select(g => g.GetComponent<GUITexture>()).Where(t => t && t.enabled)
            .Select(t => $"{t.name} {t.ScreenRect}" + (t.color != Color.gray ? " " + t.color : ""))));
        s.AppendLine("labels: " + string.Join("; ", live.Select(g => g.GetComponent<UILabel>()).Where(l => l).Select(l => $"{l.name} \"{l.text}\"")));
        s.AppendLine("widgets: " + string.Join("; ", live.Select(g => g.GetComponent<UISprite>()).Where(c => c).Select(c => $"{c.name} [{c.spriteName}]")
            .Concat(live.Select(g => g.GetComponent<UISlider>()).Where(c => c).Select(c => $"{c.name} {c.sliderValue:0.##}"))));
        var cam = Camera.main;
        if (cam)
        {
            // Climbs to the camera's topmost ancestor; in the scene Scene.Build makes this is
            // _Player, so the player's own guns and effects are never listed as seen.
            Transform own = cam.transform; while (own.parent) own = own.parent;
            // Points outside 0 to width or 0 to height are dropped, edges kept.
            var seen = live.Where(g => g.GetComponent<Renderer>() && !IsUnder(g.transform, own))
                .Select(g => (g, p: cam.WorldToScreenPoint(g.transform.position)))
                .Where(x => x.p.HasValue && x.p.Value.x >= 0 && x.p.Value.x <= Screen.width && x.p.Value.y >= 0 && x.p.Value.y <= Screen.height);
            s.AppendLine($"seen (fov {cam.fov:0.#}): " + string.Join("; ", seen.Select(x => $"{Path(x.g.transform)} at {x.p.Value}, {Vector3.Distance(cam.transform.position, x.g.transform.position):0.#} m")));
        }
        return s.ToString();
    }

    static bool IsUnder(Transform t, Transform root) { for (; t; t = t.parent) if (t == root) return true; return false; }
    /// <summary>
    /// Joins names from the top ancestor down with slashes, e.g. Wall under Map1 gives Map1/Wall.
    /// </summary>
    static string Path(Transform t) => t.parent ? Path(t.parent) + "/" + t.name : t.name;
}
