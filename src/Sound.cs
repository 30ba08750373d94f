/*
 * One named sound's clip, volume, pitch, loop flag and AudioSource.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume;
    public float pitch;
    public bool loop;
    public AudioSource source;
}
