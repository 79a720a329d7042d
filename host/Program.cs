// The start: builds the scene, runs its first frame, then takes one command a line from standard input
// until it ends. Options: --prefs FILE (where the saved progress is kept), --seed N.
using System;
using System.Globalization;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
string prefs = "playerprefs.txt";
for (int i = 0; i + 1 < args.Length; i += 2)
{
	if (args[i] == "--prefs")
	{
		prefs = args[i + 1];
	}
	else if (args[i] == "--seed")
	{
		UnityEngine.Random.InitState(int.Parse(args[i + 1]));
	}
}
PlayerPrefs.Load(prefs);
var scene = new Scene();
scene.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		scene.Command(line);
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine("commands: tap NAME | drag X Y DX DY FRAMES | wait SECONDS | show");
	}
}
