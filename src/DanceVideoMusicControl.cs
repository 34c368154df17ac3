/*
 * Plays the music for a dance replay from one of two sources, chosen per call by havePickedSong: a
 * picked song through MusicManager or a background track id through TallenorAudio. SetMusicInfo
 * has to run first, because it stores the source, the song info and the track id that every other
 * method reads. IsMusicReady lets the caller wait for a song that loads asynchronously. The Stop,
 * Pause and Resume methods send each request to the source in use. musicIsPlayed makes sure
 * playback is started only once, even when it is delayed by a muted start.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.command.impl;
using TabTale;


/// <summary>
/// Music side of the dance replay: plays either a picked song through MusicManager or a named
/// background track through TallenorAudio, and tracks pause and readiness so playback can stop and
/// resume cleanly.
/// </summary>
public class DanceVideoMusicControl : GameView
{
    /// <summary>
    /// Chosen once in SetMusicInfo. Every later method branches on it to pick MusicManager or
    /// TallenorAudio.
    /// </summary>
    bool havePickedSong=false;
    TabTale.MusicSongInfo pickedSongInfo;
	[Inject]
	public SoundManager soundManager { get; set; }
    /// <summary>
    /// Set only by PauseSceneMusic. While it is true, ResumeSceneMusic does nothing, so only
    /// PauseSceneMusic(false) can end an explicit pause.
    /// </summary>
    public bool isPause = false;
    /// <summary>
    /// When this is false, PauseSceneMusic(false) and ResumeSceneMusic call PlaySceneBgMusic once
    /// and set it to true. A start with the Main layer muted therefore gets played on the first
    /// unpause or resume.
    /// </summary>
    public bool musicIsPlayed = false;

    string bgMusicId = string.Empty;

    bool musicIsStopped = false;
    bool musicIsPreparing = false;
    bool musicIsPreparedToPlay = false;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
    public void SetMusicInfo(string pBgMusicId, bool pPickSong, MusicSongInfo pSongInfo)
    {

        // Everything on TallenorAudio is stopped first, so a replay never stacks a second background
        // track on top of the one still running.
        ZenmeNia.TallenorAudio.StopAll();

        bgMusicId = pBgMusicId;

        havePickedSong = pPickSong;
        pickedSongInfo = pSongInfo;

        // If the Main layer is muted, musicIsPlayed stays at whatever it was before, so a first
        // start can still happen later through Pause(false) or Resume.
        if (!soundManager.IsLayerMuted(SoundLayer.Main))
            musicIsPlayed = true;

        if (havePickedSong)
        {
            PreparePickedSong();
        }
        else
        {
            ZenmeNia.TallenorAudio.PlayBgMusic(bgMusicId);
        }
    }
	[Inject]
	public MusicManager musicManager { get; set; }

    /// <summary>
    /// A background track counts as ready at once. A picked song becomes ready when
    /// PreparePickedSong marks a non-Apple Music song as ready, or when OnSongIsReadyEvent runs.
    /// </summary>
    public bool IsMusicReady
    {
        get
        {
            if (havePickedSong)
            {
                return musicIsPreparedToPlay;
            }
            return true;
        }
    }
   
    public void PlaySceneBgMusic()
    {
        // With TallenorAudio switched off nothing starts, for either source.
        if (!ZenmeNia.TallenorAudio.IsOn)return;

        if (havePickedSong)
        {
            musicManager.MusicSetLoop(true);
            musicManager.MusicPlayBySongInfo(pickedSongInfo);
        }
        else
        {
            ZenmeNia.TallenorAudio.PlayBgMusic(bgMusicId);
        }
    }
    public void StopSceneMusic(){

        ZenmeNia.TallenorAudio.StopAll();

        // Only a picked song needs an extra MusicManager call here, because the TallenorAudio
        // track is already covered by StopAll.
        if (havePickedSong)
		{
            musicManager.MusicPause();
            musicIsStopped = true;
        }
    }
    /// <summary>
    /// TallenorAudio is paused or unpaused before the IsOn check, so its state follows pPause even
    /// when audio is off. For a picked song, unpausing starts first playback if that has not
    /// happened yet, then resumes the song if it is not already playing.
    /// </summary>
    public void PauseSceneMusic(bool pPause)
    {
        isPause = pPause;
        ZenmeNia.TallenorAudio.PauseAll(pPause);
        if (!ZenmeNia.TallenorAudio.IsOn)return;
        if (havePickedSong)
        {
            if (pPause)
            {
                if (musicManager.MusicIsPlaying())
                {
                    musicManager.MusicPause();
                }
            }
            else
            {
                if (!musicIsPlayed)
                {
                    musicIsPlayed = true;
                    PlaySceneBgMusic();
                }
                if(!musicManager.MusicIsPlaying()){
                    musicManager.MusicPlay();
            
                }
            }

        }
    }
    public void ResumeSceneMusic()
    {
        if (isPause)return;
        ZenmeNia.TallenorAudio.PauseAll(false);
        if (!ZenmeNia.TallenorAudio.IsOn)return;
        Debug.LogError("XXXXXXX ResumeSceneMusic "+ musicIsPlayed  );
        if (!musicIsPlayed)
        {
            musicIsPlayed = true;
            PlaySceneBgMusic();
        }

    }

    [Inject]
    public MusicSongIsPreparedToPlaySignal songIsPreparedToPlaySignal { get; set; }
    /// <summary>
    /// If TallenorAudio is off, the song is marked ready without a play request, so anything
    /// waiting on IsMusicReady does not block. Apple Music songs stay not-ready until the prepared
    /// signal arrives. Other songs count as ready at once. In both of those cases the song is set
    /// to loop and a play request is sent.
    /// </summary>
    void PreparePickedSong()
    {
        Debug.LogError(GetType() + " -> PlayPickedSong : {" + pickedSongInfo + "}");
        if (!ZenmeNia.TallenorAudio.IsOn)
        {
            Debug.LogError("SSS PlayPickedSong IsLayerMuted true");
            OnSongIsReadyEvent (false);
        } 
        else
        {
            if (pickedSongInfo.IsSongFromAppleMusic)
            { 
                // The listener is added before MusicPlayBySongInfo is called, so a signal sent
                // during or after that request is still caught.
                songIsPreparedToPlaySignal.AddListener (OnSongIsReadyEvent);
                musicIsPreparing = true;
                musicIsPreparedToPlay = false;
            } 
            else
            {
                musicIsPreparing = false;
                musicIsPreparedToPlay = true;
            }
            musicManager.MusicSetLoop (true);
            musicManager.MusicPlayBySongInfo (pickedSongInfo);
        }
    }
    /// <summary>
    /// The listener removes itself, so it handles only one signal. The song is marked ready
    /// whatever the value of success, so IsMusicReady also turns true when preparation fails.
    /// </summary>
    void OnSongIsReadyEvent(bool success)
    {
        Debug.LogError(GetType() + " -> OnSongIsPreparedToPlayEvent: " + success+" "+ musicManager.MusicIsPlaying());
        songIsPreparedToPlaySignal.RemoveListener(OnSongIsReadyEvent);
        musicIsPreparing = false;
        musicIsPreparedToPlay = true;
    }
}
