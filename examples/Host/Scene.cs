using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// A scene as Unity would load it: Build makes its objects; Run takes one typed command, the input a player or a
/// button delivers, and steps frames.
/// </summary>
public abstract class Scene
{
	public abstract void Build();

	/// <summary>The scene's own commands; false when the command is not one of them.</summary>
	protected abstract bool Command(string[] words);

	public abstract void Status();

	public void Run(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			if (!Common(words) && !Command(words))
				Console.WriteLine("error: unknown command '" + line + "'");
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
	}

	bool Common(string[] w)
	{
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); return true;
			case "wait": Wait(Number(w[1])); return true;
			case "axis": EngineHost.SetAxis(w[1], Number(w[2])); Frames(1); return true;
			case "key": EngineHost.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), Down(w[2])); Frames(1); return true;
			case "mouse": EngineHost.SetMousePosition(new Vector3(Number(w[1]), Number(w[2]), 0)); Frames(1); return true;
			case "button": EngineHost.SetMouseButton(int.Parse(w[1]), Down(w[2])); Frames(1); return true;
			case "click": Clickable(w[1]).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); Frames(1); return true;
			case "status": Status(); return true;
		}
		return false;
	}

	public static void Frames(int count)
	{
		EngineHost.Step(count);
	}

	/// <summary>Runs frames for the given seconds of wall clock, which the level timers read.</summary>
	public static void Wait(float seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (DateTime.Now < end)
		{
			EngineHost.Step();
			Thread.Sleep(20);
		}
	}

	/// <summary>The active object of that name, as a click would reach it.</summary>
	public static GameObject Find(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.name == name)
				return t.gameObject;
		}
		throw new ArgumentException("no active object named '" + name + "'");
	}

	/// <summary>What a click on that name reaches; a scene may name its objects for the user.</summary>
	protected virtual GameObject Clickable(string name)
	{
		return Find(name);
	}

	protected static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static bool Down(string word)
	{
		if (word != "down" && word != "up")
			throw new ArgumentException("say down or up, not '" + word + "'");
		return word == "down";
	}
}
