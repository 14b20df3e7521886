// The stand-in's own host entry (not Unity's): runs frames, destroys, resets, and sets input, screen and layer names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

		public static void Step()
		{
			Input.BeginFrame();
			Time.BeginFrame();
			bool starting = true;
			while (starting)
			{
				starting = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.live && !mb.started) { mb.started = true; starting = true; Messages.Call(mb, "Start", null); }
			}
			while (Time.timeScale > 0 && Time.NextFixedStep())
			{
				Physics.Simulate(Time.fixedDeltaTime);
				Send("FixedUpdate");
			}
			Time.inFixed = false;
			Send("Update");
			Send("LateUpdate");
			foreach (KeyValuePair<Object, double> d in pendingDestroys.ToArray())
				if (d.Value <= Time.exactTime + 1e-9)
				{
					pendingDestroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started && !mb.destroyed) Messages.Call(mb, message, null);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				Farewell(g);
				Transform t = g.transform;
				if (!ReferenceEquals(t.parentT, null)) t.parentT.children.Remove(t);
				t.parentT = null;
				Bury(g);
			}
			else if (o is Transform)
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the game object instead.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb) Farewell(mb);
				c.go.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void Farewell(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) Farewell(mb);
			foreach (Transform child in g.transform.children.ToArray()) Farewell(child.go);
		}

		static void Farewell(MonoBehaviour mb)
		{
			if (mb.live) { mb.live = false; Messages.Call(mb, "OnDisable", null); }
			if (mb.awake) { mb.awake = false; Messages.Call(mb, "OnDestroy", null); }
		}

		static void Bury(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray()) Bury(child.go);
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			g.destroyed = true;
			objects.Remove(g);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Screen.width = 1280;
			Screen.height = 720;
			LayerMask.ResetNames();
			Application.lastOpenedURL = null;
			Application.loadedLevelRequested = -1;
			Physics.Reset();
		}

		public static void SetKey(KeyCode key, bool down) { Input.keys.Set(key, down); }
		public static void SetMouseButton(int button, bool down) { Input.mouse.Set(button, down); }
		public static void SetMousePosition(Vector3 position) { Input.nextMousePosition = position; }
		public static void SetAxis(string name, float value) { Input.nextAxes[name] = value; }
		public static void SetButton(string name, bool down) { Input.buttons.Set(name, down); }
		public static void SetTouches(params Touch[] touches) { Input.nextTouches = (Touch[])touches.Clone(); }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetLayerName(int layer, string name) { LayerMask.names[layer] = name; }
	}

	public static class Time
	{
		internal static double exactTime, fixedExact;
		internal static bool inFixed;
		static float frameDelta;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return (float)(inFixed ? fixedExact : exactTime); } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }

		internal static void BeginFrame()
		{
			// Every frame adds a fixed 0.02 s scaled by timeScale, whereas Unity's deltaTime
			// follows the real time the frame took.
			frameDelta = 0.02f * timeScale;
			exactTime += frameDelta;
		}
		internal static bool NextFixedStep()
		{
			if (exactTime - fixedExact < fixedDeltaTime - 1e-6) return false;
			fixedExact += fixedDeltaTime;
			inFixed = true;
			return true;
		}
		internal static void Reset()
		{
			exactTime = fixedExact = 0;
			inFixed = false;
			frameDelta = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Text(message)); }
		/// <summary>
		/// The context is ignored, while Unity uses it to link the message to that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary and Save does nothing, so nothing reaches disk,
		/// unlike Unity, which keeps PlayerPrefs between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T fallback) { object v; return prefs.TryGetValue(key, out v) && v is T t ? t : fallback; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public static class Screen
	{
		/// <summary>
		/// The size stays at 1280 by 720 until EngineHost sets it, whereas Unity reports the real
		/// window or display size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				// This gives only one of the three desktop player values, chosen by the host OS,
				// never an editor or mobile value as Unity reports on those.
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}
		// What the game asked for: there is no browser and no scene loading here.
		public static string lastOpenedURL { get; internal set; }
		public static int loadedLevelRequested { get; internal set; } = -1;
		public static void OpenURL(string url) { lastOpenedURL = url; }
		public static void LoadLevel(int index) { loadedLevelRequested = index; }
	}

	public struct LayerMask
	{
		internal static readonly string[] names = new string[32];
		static LayerMask() { ResetNames(); }
		internal static void ResetNames()
		{
			Array.Clear(names, 0, names.Length);
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		public static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name); }
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
