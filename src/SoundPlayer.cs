/*
 * Plays clips from the sounds list through the required AudioSource. PlaySound and PlayRandom do
 * nothing while a clip is still playing, so calling them every frame keeps one clip going instead
 * of restarting it.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]

public class SoundPlayer : MonoBehaviour {

    public List<AudioClip> sounds;

    public void PlaySound(int soundindex)
    {
        if (GetComponent<AudioSource>().isPlaying)
            return;

        PlayLocal(soundindex);
    }
    public void PlayRandom()
    {
        if (GetComponent<AudioSource>().isPlaying)
            return;
        // The integer overload of Random.Range excludes the upper bound, so any index from 0 to
        // Count - 1 can be chosen.
        int randomsound = Random.Range(0, sounds.Count);

        PlayLocal(randomsound);
    }
    public void Stop()
    {
        GetComponent<AudioSource>().Stop();
    }
    private void PlayLocal(int soundindex)
    {
        GetComponent<AudioSource>().clip = sounds[soundindex];
        GetComponent<AudioSource>().Play();
    }
}
