using UnityEngine;

/// <summary>
/// Serializable so it shows in the Inspector; Range limits only the Inspector sliders.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;
    [Range(0f,1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    public bool Loop;

    [HideInInspector]
    public AudioSource source;
}
