// Stand-in for the engine's parts and assets the scripts use: animation, sound, particles,
// colliders, renderers, the camera, coroutine yields and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }

	/// <summary>Keeps the state last asked for.</summary>
	public class Animator : Behaviour
	{
		public string state;
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { clip = oneShot; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		internal bool emitting = true;
		public void Play() { isPlaying = true; }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
	}

	public class Collider : Component { }

	/// <summary>There is no physics: isGrounded and velocity are set by the host.</summary>
	public class CharacterController : Collider
	{
		public bool isGrounded { get; set; }
		public Vector3 velocity { get; set; }
	}

	public class MeshRenderer : Component { }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Host.world.Where(g => g && g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class Coroutine : YieldInstruction { internal bool done; }
	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The file of that name (any extension) in the Resources folder beside the program; null when none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
				bool found = Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path);
				asset = found ? (Object)Activator.CreateInstance(typeof(T), true) : null;
				if (found) asset.name = path;
				loaded[path] = asset;
			}
			return asset as T;
		}
	}
}
