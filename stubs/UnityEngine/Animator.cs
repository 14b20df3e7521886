// Stands in for Unity's Animator: it keeps its parameters (by name hash) and its speed; no clip
// is played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] Dictionary<int, float> _floats;
		[NonSerialized] Dictionary<int, bool> _bools;

		Dictionary<int, float> Floats { get { return _floats ?? (_floats = new Dictionary<int, float>()); } }
		Dictionary<int, bool> Bools { get { return _bools ?? (_bools = new Dictionary<int, bool>()); } }

		// FNV-1a over the name, so a name always gives the same id.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			return (int)h;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { Bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool v; return Bools.TryGetValue(id, out v) && v; }

		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { Floats[id] = value; }
		// Damped: moves toward the value by deltaTime / dampTime of the way.
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float t = dampTime > 0 ? Mathf.Clamp01(deltaTime / dampTime) : 1;
			float cur = GetFloat(id);
			Floats[id] = cur + (value - cur) * t;
		}
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { float v; return Floats.TryGetValue(id, out v) ? v : 0; }
	}
}
