using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. It registers the scenes and assets, keeps PlayerPrefs in
/// playerprefs.txt in the working folder, loads Splash (or the scene named as the argument), then
/// runs one command a line from standard input with a frame of 1/30 s after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		UnityHost.prefsFile = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
		UnityHost.LoadScene(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!UnityHost.quitRequested && (line = Console.ReadLine()) != null && Commands.Run(line))
			UnityHost.Step();
	}
}
