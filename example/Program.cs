// Runs the game in the host: `dotnet run --project example < example/input.txt`.
using System;
using UnityEngine;

Engine.Traced += Console.WriteLine;
Host.Start();
// Prints the start-up state first, so each later list shows only what one input line changed.
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0 || line.StartsWith("#"))
    {
        continue;
    }

    Console.WriteLine("> " + line);
    try
    {
        Host.Execute(line);
    }
    catch (Exception e)
    {
        // Reflection wraps thrown exceptions, so the inner message is shown when present. The loop
        // then goes on.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }

    Print();
}

static void Print()
{
    foreach (string change in Host.Changes())
    {
        Console.WriteLine("  " + change);
    }
}
