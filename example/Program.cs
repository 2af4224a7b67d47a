// The start: runs the game on the engine stand-in and reads one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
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
