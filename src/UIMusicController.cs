/*
 * Connects the play/pause, next and previous buttons to the shared MusicController and shows the
 * current song's name and singer. Init, called from Start, adds the button listeners and
 * subscribes LoadDataSong to OnSongChange; OnDestroy removes that subscription. isPause tracks
 * which icon the play button shows. Next and previous both switch to the pause icon and clear
 * isPause.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMusicController : MonoBehaviour
{
    [SerializeField]
    Button btnNext;
    [SerializeField]
    Button btnPrev;
    [SerializeField]
    Button btnPlay;

    [SerializeField]
    Image imgPlay;
    [SerializeField]
    Sprite sprPlay;
    [SerializeField]
    Sprite sprPause;
    [SerializeField]
    Text txtSongInfor;

    bool isPause;
    MusicController musicController;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        btnNext.onClick.AddListener(GoNext);
        btnPrev.onClick.AddListener(GoPrev);
        btnPlay.onClick.AddListener(PlayPause);

        musicController = DataController.instance.musicController;
        DataController.instance.musicController.OnSongChange += LoadDataSong;
    }

    private void OnDestroy()
    {
        DataController.instance.musicController.OnSongChange -= LoadDataSong;
    }

    void LoadDataSong(int index)
    {
        // The index from OnSongChange selects from listSongDatas. Rich-text tags show the song
        // name in white at size 30, with the singer on the next line at size 22.
        SongData songData = DataController.instance.dataInput.listSongDatas[index];
        txtSongInfor.text = string.Format("<size=30><color=white>{0}</color></size>\n<size=22>{1}</size>"
            , songData.songName
            , songData.singer);
    }

    void GoNext()
    {
        musicController.NextTrack();
        imgPlay.sprite = sprPause;
        isPause = false;
    }

    void GoPrev()
    {
        musicController.PrevTrack();
        imgPlay.sprite = sprPause;
        isPause = false;
    }
    void PlayPause()
    {
        if (isPause)
        {
            musicController.Play();
            imgPlay.sprite = sprPause;
        }
        else
        {
            musicController.Pause();
            imgPlay.sprite = sprPlay;
        }

        // The flip happens after the action. Example: when paused, Play() runs and the pause icon
        // is shown, then isPause becomes false, so the next click pauses.
        isPause = !isPause;
    }
}
