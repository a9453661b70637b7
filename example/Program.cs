// The start: builds the scenes, opens the menu and reads one command a line (see host.run) until
// the input ends or a script quits. The argument is the PlayerPrefs file, so a second start
// remembers coins and purchases.
using System;
using UnityEngine;

host.start(args.Length > 0 ? args[0] : "player.prefs");
string line;
while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
{
    try { host.run(line); }
    catch (Exception e) { Console.WriteLine(e.Message); }
}
