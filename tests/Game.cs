// Runs each test in a fresh copy of the game, as a new process would have it, and plays typed
// commands through the start's host.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static readonly string[] Fresh = { "Assembly-CSharp", "UnityEngine", "sniper", "Tests" };
    static StringWriter output;

    class FreshContext : AssemblyLoadContext
    {
        public FreshContext() : base(isCollectible: true) { }
        protected override Assembly Load(AssemblyName name) =>
            Fresh.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    /// <summary>Runs the body in a fresh load of the game: every static as at program start.</summary>
    public static void Run(Action body)
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(Game).Assembly) is FreshContext) { body(); return; }
        var context = new FreshContext();
        var method = context.LoadFromAssemblyPath(typeof(Game).Assembly.Location).ManifestModule.ResolveMethod(body.Method.MetadataToken);
        try { method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType, true), null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); context.Unload(); }
    }

    /// <summary>A new saved-data file for the next start.</summary>
    public static void NewSave() => Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());

    /// <summary>Starts the game on the current saved data; returns what it printed.</summary>
    public static string Start(int width = 800, int height = 480)
    {
        output = new StringWriter();
        Console.SetOut(output);
        UnityEngine.Screen.width = width; UnityEngine.Screen.height = height;
        UnityEngine.Random.seed = 7;
        Host.Start();
        return output.ToString();
    }

    /// <summary>Plays command lines; returns what they printed.</summary>
    public static string Do(params string[] commands) => Printed(() => { foreach (var c in commands) Host.Execute(c); });

    /// <summary>What the action printed.</summary>
    public static string Printed(Action action)
    {
        int mark = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(mark);
    }

    public static string Screen => Host.Show();

    /// <summary>Drags, as a player aiming by what show prints, until the point sits mid-screen.</summary>
    public static void Aim(Vector3 target)
    {
        for (int i = 0; i < 3; i++)
        {
            var cam = Camera.main;
            Vector2 p = cam.WorldToScreenPoint(target).Value;
            float w = UnityEngine.Screen.width, h = UnityEngine.Screen.height, t = (float)Math.Tan(cam.fov * Mathf.Deg2Rad / 2);
            float yaw = (float)Math.Atan((p.x / w * 2 - 1) * t * cam.aspect) * Mathf.Rad2Deg, pitch = (float)Math.Atan((p.y / h * 2 - 1) * t) * Mathf.Rad2Deg;
            float perPixel = 800f / w * cam.fov * 0.0167f * GameData.sensitivityValue;
            Do(FormattableString.Invariant($"drag {w / 2} {h / 2} {w / 2 + yaw / perPixel} {h / 2 + pitch / perPixel}"));
        }
    }
}
