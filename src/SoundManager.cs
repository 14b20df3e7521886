using UnityEngine;

/// <summary>
/// The game's sounds: looping ambient and music, one-shot win and fail, and a random radio chatter
/// clip.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioSource ambientSource;
	public AudioSource musicSource;
	public AudioSource effectSource;
	public AudioSource chatterSource;

	public AudioClip ambient;
	public AudioClip music;
	public AudioClip fail;
	public AudioClip win;
	public AudioClip[] chatter;

	public void PlayAmbient () {
		Play(ambientSource, ambient, true);
	}

	public void PlayMusic () {
		Play(musicSource, music, true);
	}

	public void PlayFail () {
		Play(effectSource, fail, false);
	}

	public void PlayWin () {
		Play(effectSource, win, false);
	}

	public void PlayChatter () {
		Play(chatterSource, chatter[Random.Range(0, chatter.Length)], false);
	}

	void Play (AudioSource source, AudioClip clip, bool loop) {
		source.clip = clip;
		source.loop = loop;
		source.Play();
		Debug.Log("SoundManager > playing " + clip.name);
	}
}
