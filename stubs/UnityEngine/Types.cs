// Stand-in for the engine's plain data and static services: vectors, colours, maths, time, input,
// logging, the application and the device.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x.ToString("F2", CultureInfo.InvariantCulture) + ", " + y.ToString("F2", CultureInfo.InvariantCulture) + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}
		public override string ToString() { return "(" + x.ToString("F2", CultureInfo.InvariantCulture) + ", " + y.ToString("F2", CultureInfo.InvariantCulture) + ", " + z.ToString("F2", CultureInfo.InvariantCulture) + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>max is exclusive.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Time
	{
		public static float time { get { return Host.time; } }
		public static float deltaTime { get { return 0.02f * Host.timeScale; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
		public static float realtimeSinceStartup { get { return Host.realtime; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.KeyDown(key); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>The package name, set by the host as the player settings do.</summary>
		public static string identifier { get; set; }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "zh")
					return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				string language = c.IsNeutralCulture || c.Parent == null ? c.EnglishName : c.Parent.EnglishName;
				return Enum.TryParse(language, out SystemLanguage found) ? found : SystemLanguage.Unknown;
			}
		}

		public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	/// <summary>Keeps the address; no request leaves this machine.</summary>
	public class WWW
	{
		public string url;
		public WWW(string url) { this.url = url; Debug.Log("WWW " + url + " (not sent)"); }
	}
}
