// Starts the game at the Menu and plays it from typed commands, one a line, until quit or the end of input.
using System;
using System.Globalization;
using UnityEngine;

// This handler is added before Host is first touched, so it runs ahead of Host's own handler on
// each load, including the Menu's. Host's static constructor runs on that first touch and
// registers the scenes, so they are in place before Open loads one.
Engine.sceneLoaded += name => Console.WriteLine("scene: " + name);
Host.Open("Menu");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    // A limit of two parts keeps every word after the first as one argument, so a button name with
    // spaces stays whole. An empty line gives words[0] as "", which reaches the default case.
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    switch (words[0])
    {
        case "click":
            string refusal = Host.Click(argument);
            if (refusal != null)
            {
                Console.WriteLine(refusal);
            }
            break;
        case "hold":
            Host.Hold(true);
            break;
        case "release":
            Host.Hold(false);
            break;
        case "laser":
            Host.Laser();
            break;
        case "swipe":
            Host.Swipe();
            break;
        // The invariant culture makes "0.5" parse with a point whatever the machine's locale. Wait
        // then runs round(0.5 × 60) = 30 frames. A missing or unreadable number fails the guard
        // and falls to the default case.
        case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Host.Wait(seconds);
            break;
        case "show":
            Console.Write(Host.Show());
            break;
        default:
            Console.WriteLine("commands: click NAME, hold, release, laser, swipe, wait SECONDS, show, quit");
            break;
    }
}
