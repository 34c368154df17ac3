using Game;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays sounds by id (through the sound registry) or by resource path: background music on
	/// one looping source, effects on sources of a kept "TallenorAudio" object, and sounds that
	/// belong to an object on that object's own source. Nothing plays while IsOn is false.
	/// </summary>
	public static class TallenorAudio
	{
		public static bool IsOn = true;

		static bool m_Muted;
		static string m_BgPath;
		static AudioSource m_BgSource;

		/// <summary>
		/// The music source; the other sources on its object play effects.
		/// </summary>
		static AudioSource BgSource{
			get{
				if (m_BgSource == null) {
					GameObject _root = new GameObject ("TallenorAudio");
					Object.DontDestroyOnLoad (_root);
					m_BgSource = _root.AddComponent<AudioSource> ();
				}
				return m_BgSource;
			}
		}

		static string GetPath(TallenorAudioID pAudioID){
			return TallenorRoot.GetInstance<TallenorAudioBaseData> ().GetAudioName (pAudioID);
		}

		static void Play(AudioSource pSource, string pPath, bool pLoop){
			pSource.clip = Resources.Load<AudioClip> (pPath);
			pSource.loop = pLoop;
			pSource.mute = m_Muted;
			pSource.Play ();
		}

		public static void PlayBgMusic(TallenorAudioID pAudioID){
			PlayBgMusic (GetPath (pAudioID));
		}

		/// <summary>
		/// The music already playing is left running when asked for again.
		/// </summary>
		public static void PlayBgMusic(string pPath){
			if (!IsOn || string.IsNullOrEmpty (pPath) || (BgSource.isPlaying && m_BgPath == pPath)) {
				return;
			}
			m_BgPath = pPath;
			Play (BgSource, pPath, true);
		}

		public static void PauseBgMusic(bool pPause){
			if (pPause) {
				BgSource.Pause ();
			} else {
				BgSource.UnPause ();
			}
		}

		public static void PlaySound(TallenorAudioID pAudioID, bool pLoop = false){
			PlaySound (GetPath (pAudioID), pLoop);
		}

		/// <summary>
		/// Uses an idle effect source, or adds one when all are busy.
		/// </summary>
		public static void PlaySound(string pPath, bool pLoop = false){
			if (!IsOn || string.IsNullOrEmpty (pPath)) {
				return;
			}
			AudioSource _source = null;
			foreach (AudioSource _s in BgSource.GetComponents<AudioSource>()) {
				if (_s != m_BgSource && !_s.isPlaying) {
					_source = _s;
					break;
				}
			}
			if (_source == null) {
				_source = m_BgSource.gameObject.AddComponent<AudioSource> ();
			}
			Play (_source, pPath, pLoop);
		}

		public static void PlayOnTarget(GameObject pTarget, TallenorAudioID pAudioID, bool pLoop){
			string _path = GetPath (pAudioID);
			if (!IsOn || string.IsNullOrEmpty (_path)) {
				return;
			}
			AudioSource _source = pTarget.GetComponent<AudioSource> ();
			if (_source == null) {
				_source = pTarget.AddComponent<AudioSource> ();
			}
			Play (_source, _path, pLoop);
		}

		public static void StopOnTarget(GameObject pTarget){
			AudioSource _source = pTarget.GetComponent<AudioSource> ();
			if (_source != null) {
				_source.Stop ();
			}
		}

		public static void StopAll(){
			foreach (AudioSource _s in Object.FindObjectsOfType<AudioSource>()) {
				_s.Stop ();
			}
		}

		public static void PauseAll(bool pPause){
			foreach (AudioSource _s in Object.FindObjectsOfType<AudioSource>()) {
				if (pPause) {
					_s.Pause ();
				} else {
					_s.UnPause ();
				}
			}
		}

		public static void MuteAll(bool pMute){
			m_Muted = pMute;
			foreach (AudioSource _s in Object.FindObjectsOfType<AudioSource>()) {
				_s.mute = pMute;
			}
		}
	}
}
