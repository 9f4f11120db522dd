// The start: registers the three levels, loads the one named (default "menu"), then reads commands from
// standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

Levels.Register();
Engine.Load(args.Length > 0 ? args[0] : "menu");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	try
	{
		foreach (string shown in Commands.Run(line)) Console.WriteLine(shown);
	}
	catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
	{
		Console.WriteLine("error: bad command: " + line);
	}
}
