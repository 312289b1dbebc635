// The start: does the engine's part. It loads the menu, runs frames and reads one command a line from
// standard input (touch, hold, release, click, key, press, wait, send, look); it ends on Application.Quit or
// at the end of input. Arguments: [platform] [pay method], default Android GOOGLE_MARKET.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	const float FRAME = 1f / 30f;
	static Vector2? held;

	public static void Main(string[] args) {
		Host.Reset();
		if (args.Length > 0) Host.SetPlatform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]));
		if (args.Length > 1) Scenes.payMethod = (ItemMallManager.AndroidPayMethod)Enum.Parse(typeof(ItemMallManager.AndroidPayMethod), args[1]);
		Scenes.Register();
		Host.LoadLevel(0);
		Frame();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (Exception e) {
				Console.WriteLine("? " + e.Message);
			}
		}
	}

	// One typed command; all but look and wait end with one more frame, so the screen has settled.
	public static void Command(string line) {
		List<string> w = Words(line);
		if (w.Count == 0 || w[0].StartsWith("#")) return;
		switch (w[0]) {
		case "touch":
			Vector2 at = Center(w[1]);
			Host.Touch(at, TouchPhase.Began);
			Frame();
			Host.Touch(at, TouchPhase.Ended);
			Frame();
			break;
		case "hold":
			held = Center(w[1]);
			Host.Touch(held.Value, TouchPhase.Began);
			Frame();
			break;
		case "release":
			Vector2 from = held.Value;
			held = null;
			Host.Touch(from, TouchPhase.Ended);
			Frame();
			break;
		case "click":
			Host.Send(Find(w[1]), "OnMouseDown");
			Frame();
			break;
		case "key":
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			Frame();
			break;
		case "press":
			Host.PressButton(w[1]);
			Frame();
			break;
		case "wait":
			for (float t = 0; t < float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) - FRAME / 2; t += FRAME) Frame();
			return;
		case "send":
			Send(Find(w[1]), w[2], w.Skip(3).ToArray());
			Frame();
			break;
		case "look":
			Look();
			return;
		default:
			Console.WriteLine("? commands: touch NAME, hold NAME, release, click NAME, key NAME, press TEXT, wait SECONDS, send NAME METHOD [ARGS...], look");
			return;
		}
		Frame();
	}

	// One frame; a held finger stays down.
	static void Frame() {
		if (held != null) Host.Touch(held.Value, TouchPhase.Stationary);
		Host.Frame(FRAME);
	}

	// Words split on spaces; "double quotes" keep a name with spaces whole.
	static List<string> Words(string line) {
		List<string> words = new List<string>();
		string[] parts = line.Trim().Split('"');
		for (int i = 0; i < parts.Length; i++) {
			if (i % 2 == 1) words.Add(parts[i]);
			else words.AddRange(parts[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		}
		return words;
	}

	// An object by name, or by path PARENT/CHILD; hidden ones too.
	public static GameObject Find(string name) {
		string[] path = name.Split(new[] { '/' }, 2);
		GameObject found = Host.Objects().FirstOrDefault(g => g.name == path[0]);
		if (found != null && path.Length > 1) found = found.transform.Find(path[1])?.gameObject;
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	static Vector2 Center(string name) {
		Rect r = Find(name).guiTexture.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	// Calls a public method, or an engine message, of a component of NAME, as SendMessage and a
	// native plugin do. The arguments are converted to its parameter types: numbers, enum names,
	// strings, object names, a blank texture of that name, x,y,z positions, comma-separated arrays.
	// A public field (static too) or property of that name takes one argument, as the inspector
	// sets it. The saved record, the parts (but the aim choice), the menu and the stage's fields change
	// only through play: send doesn't reach them.
	public static void Send(GameObject go, string method, string[] args) {
		if (go.GetComponent<IronSlaysMain>() || go.GetComponent<StartFactory>() || go.GetComponent<RobotSelection>() && method != "autoAim") throw new ArgumentException("send doesn't reach " + go.name + ": the saved record, the parts and the menu change only through play");
		object[] candidates = go.GetComponents<MonoBehaviour>().Concat(new object[] { go }).ToArray();
		foreach (object c in candidates) {
			for (Type t = c.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && (x.IsPublic || MESSAGES.Contains(method)) && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
				object result = m.Invoke(m.IsStatic ? null : c, BindingFlags.DoNotWrapExceptions, null, values, null);
				if (m.ReturnType != typeof(void)) Console.WriteLine(method + ": " + result);
				return;
			}
		}
		foreach (object c in candidates.Where(c => !(c is StartStage))) {
			FieldInfo f = c.GetType().GetField(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
			PropertyInfo p = c.GetType().GetProperty(method, BindingFlags.Instance | BindingFlags.Public);
			if (args.Length == 1 && f != null) { f.SetValue(c, Convert(args[0], f.FieldType)); return; }
			if (args.Length == 1 && p != null && p.CanWrite) { p.SetValue(c, Convert(args[0], p.PropertyType)); return; }
		}
		throw new ArgumentException(method + " with " + args.Length + " arguments not found");
	}

	// The engine's messages, which reach private methods too; otherwise only public ones are called.
	static readonly string[] MESSAGES = { "OnMouseDown", "OnMouseOver", "OnMouseExit", "OnTriggerEnter", "OnApplicationPause" };

	static object Convert(string text, Type type) {
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(GameObject)) return Find(text);
		if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type.Name);
		if (typeof(Texture).IsAssignableFrom(type)) return Scenes.Tex(text);
		if (type == typeof(Vector3)) {
			float[] v = text.Split(',').Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		if (type.IsArray) {
			string[] items = text.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], type.GetElementType()), i);
			return array;
		}
		return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	// The menu's or the stage's state, then each visible element: its texture's name or its text.
	public static void Look() {
		GameObject factory = GameObject.Find("StartFactory");
		GameObject stage = GameObject.Find("StartStage");
		if (factory) {
			StartFactory f = factory.GetComponent<StartFactory>();
			Console.WriteLine("menu: " + f.GetFactoryState() + " " + f.GetChooseRobotState() + ", money " + IronSlaysMain.money + ", energy " + IronSlaysMain.enegy);
		}
		if (stage) {
			Console.WriteLine("stage: " + stage.GetComponent<StartStage>().GetStageState() + ", score " + Player.score + ", money " + IronSlaysMain.money + ", energy " + IronSlaysMain.enegy);
		}
		foreach (string line in Visible()) Console.WriteLine("  " + line);
	}

	public static List<string> Visible() {
		List<string> lines = new List<string>();
		foreach (GameObject g in Host.Objects().Where(g => g.active)) {
			GUITexture gui = g.guiTexture;
			GUIText text = g.guiText;
			Transform parent = g.transform.parent;
			if (parent && parent.GetComponent<DisplayNumbers>()) continue;
			DisplayNumbers number = g.GetComponent<DisplayNumbers>();
			if (number) {
				string digits = string.Concat(number.GetComponentsInChildren<GUITexture>().Where(d => d.enabled && d.texture).Select(d => d.texture.name));
				if (digits.Length > 0) lines.Add(g.name + ": " + digits);
			} else if (gui && gui.enabled && OnScreen(gui.GetScreenRect())) {
				lines.Add(g.name + ": " + (gui.texture ? gui.texture.name : "-"));
			} else if (text && text.enabled && text.text.Length > 0) {
				lines.Add(g.name + ": \"" + text.text + "\"");
			}
		}
		lines.AddRange(Host.drawn.Select(d => "GUI: " + d));
		return lines;
	}

	static bool OnScreen(Rect r) {
		return r.x + r.width > 0 && r.x < Screen.width && r.y + r.height > 0 && r.y < Screen.height;
	}
}
