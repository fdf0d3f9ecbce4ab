using System;
using UnityEngine;

// The start: loads the scene given (default "Start", the menu), shows its first frame, then
// passes each line of standard input on as a command until the input ends.
Scenes.Boot();
Host.Load(args.Length > 0 ? args[0] : "Start");
Host.Frame();
Console.WriteLine(Commands.Help);
string line;
while ((line = Console.ReadLine()) != null) {
	try {
		Commands.Run(line);
	} catch (Exception e) {
		Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
	}
}
