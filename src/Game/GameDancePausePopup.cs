/*
 * Pauses the dance game while this popup is open. Init stops time, blocks timeScale changes
 * through danceData, and pauses whichever audio is playing, either the picked song or the
 * background track. ClosePopup puts back the previous time scale and resumes the same audio
 * source. If the back-to-map button was pressed, it then leaves for the map scene.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using TabTale;
using ZenmeNia;
using Game;

namespace Game
{
	public class GameDancePausePopup : TallenorGenericPopupBase
	{
       
        [Inject]
        public GameDanceData danceData { get; set; }
		
		[Inject]
		public MusicManager musicManager { get; set; }
        protected override void Init ()
        {
            TallenorMainController.Instance.TouchEnable = true;
            // The source that was playing is remembered so that ClosePopup resumes that same one.
            m_CurPlayMusicSong = musicManager.MusicIsPlaying();
            if (m_CurPlayMusicSong)
            {
                musicManager.MusicPause();
            }
            else
            {
                TallenorAudio.PauseBgMusic(true);
            }
            // The previous scale is saved so closing restores it instead of forcing 1.
            oldTimeScale = Time.timeScale;
            Time.timeScale = 0;
            danceData.canChangeTimeScale = false;
            base.Init();
        }
        private float oldTimeScale = 1.0f;
		protected override void OnButtonClickWithButtonName (string buttonName)
		{
			base.OnButtonClickWithButtonName (buttonName);
            switch (buttonName)
            {
                case "DancePauseBackMap":
                    mBackToMap = true;
                    break;
                default:
                    break;
            }
			// Every button closes the popup. Only DancePauseBackMap also sets mBackToMap.
			CloseBtnClick ();
		}
		protected override void ClosePopup (){
			base.ClosePopup();

            Time.timeScale = oldTimeScale;
            danceData.canChangeTimeScale = true;
            if (m_CurPlayMusicSong)
            {
                musicManager.MusicPlay();
            }
            else
            {
                TallenorAudio.PauseBgMusic(false);
            }
            // The scene change happens only after the time scale and audio have been restored.
            if (mBackToMap)
            {
                GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
                TallenorMainController.EnterScene(TallenorSceneID.Map);
            }
		}
        private bool mBackToMap = false;
        
        bool m_CurPlayMusicSong;
        
    }
	
}
