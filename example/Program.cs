// The start: registers the scenes, loads scene 0 and reads commands from standard input, one
// line each, running one frame after each (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Start();
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try { Run(line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.Error.WriteLine(e); }
		}
		Host.Quit();
	}

	static void Run(string[] words)
	{
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "click":
				Active(words[1])?.SendMessage(words[2], words.Length > 3 ? Parse(words[3]) : null);
				break;
			case "trigger":
				Host.Trigger(Active(words[1]), GameObject.Find("Voulpy").GetComponent<CharacterController>(), true);
				break;
			case "set":
				if (Host.FindAny(words[1])) Set(Host.FindAny(words[1]), words[2], words.Length > 3 ? words[3] : "");
				else Console.Error.WriteLine("no object " + words[1]);
				break;
			case "wait":
				Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "key":
				Host.PressKey(KeyCode.Escape);
				break;
			case "pause":
			case "resume":
				Host.Pause(words[0] == "pause");
				break;
			case "quit":
				Host.QuitRequested = true;
				return;
			case "show":
				Console.WriteLine(Show(Host.FindAny(words[1])));
				break;
			default:
				Console.Error.WriteLine("unknown command " + words[0]);
				return;
		}
		Host.Frame();
	}

	static GameObject Active(string name)
	{
		GameObject g = GameObject.Find(name);
		if (!g) Console.Error.WriteLine("no active object " + name);
		return g;
	}

	static object Parse(string s)
	{
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	/// <summary>The inspector: the object's active box, or a public field or property (or a part of a vector, as velocity.y) of one of the object's components.</summary>
	static void Set(GameObject g, string member, string value)
	{
		if (member == "active") { g.SetActive(bool.Parse(value)); return; }
		string[] path = member.Split('.');
		foreach (Component c in g.GetComponents<Component>())
		{
			MemberInfo m = c.GetType().GetMember(path[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault();
			if (m == null) continue;
			if (path.Length == 1) { Write(m, c, To(value, Type(m))); return; }
			object inner = Read(m, c);
			FieldInfo part = inner.GetType().GetField(path[1]);
			part.SetValue(inner, To(value, part.FieldType));
			Write(m, c, inner);
			return;
		}
		Console.Error.WriteLine("no member " + member + " on " + g.name);
	}

	static Type Type(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }
	static object Read(MemberInfo m, object o) { return m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o); }
	static void Write(MemberInfo m, object o, object v) { if (m is FieldInfo f) f.SetValue(o, v); else ((PropertyInfo)m).SetValue(o, v); }
	static object To(string s, Type t) { return t.IsEnum ? Enum.Parse(t, s) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture); }

	/// <summary>The object's active state and, for each component, its public numbers, strings and bools and what its engine-object fields show.</summary>
	public static string Show(GameObject g)
	{
		if (!g) return "no object";
		string text = g.name + (g.activeInHierarchy ? " (active)" : " (inactive)");
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is Transform) continue;
			text += "\n  " + c.GetType().Name + ":";
			if (c.GetType().Namespace?.StartsWith("UnityEngine") == true) { text += " " + Describe(c); continue; }
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
			{
				if (!(m is FieldInfo) && !(m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead)) continue;
				Type t = Type(m);
				Type e = t.IsArray ? t.GetElementType() : t;
				if (e.IsPrimitive || e == typeof(string) || e.IsEnum || typeof(UnityEngine.Object).IsAssignableFrom(e))
					text += "\n    " + m.Name + " = " + Describe(Read(m, c));
			}
		}
		return text;
	}

	static string Describe(object v)
	{
		switch (v)
		{
			case null: return "null";
			case UnityEngine.Object o when !o: return "null";
			case Array a: return "[" + string.Join(", ", a.Cast<object>().Select(Describe)) + "]";
			case UnityEngine.UI.Text t: return "\"" + t.text + "\"";
			case UnityEngine.UI.Image i: return "sprite " + Describe(i.sprite) + " " + i.color;
			case UnityEngine.UI.Slider s: return s.value.ToString(CultureInfo.InvariantCulture);
			case UnityEngine.UI.Button b: return b.enabled ? "enabled" : "disabled";
			case Animator a: return (a.enabled ? "" : "disabled ") + "state " + (a.state ?? "none");
			case AudioSource s: return s.isPlaying ? "playing" : "stopped";
			case GameObject o: return o.name + (o.activeInHierarchy ? " active" : " inactive");
			case Component c: return c.name;
			case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
			default: return v.ToString();
		}
	}
}
