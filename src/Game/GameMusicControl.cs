using TabTale;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The contest scene's music, on the scene manager's object: it plays the song the player
	/// picked through the music plugin, else the built-in track of danceData, and stops or pauses
	/// whichever of the two is current.
	/// </summary>
	public class GameMusicControl : GameView
	{
		public static GameMusicControl Instance{ get; private set; }

		[Inject]
		public GameDanceData danceData{ get; set; }
		[Inject]
		public MusicManager musicManager{ get; set; }
		[Inject]
		public MusicSongPickedSignal songPickedSignal{ get; set; }

		public bool MusicPluginIsAvailable{
			get{ return musicManager.MusicPickerIsAvailable (); }
		}

		protected override void Awake(){
			Instance = this;
			base.Awake ();
		}

		protected override void AddListeners(){
			base.AddListeners ();
			songPickedSignal.AddListener (OnSongPicked);
		}

		protected override void RemoveListeners(){
			songPickedSignal.RemoveListener (OnSongPicked);
			base.RemoveListeners ();
		}

		protected override void OnUnRegister(){
			if (Instance == this) {
				Instance = null;
			}
			base.OnUnRegister ();
		}

		public void OnClickPickMusicButton(){
			musicManager.MusicShowPicker ();
		}

		/// <summary>
		/// A picked song replaces the built-in track; once it plays, MusicSuccessPlaySignal marks
		/// the picker entry as chosen.
		/// </summary>
		void OnSongPicked(MusicSongInfo pSongInfo){
			StopSceneMusic ();
			danceData.havePickedSong = true;
			danceData.pickedSongInfo = pSongInfo;
			PlaySceneBgMusic ();
		}

		public void PlaySceneBgMusic(){
			if (!TallenorAudio.IsOn) {
				return;
			}
			if (danceData.havePickedSong) {
				musicManager.MusicSetLoop (true);
				musicManager.MusicPlayBySongInfo (danceData.pickedSongInfo);
			} else {
				TallenorAudio.PlayBgMusic (danceData.bgMusicId);
			}
		}

		public void StopSceneMusic(){
			TallenorAudio.StopAll ();
			if (danceData.havePickedSong) {
				musicManager.MusicPause ();
			}
		}

		public void PauseSceneMusic(bool pPause){
			TallenorAudio.PauseAll (pPause);
			if (!TallenorAudio.IsOn || !danceData.havePickedSong) {
				return;
			}
			if (pPause) {
				musicManager.MusicPause ();
			} else if (!musicManager.MusicIsPlaying ()) {
				musicManager.MusicPlay ();
			}
		}
	}
}
