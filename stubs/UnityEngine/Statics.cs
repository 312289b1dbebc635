// Stand-in for the Unity engine (old 3.x API): input, time, screen, application, log, immediate GUI
// and PlayerPrefs. Input and GUILayout button presses are what Host gave for this frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public enum RuntimePlatform { Android, IPhonePlayer }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; }
		// The load happens at the end of the frame.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void Quit() {
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
	}

	public static class GUI {
		public delegate void WindowFunction(int id);
		// The title and height are drawn now, the contents after every OnGUI, as the engine does.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			Host.drawn.Add(text + " (" + clientRect.height + " high)");
			Host.windows.Add(() => func(id));
			return clientRect;
		}
		// No pointer drags a window here.
		public static void DragWindow() { }
	}

	public static class GUILayout {
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static bool Button(string text) {
			Host.drawn.Add("[" + text + "]");
			return Host.pressed.Contains(text);
		}
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Label(string text, string style) { Host.drawn.Add(text); }
	}

	// Kept in memory for the run; Save has nothing to write to.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { }
	}
}
