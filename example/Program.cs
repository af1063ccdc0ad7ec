// The game's host: dotnet run --project example -- [--screen WxH]
// Builds scene 0, then reads one command a line from standard input (see README.md).
using System;
using UnityEngine;

int at = Array.IndexOf(args, "--screen");
if (at >= 0)
{
    string[] size = args[at + 1].Split('x');
    Screen.width = int.Parse(size[0]);
    Screen.height = int.Parse(size[1]);
}
Host.Load(0);
string line;
while ((line = Console.ReadLine()) != null) Host.Do(line);
