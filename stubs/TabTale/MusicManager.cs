// Stand-in for TabTale's music player, song picker and sound layers (publisher SDK): plays a picked song as state and signals when it plays; the picker picks nothing.
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;

namespace TabTale
{
    public class MusicSongInfo
    {
        public string title { get; set; }
        public bool IsSongFromAppleMusic { get; set; }

        public override string ToString()
        {
            return title;
        }
    }

    public class MusicSongIsPreparedToPlaySignal : Signal<bool>
    {
    }

    public class MusicSuccessPlaySignal : Signal
    {
    }

    public class MusicSongPickedSignal : Signal<MusicSongInfo>
    {
    }

    public class MusicManager
    {
        [Inject]
        public MusicSongIsPreparedToPlaySignal songIsPreparedToPlaySignal { get; set; }

        [Inject]
        public MusicSuccessPlaySignal successPlaySignal { get; set; }

        MusicSongInfo m_Song;
        bool m_Playing;

        public bool Loop { get; private set; }

        public void MusicSetLoop(bool loop)
        {
            Loop = loop;
        }

        public void MusicPlayBySongInfo(MusicSongInfo song)
        {
            Debug.Log("Music: play " + song);
            m_Song = song;
            m_Playing = true;
            if (song.IsSongFromAppleMusic)
                songIsPreparedToPlaySignal.Dispatch(true);
            successPlaySignal.Dispatch();
        }

        // The song picker exists on iOS only; here it opens and no song is picked.
        public bool MusicPickerIsAvailable()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public void MusicShowPicker()
        {
            Debug.Log("Music: picker shown, no song picked");
        }

        public void MusicPlay()
        {
            m_Playing = m_Song != null;
        }

        public void MusicPause()
        {
            m_Playing = false;
        }

        public bool MusicIsPlaying()
        {
            return m_Playing;
        }
    }

    public enum SoundLayer
    {
        Main,
    }

    public class SoundManager
    {
        readonly HashSet<SoundLayer> m_Muted = new HashSet<SoundLayer>();

        public void SetLayerMuted(SoundLayer layer, bool muted)
        {
            if (muted)
                m_Muted.Add(layer);
            else
                m_Muted.Remove(layer);
        }

        public bool IsLayerMuted(SoundLayer layer)
        {
            return m_Muted.Contains(layer);
        }
    }
}
