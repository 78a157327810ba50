// The start: loads the saved preferences, builds the scene and runs one typed command a line,
// printing the screen after each. --android runs as Android (touch input and the back key).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".rifle-scope-prefs");
		PlayerPrefs.Load();
		Scene scene = new Scene(args.Contains("--android"));
		Console.Write(scene.Run("wait 0.1"));
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(scene.Run(line));
		PlayerPrefs.Save();
	}
}
