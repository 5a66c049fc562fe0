// Stand-in for the engine's scene manager: scenes are the builders registered with Host.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; }
		public int buildIndex { get; }
		public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return Host.activeScene; }

		/// <summary>The load happens at the end of the current frame.</summary>
		public static void LoadScene(string name) { LoadScene(Host.SceneIndex(name)); }
		public static void LoadScene(int buildIndex) { Host.LoadLater(buildIndex); }

		/// <summary>Progress climbs over a few frames, then the scene loads.</summary>
		public static AsyncOperation LoadSceneAsync(string name) { return Host.LoadAsync(Host.SceneIndex(name)); }

		internal static void RaiseLoaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }
	}
}
