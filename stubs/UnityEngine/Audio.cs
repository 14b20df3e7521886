// Stands in for Unity's audio: nothing is heard; a played clip counts as playing for its length
// (over the pitch) in game time, or until stopped when it loops.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? samples / (float)frequency : 0; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute;
		public bool playOnAwake = true;
		public float minDistance = 1f, maxDistance = 500f;
		[NonSerialized] float _start;
		[NonSerialized] bool _playing;

		public bool isPlaying
		{
			get
			{
				if (!_playing || clip == null || !enabled || !gameObject.activeInHierarchy) return false;
				return loop || (Time.time - _start) * Mathf.Abs(pitch) < clip.length;
			}
		}

		public void Play() { _start = Time.time; _playing = true; }
		public void Stop() { _playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;
	}
}
