using System;

/// <summary>
/// Starts the game's scene, or with "admob" the Admob demo scene, and runs the typed commands.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		if (args.Length > 0 && args [0] == "admob") {
			Scene.BuildAdmob ();
		} else {
			Scene.Build ();
		}
		string line;
		while ((line = Console.ReadLine ()) != null && Commands.Run (line)) {
		}
	}
}
