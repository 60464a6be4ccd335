using UnityEngine;

/// <summary>
/// One inspector entry per clip; AudioManager builds its source from these values at startup.
/// Serializable so it shows in the Inspector; Range limits only the Inspector sliders.
/// </summary>
[System.Serializable]
public class Sound
{

    public string name;

    public AudioClip clip;

    public string description;

    [Range (0f, 1f)]
    public float volume;

    [Range (0.1f, 3)]
    public float pitch;

    public bool Loop;

    [HideInInspector]
    public AudioSource source;
}
