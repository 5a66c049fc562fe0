// Test helpers: a fresh start of the game as a new process would have it, and a few short ways in.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static readonly string Prefs = Path.Combine(AppContext.BaseDirectory, "playerprefs-tests.txt");

	/// <summary>A new process, past the loading screen: the prefs file is kept only when keepProgress.</summary>
	public static void Start(bool keepProgress = false)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		if (!keepProgress) File.Delete(Prefs);
		Host.Restart();
		Scenes.Register();
		Host.Start();
		Host.Wait(0.2f);
	}

	/// <summary>Loads the scene as the game does and runs its first frame.</summary>
	public static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Host.Frame();
		Host.Frame();
	}

	public static T Find<T>(string name) { return Host.FindAny(name).GetComponent<T>(); }

	public static GameSettingsScript Settings { get { return Find<GameSettingsScript>("GameSettings"); } }
}
