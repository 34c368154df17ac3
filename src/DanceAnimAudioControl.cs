using UnityEngine;
using ZenmeNia;

/// <summary>
/// The sounds of a dance run, added to the dancer's animator object for the run: each time the
/// dancer starts a clip, the dancer's sound and the board's sound for that clip (DanceAudioData)
/// play on this object. Pausing holds them; while canUnPauseAudio is off (a time stop) they stay held.
/// </summary>
public class DanceAnimAudioControl : MonoBehaviour
{
	[HideInInspector]
	public bool canUnPauseAudio = true;

	private DanceAudioData m_AudioData = new DanceAudioData ();
	private Animator m_Animator;
	private AudioSource m_PlayerSource;
	private AudioSource m_SkateSource;
	private string m_CurClip = string.Empty;
	private float m_CurTime;

	void Awake()
	{
		m_Animator = GetComponent<Animator> ();
		m_PlayerSource = gameObject.AddComponent<AudioSource> ();
		m_SkateSource = gameObject.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// A new clip, or the same clip started again, plays its sounds.
	/// </summary>
	void Update()
	{
		AnimatorClipInfo[] _clipInfos = m_Animator.GetCurrentAnimatorClipInfo (0);
		string _clip = _clipInfos.Length > 0 ? _clipInfos [0].clip.name : string.Empty;
		float _time = m_Animator.GetCurrentAnimatorStateInfo (0).normalizedTime;
		if (_clip != m_CurClip || _time < m_CurTime) {
			PlayClipAudio (m_PlayerSource, m_AudioData.GetAudioNameByAnimClip (_clip));
			PlayClipAudio (m_SkateSource, m_AudioData.GetSkateAudioNameByAnimClip (_clip));
		}
		m_CurClip = _clip;
		m_CurTime = _time;
	}

	void PlayClipAudio(AudioSource pSource, string pPath)
	{
		pSource.Stop ();
		if (!TallenorAudio.IsOn || string.IsNullOrEmpty (pPath)) {
			return;
		}
		pSource.clip = Resources.Load<AudioClip> (pPath);
		pSource.Play ();
	}

	public void PauseAudio(bool pPause)
	{
		if (pPause) {
			m_PlayerSource.Pause ();
			m_SkateSource.Pause ();
		} else if (canUnPauseAudio) {
			m_PlayerSource.UnPause ();
			m_SkateSource.UnPause ();
		}
	}

	/// <summary>
	/// The run's sounds end with it.
	/// </summary>
	void OnDestroy()
	{
		Destroy (m_PlayerSource);
		Destroy (m_SkateSource);
	}
}
