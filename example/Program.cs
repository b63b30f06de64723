// Plays PixelWings from typed commands, one a line: tap NAME, wait SECONDS, show.
using System;
using System.Globalization;
using UnityEngine;

// Makes wait parse "0.5" and Show print decimal points on any system locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Game.Load();
for (string line; (line = Console.ReadLine()) != null;)
{
    // The limit of two keeps the rest of the line whole, so names containing spaces can be tapped.
    var words = line.Trim().Split(' ', 2);
    Console.WriteLine("> " + line);
    if (words[0] == "tap" && words.Length == 2)
    {
        if (!Game.Tap(words[1])) Console.WriteLine(words[1] + " is not on screen");
    }
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out var seconds)) Game.Wait(seconds);
    else if (words[0] == "show") Console.WriteLine(Game.Show());
    else Console.WriteLine("commands: tap NAME, wait SECONDS, show");
}
// At the end of input, Quit writes the PlayerPrefs file.
Application.Quit();
