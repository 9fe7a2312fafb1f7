// The start: plays the Unity player's part, one command a line.
using System;
using UnityEngine;

Game.load();
Console.WriteLine(Game.status());
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    if (!Game.command(line)) Console.WriteLine("Unknown command: " + line);
    Console.WriteLine(Game.status());
}
