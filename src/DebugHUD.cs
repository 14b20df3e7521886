using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the last text logged under each key on its label, one line per key. Without a HUD in the
/// scene Log does nothing.
/// </summary>
public class DebugHUD : MonoBehaviour {

	public UILabel label;

	private static DebugHUD _instance;
	private Dictionary<string, string> _lines = new Dictionary<string, string>();

	void Awake() {
		_instance = this;
	}

	public static void Log(string key, string text) {
		if (_instance == null) {
			return;
		}
		_instance._lines[key] = text;
		_instance.label.text = string.Join("\n", _instance._lines.Values);
	}
}
