/*
 * Base class for the game tests. Each test gets a reset host, a fixed random seed and the game's
 * scenes, with console output captured for NoErrors. Dispose puts the host, the console and the
 * culture back.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the game as the start joins it: a fresh host with the example's scenes and assets.</summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter m_console = Console.Out;
	protected readonly StringWriter m_log = new StringWriter();
	readonly CultureInfo m_culture = CultureInfo.CurrentCulture;

	protected GameTest()
	{
		// For the whole test, console output goes to m_log, which NoErrors and the store tests
		// read.
		Console.SetOut(m_log);
		UnityHost.Reset();
		// Seed 1 makes the random choices the same on every run.
		UnityEngine.Random.InitState(1);
		Scenes.Register();
	}

	public void Dispose()
	{
		UnityHost.Reset();
		Console.SetOut(m_console);
		CultureInfo.CurrentCulture = m_culture;
	}

	protected static void Load(string scene)
	{
		UnityHost.LoadScene(scene);
		// One frame after the load runs Start on the new scene's behaviours.
		UnityHost.Step();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Commands.Run(command);
			// Each command is followed by one frame, so its effects are processed before the next
			// command runs.
			UnityHost.Step();
		}
	}

	protected static GameObject Find(string name) { return Commands.Find(name); }
	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
	protected static bool Active(string name) { return Find(name) != null; }
	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static PlayManager Play { get { return csSingleton<PlayManager>.instance; } }
	protected static MyUnitManager Units { get { return csSingleton<MyUnitManager>.instance; } }

	protected void NoErrors() { Assert.DoesNotContain("Error:", m_log.ToString()); }

	/// <summary>Title, start, then the stage's button: the ready screen.</summary>
	protected static void OpenReady(int stage)
	{
		if (Scene != "Title") Load("Title");
		Do("click OnStartButton", "wait 2", "click SelectStageButton(Clone)@" + stage, "wait 1");
		Assert.Equal("PrepareStart", Scene);
	}
}
