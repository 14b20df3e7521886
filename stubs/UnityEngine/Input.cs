// Stands in for Unity's Input: keys, mouse, named axes and buttons, and touches, as set through EngineHost.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Held state as set by the host, seen by the game from the start of the next frame; Down / Up for that one frame.
	class Pressed<T>
	{
		readonly HashSet<T> next = new HashSet<T>();
		HashSet<T> now = new HashSet<T>(), before = new HashSet<T>();
		public void Set(T key, bool down) { if (down) next.Add(key); else next.Remove(key); }
		public void BeginFrame() { before = now; now = new HashSet<T>(next); }
		public void Reset() { next.Clear(); now.Clear(); before.Clear(); }
		public bool Held(T key) { return now.Contains(key); }
		public bool Down(T key) { return now.Contains(key) && !before.Contains(key); }
		public bool Up(T key) { return !now.Contains(key) && before.Contains(key); }
	}

	public static class Input
	{
		internal static readonly Pressed<KeyCode> keys = new Pressed<KeyCode>();
		internal static readonly Pressed<int> mouse = new Pressed<int>();
		internal static readonly Pressed<string> buttons = new Pressed<string>();
		internal static readonly Dictionary<string, float> nextAxes = new Dictionary<string, float>();
		internal static Vector3 nextMousePosition;
		internal static Touch[] nextTouches = new Touch[0];
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] frameTouches = new Touch[0];

		internal static void BeginFrame()
		{
			keys.BeginFrame();
			mouse.BeginFrame();
			buttons.BeginFrame();
			axes = new Dictionary<string, float>(nextAxes);
			mousePosition = nextMousePosition;
			frameTouches = nextTouches;
		}
		internal static void Reset()
		{
			keys.Reset();
			mouse.Reset();
			buttons.Reset();
			nextAxes.Clear();
			axes.Clear();
			nextMousePosition = mousePosition = Vector3.zero;
			nextTouches = frameTouches = new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key) { return keys.Down(key); }
		public static bool GetMouseButton(int button) { return mouse.Held(button); }
		public static bool GetMouseButtonDown(int button) { return mouse.Down(button); }
		public static bool GetMouseButtonUp(int button) { return mouse.Up(button); }
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// An axis the host has not set reads 0 here.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// This returns the same value as GetAxis, while Unity smooths GetAxis but not GetAxisRaw.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButton(string buttonName) { return buttons.Held(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttons.Down(buttonName); }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
	}
}
