/*
 * Plays a random clip from clips through source as a one-shot, on each enable when onEnable is
 * set, or on Trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomAudio : MonoBehaviour
{
    public AudioSource source;

    public bool onEnable = false;
    
    public List<AudioClip> clips;

    private void OnEnable()
    {
        if (onEnable)
            Trigger();
    }

    public void Trigger ()
    {
        source.PlayOneShot(clips[Random.Range(0, clips.Count)]);
    }
}
