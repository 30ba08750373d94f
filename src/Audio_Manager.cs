/*
 * Creates one AudioSource per configured Sound when the object wakes, copying its clip, volume,
 * pitch and loop settings. Other scripts can then start or stop a sound by its name.
 */
using UnityEngine;

public class Audio_Manager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Array.Find returns the first entry whose name matches exactly, or null when none does; a
        // missing name only logs a warning and nothing plays.
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Audio_Manager: Sound with name '" + name + "' not found!");
            return;
        }
        
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Audio_Manager: Cannot stop sound '" + name + "' because it was not found!");
            return;
        }

        s.source.Stop();
    }
}
