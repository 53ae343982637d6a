/*
 * A song's name, singer and audio clip, editable in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class SongData
{
    public string songName;
    public string singer;
    public AudioClip clip;
}
