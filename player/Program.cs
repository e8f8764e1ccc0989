/*
 * Plays one game from the command line: optionally continues the save, enters the Main scene, runs
 * N ticks (default 500), saves and prints a summary.
 */
using System;
using RALVALOR.Player;

// dotnet run --project player -- [--ticks N] [--continue] [--starting-choice ID]
var ticks = 500;
var continueRun = false;
string startingChoice = null;
for (var i = 0; i < args.Length; i++)
{
    if (args[i] == "--ticks" && i + 1 < args.Length)
        ticks = int.Parse(args[++i]);
    else if (args[i] == "--continue")
        continueRun = true;
    else if (args[i] == "--starting-choice" && i + 1 < args.Length)
        startingChoice = args[++i];
}

using var player = new GamePlayer();
if (continueRun)
    player.Continue();
player.EnterMainScene(startingChoice);
player.RunTicks(ticks);
// Saving runs frames until it completes, and a paused tick makes GameLoop skip ticking during
// those frames.
player.Tick.Pause();
player.Save();
Console.WriteLine(player.Summary());
