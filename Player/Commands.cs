using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start's commands (GUI pixels count from the top-left corner). Each input command then runs one
/// frame; show and objects only read.
/// </summary>
public static class Commands
{
	public static List<string> Run(string line)
	{
		// Splitting on the first space only keeps the rest as one string, so typed text can hold
		// spaces.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		// At most three parts, so the text of "type" keeps its own spaces.
		string[] args = rest.Split(' ', 3);
		float At(int i) => float.Parse(args[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (words[0])
		{
			case "frames":
				// Stops early once the game quits, and runs no extra frame after the loop.
				for (int i = int.Parse(rest); i > 0 && !Engine.quit; i--) Engine.Frame();
				return new List<string>();
			case "click": Engine.Click(At(0), At(1)); break;
			case "type": Engine.Type(At(0), At(1), args.Length > 2 ? args[2] : ""); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(rest)); break;
			case "press": Engine.Press(rest); break;
			case "release": Engine.Release(rest); break;
			case "down": Engine.Down(At(0), At(1)); break;
			case "move": Engine.Move(At(0), At(1)); break;
			case "up": Engine.Up(); break;
			case "touch": Engine.Touch(At(0), At(1)); break;
			case "show": return Engine.Show();
			case "objects": return Engine.Objects(rest);
			case "": return new List<string>();
			default: return new List<string> { "error: unknown command: " + words[0] };
		}
		// Each input command runs exactly one frame, so its effect shows in the next "show".
		Engine.Frame();
		return new List<string>();
	}
}
