// Stand-in for the engine's player loop: the host side that the example and the tests drive.
// Scenes are builders registered by name; frames run on a fixed 0.02 s clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending { public MonoBehaviour owner; public string name; public float due; }
		internal class Routine
		{
			public MonoBehaviour owner; public string name; public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait; public int frame; public float until; public Coroutine handle = new Coroutine();
		}

		internal static List<GameObject> world;
		internal static List<Routine> routines;
		internal static List<Pending> invokes;
		internal static bool building;
		internal static float time, realtime, timeScale = 1f;
		internal static int frame;
		internal static Scene activeScene;
		static List<(string name, Action build)> scenes;
		static List<Action> nextFrame;
		static List<GameObject> toDestroy;
		static HashSet<KeyCode> keys, pressed;
		static AsyncOperation loading;
		static int sceneToLoad = -1;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static List<(FieldInfo field, object value)> initial;

		static Host() { Init(); }

		static void Init()
		{
			world = new List<GameObject>();
			routines = new List<Routine>();
			invokes = new List<Pending>();
			scenes = new List<(string, Action)>();
			nextFrame = new List<Action>();
			toDestroy = new List<GameObject>();
			keys = new HashSet<KeyCode>();
			pressed = new HashSet<KeyCode>();
		}

		public static bool QuitRequested;

		/// <summary>Registers a scene builder; the build index is the order of registration.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		/// <summary>Loads scene 0 at once.</summary>
		public static void Start() { Load(0); }

		public static void NextFrame(Action action) { nextFrame.Add(action); }

		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void Wait(float seconds) { for (float t = 0; t < seconds - 0.001f; t += 0.02f) Frame(); }

		/// <summary>Every object of that name, active or not.</summary>
		public static GameObject FindAny(string name) { return world.FirstOrDefault(g => g && g.name == name); }

		public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

		public static void Quit() { Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }

		/// <summary>The player enters or leaves a trigger: OnTriggerEnter/OnTriggerExit on its scripts.</summary>
		public static void Trigger(GameObject target, Collider other, bool enter)
		{
			foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToArray())
				Call(mb, enter ? "OnTriggerEnter" : "OnTriggerExit", other, true);
		}

		public static void Frame()
		{
			frame++;
			realtime += 0.02f;
			time += 0.02f * timeScale;
			Action[] actions = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in actions) a();
			pressed = keys;
			keys = new HashSet<KeyCode>();
			foreach (MonoBehaviour mb in Running(false))
			{
				mb.started = true;
				if (Methods(mb.GetType(), "Start").Length > 0 && Invoke(mb, "Start", null) is IEnumerator start) StartRoutine(mb, start, null);
			}
			if (timeScale > 0) foreach (MonoBehaviour mb in Running(true)) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in Running(true)) Call(mb, "Update");
			pressed.Clear();
			foreach (Pending p in invokes.Where(p => p.due <= time).ToArray())
			{
				invokes.Remove(p);
				if (p.owner) Invoke(p.owner, p.name, null);
			}
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && Ready(r)) Step(r);
			if (loading != null && !loading.isDone && (loading.progress = Math.Min(0.9f, loading.progress + 0.3f)) >= 0.9f)
				sceneToLoad = loading.scene;
			foreach (GameObject g in toDestroy.ToArray()) DestroyNow(g);
			toDestroy.Clear();
			if (sceneToLoad >= 0) Load(sceneToLoad);
			PlayerPrefs.Flush();
		}

		static IEnumerable<MonoBehaviour> Running(bool started)
		{
			return world.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
				.Where(mb => mb.started == started && mb.awake && mb.enabled && mb && mb.gameObject.activeInHierarchy).ToArray();
		}

		internal static void Broadcast(string method, object value)
		{
			foreach (GameObject g in world.ToArray())
				if (g && g.activeInHierarchy)
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awake).ToArray())
						Call(mb, method, value, true);
		}

		internal static bool KeyDown(KeyCode key) { return pressed.Contains(key); }

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

		internal static string SceneName(int index) { return scenes[index].name; }

		internal static void LoadLater(int index) { sceneToLoad = index; }

		internal static AsyncOperation LoadAsync(int index) { return loading = new AsyncOperation { scene = index }; }

		static void Load(int index)
		{
			sceneToLoad = -1;
			foreach (GameObject g in world.ToArray())
				if (g && !Root(g).kept) DestroyNow(g);
			activeScene = new Scene(scenes[index].name, index);
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (GameObject g in world.ToArray())
				if (g && g.activeInHierarchy) AwakenObject(g);
			if (loading != null && loading.scene == index) { loading.progress = 1f; loading.isDone = true; loading = null; }
			SceneManager.RaiseLoaded(activeScene);
		}

		static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }

		static void AwakenObject(GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				if (g && !b.awake) Awaken(b);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is Behaviour b)) return;
			b.awake = true;
			if (!(b is MonoBehaviour mb)) return;
			Call(mb, "Awake");
			if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool active)
		{
			if (!g.activeSelf) return;
			if (active) AwakenOrEnable(g);
			else
			{
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
					if (mb.awake && mb.enabled) Call(mb, "OnDisable");
				routines.RemoveAll(r => r.owner.gameObject == g);
			}
			foreach (Transform child in g.transform.children.ToArray()) ActiveChanged(child.gameObject, active);
		}

		static void AwakenOrEnable(GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
			{
				if (!g || !g.activeInHierarchy) return;
				if (!b.awake) Awaken(b);
				else if (b.enabled && b is MonoBehaviour mb) Call(mb, "OnEnable");
			}
		}

		internal static void DestroyLater(GameObject g) { toDestroy.Add(g); }

		internal static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			bool active = g.activeInHierarchy;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.awake && mb.enabled && active) Call(mb, "OnDisable");
				if (mb.awake) Call(mb, "OnDestroy");
			}
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			routines.RemoveAll(r => r.owner.gameObject == g);
			invokes.RemoveAll(p => p.owner.gameObject == g);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			world.Remove(g);
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				var all = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(type, name)] = found = all.ToArray();
			}
			return found;
		}

		internal static void Call(MonoBehaviour mb, string name) { Call(mb, name, null, false); }

		/// <summary>Calls the method with the value when it takes one parameter, without it when it takes none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value, bool withValue)
		{
			MethodInfo m = Methods(mb.GetType(), name).OrderByDescending(x => x.GetParameters().Length == (withValue ? 1 : 0)).FirstOrDefault();
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static object Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1));
			if (m == null) { Debug.LogError("Trying to call " + name + " on " + mb.name + ": no such method"); return null; }
			try { return m.Invoke(mb, value == null ? null : new[] { Convert(value, m.GetParameters()[0].ParameterType) }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			var r = new Routine { owner = owner, name = name };
			r.stack.Push(e);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		static bool Ready(Routine r)
		{
			if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return false; }
			if (r.wait is WaitForSeconds) return time >= r.until;
			if (r.wait is AsyncOperation op) return op.isDone;
			if (r.wait is Coroutine c) return c.done;
			return frame > r.frame;
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				if (!top.MoveNext()) { r.stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = top.Current;
				r.frame = frame;
				if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}

		/// <summary>
		/// For the tests: as a new process would, sets every static field of the stand-ins and of the
		/// assemblies built on them (but the caller's, whose references are all loaded first) back to the
		/// value it had at the first call, and empties the world. Static state of the stand-ins is kept in fields that start empty or null.
		/// </summary>
		public static void Restart()
		{
			if (initial == null)
			{
				initial = new List<(FieldInfo, object)>();
				Assembly stubs = typeof(Host).Assembly, caller = Assembly.GetCallingAssembly();
				var pending = new Stack<Assembly>(new[] { caller });
				var seen = new HashSet<string>();
				while (pending.Count > 0)
					foreach (AssemblyName name in pending.Pop().GetReferencedAssemblies())
						if (seen.Add(name.FullName)) pending.Push(Assembly.Load(name));
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (asm != stubs && (asm == caller || !asm.GetReferencedAssemblies().Any(a => a.Name == stubs.GetName().Name))) continue;
					foreach (Type t in asm.GetTypes().Where(t => !t.Name.StartsWith("<") && !t.ContainsGenericParameters))
					{
						System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly && f.Name != nameof(initial)) initial.Add((f, f.GetValue(null)));
					}
				}
			}
			foreach ((FieldInfo field, object value) in initial) field.SetValue(null, value);
			Init();
		}
	}
}
