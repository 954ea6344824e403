// The short example that does Unity's part: starts MainGame, then taps and waits as standard input says.
using System;
using UnityEngine;

class Program
{
    static void Main()
    {
        // One tick after creating MainGame lets it start up before the first screen is printed.
        new GameObject("MainGame").AddComponent<MainGame>();
        Engine.Tick(1);
        Console.WriteLine(Engine.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps everything after the first space as the
            // argument, so "tap a b" taps the path "a b".
            string[] parts = line.Trim().Split(' ', 2);
            // Any other line, or a command with no argument, prints nothing.
            if (parts[0] == "tap" && parts.Length == 2)
            {
                if (!Engine.Tap(parts[1])) Console.WriteLine("no active button: " + parts[1]);
                Engine.Tick(0.05f);
            }
            else if (parts[0] == "wait" && parts.Length == 2) Engine.Tick(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
            else continue;
            // Each handled command is echoed before the new screen, even when the tap found no
            // button.
            Console.WriteLine("> " + line);
            Console.WriteLine(Engine.Screen());
        }
    }
}
