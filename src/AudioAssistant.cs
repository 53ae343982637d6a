/*
 * Plays sounds from anywhere through the static Shot: instance finds the scene's AudioAssistant,
 * or creates one kept across scene loads. Clips go through one shared AudioSource.
 * ChangeMusicVolume sets the volume on the music controller's AudioSource instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioAssistant : MonoBehaviour
{
    private static AudioAssistant current;

    public static AudioAssistant instance
    {
        get
        {
            if (current == null)
            {
                // The first AudioAssistant found in the scene is reused before a new one is
                // created.
                current = FindObjectOfType<AudioAssistant>();
            }
            if (current == null)
            {
                GameObject assistantObject = new GameObject("AudioAssistant");
                DontDestroyOnLoad(assistantObject);
                current = assistantObject.AddComponent<AudioAssistant>();
            }
            return current;
        }
    }

    public bool quiet_mode;

    [SerializeField]
    private AudioSource sfxSource;

    private Dictionary<string, AudioClip> dicClips = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        // Only the first Awake becomes current; later copies keep running but are not returned by
        // instance.
        if (current == null)
        {
            current = this;
        }
        if (sfxSource == null)
        {
            sfxSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public static void Shot(string clipName)
    {
        instance.PlayClip(clipName);
    }

    private void PlayClip(string clipName)
    {
        if (quiet_mode)
        {
            return;
        }

        AudioClip clip;
        // Clips are cached by name, so each name creates its AudioClip once and reuses it
        // afterwards.
        if (!dicClips.TryGetValue(clipName, out clip))
        {
            clip = new AudioClip();
            clip.name = clipName;
            dicClips.Add(clipName, clip);
        }
        // Because there is one source, a new shot replaces the clip that is still playing.
        sfxSource.clip = clip;
        sfxSource.Play();
    }

    public void ChangeMusicVolume(float volume)
    {
        // Does nothing when there is no DataController or no music controller.
        if (DataController.instance == null || DataController.instance.musicController == null)
        {
            return;
        }

        AudioSource musicSource = DataController.instance.musicController.GetComponentInChildren<AudioSource>();
        if (musicSource != null)
        {
            musicSource.volume = volume;
        }
    }
}
