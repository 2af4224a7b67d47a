// The start: runs the game on the engine stand-in and reads one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>An optional argument sets the screen size, e.g. 1600x960 (800x480 by default).</summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            var size = args[0].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
        Console.WriteLine("Sniper on the engine stand-in. Commands: tap NAME, key NAME [SECONDS], drag X1 Y1 X2 Y2, slide NAME VALUE, type NAME TEXT, wait SECONDS, show, quit");
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Execute(line)) break;
        }
    }
}
