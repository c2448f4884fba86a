// The start: registers the scenes, creates the ConfirmTool object, loads the menu and runs the
// typed commands until the input ends or the game asks to quit.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string said = Commands.Run(line);
			if (said.Length > 0) Console.WriteLine(said);
		}
		if (EngineHost.QuitRequested) Console.WriteLine("The game asked to quit.");
	}

	public static void Start()
	{
		Scenes.Register();
		new GameObject("ConfirmTool").AddComponent<ConfirmTool>();
		EngineHost.Load(0);
	}
}
