using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the songs of the game data one after another in a loop; a boss fight swaps in the boss
/// track until it ends. OnSongChange reports the index of the song that starts, and of the current
/// song to a listener as it subscribes.
/// </summary>
public class MusicController : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip bossFightClip;

    private Action<int> onSongChange;

    public event Action<int> OnSongChange
    {
        add
        {
            onSongChange += value;
            if (listSongDatas != null && listSongDatas.Count > 0)
            {
                value(indexSong);
            }
        }
        remove
        {
            onSongChange -= value;
        }
    }

    private List<SongData> listSongDatas;
    private int indexSong;
    private bool isPause;
    private bool isBossFight;

    public void Init(List<SongData> listSongDatas)
    {
        this.listSongDatas = listSongDatas;
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.volume = DataConfig.MUSIC_VOLUME_MAX;
        ChangeTrack(0);
    }

    private void Update()
    {
        // A song that has played to its end moves the playlist on.
        if (listSongDatas != null && !isPause && !isBossFight && !audioSource.isPlaying)
        {
            NextTrack();
        }
    }

    public void NextTrack()
    {
        ChangeTrack(indexSong + 1);
    }

    public void PrevTrack()
    {
        ChangeTrack(indexSong - 1);
    }

    public void Play()
    {
        isPause = false;
        audioSource.Play();
    }

    public void Pause()
    {
        isPause = true;
        audioSource.Pause();
    }

    public void StartBossFight()
    {
        isBossFight = true;
        audioSource.clip = bossFightClip;
        audioSource.loop = true;
        if (!isPause)
        {
            audioSource.Play();
        }
    }

    public void EndBossFight()
    {
        isBossFight = false;
        PlaySong();
    }

    private void ChangeTrack(int index)
    {
        if (listSongDatas.Count == 0)
        {
            return;
        }

        indexSong = (index % listSongDatas.Count + listSongDatas.Count) % listSongDatas.Count;
        isPause = false;
        if (!isBossFight)
        {
            PlaySong();
        }

        if (onSongChange != null)
        {
            onSongChange(indexSong);
        }
    }

    private void PlaySong()
    {
        audioSource.clip = listSongDatas[indexSong].clip;
        audioSource.loop = false;
        if (!isPause)
        {
            audioSource.Play();
        }
    }
}
