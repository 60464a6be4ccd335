/*
 * Plays the game's audio by name and keeps one copy of itself alive across scene loads. The first
 * instance is kept and gives each Sound entry its own AudioSource. musicEnabled gates PlayMusic
 * and soundEnabled gates Play, while Stop ignores both flags. Music and Sound flip those flags,
 * swap the sprite of the tagged UI button and store 1 for muted or 0 for on in PlayerPrefs, which
 * MenuBeh reads back at menu start.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; other scripts reach the manager only through this field.
    /// </summary>
    public static AudioManager inst;

    public Sound[] sounds;

    public Sprite soundmute;
    public Sprite sound;
    public Sprite musicmute;
    public Sprite music;

    [HideInInspector]
    public bool musicEnabled;

    [HideInInspector]
    public bool soundEnabled;

    public void Awake()
    {
        // A duplicate returns right after Destroy, before any sources are added, so the kept
        // instance owns the only AudioSources.
        if (inst == null)
        {
            inst = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        musicEnabled = soundEnabled = true;
        // Each entry gets its own source, so several clips can sound at once and Stop silences
        // only its own clip.
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.Loop;
        }
    }

    public void PlayMusic(string name)
    {
        // Array.Find returns the first entry with exactly this name, or null, so an unknown name
        // plays nothing.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s != null && musicEnabled) 
        {
            s.source.Play();
        }
    }

    public void Play (string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s != null && soundEnabled)
        {
            s.source.Play();
        }
    }
    
    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s != null)
        {
            s.source.Stop();
        }
    }

    public bool IsPlaying(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s.source.isPlaying)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The track stopped or restarted depends on the active scene's name: "MainMenu" means the menu
    /// track, and any other scene means the level track. The scene must contain an object tagged
    /// "MusicBtn" that has an Image.
    /// </summary>
    public void Music()
    {
        if (musicEnabled)
        {
            musicEnabled = false;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                inst.Stop("MenuMusic");
            }
            else
            {
                inst.Stop("LevelMusic");
            }
            GameObject mut = GameObject.FindGameObjectWithTag("MusicBtn");
            mut.GetComponent<Image>().sprite = musicmute;
            PlayerPrefs.SetFloat("MusicMute", 1);
        }
        else
        {
            musicEnabled = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                inst.PlayMusic("MenuMusic");
            }
            else
            {
                inst.PlayMusic("LevelMusic");
            }
            GameObject mut = GameObject.FindGameObjectWithTag("MusicBtn");
            mut.GetComponent<Image>().sprite = music;
            PlayerPrefs.SetFloat("MusicMute", 0);
        }
    }

    /// <summary>
    /// Only the flag changes here: a sound already playing keeps going, and later Play calls are
    /// skipped.
    /// </summary>
    public void Sound()
    {
        if (soundEnabled)
        {
            soundEnabled = false;
            GameObject mut = GameObject.FindGameObjectWithTag("SoundBtn");
            mut.GetComponent<Image>().sprite = soundmute;
            PlayerPrefs.SetFloat("SoundMute", 1);
        }
        else
        {
            soundEnabled = true;
            GameObject mut = GameObject.FindGameObjectWithTag("SoundBtn");
            mut.GetComponent<Image>().sprite = sound;
            PlayerPrefs.SetFloat("SoundMute", 0);
        }
    }
}
