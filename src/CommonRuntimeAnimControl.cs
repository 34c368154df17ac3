using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a dancer's animator controller at run time: an override of the template controller at a
/// resource path, kept on an object of its own. A phase (select, play, end) brings in its clips over
/// the template's states of the same name; the clips the run uses are marked, and the rest are
/// dropped back to the template's placeholders so only the clips in use stay loaded.
/// </summary>
public class CommonRuntimeAnimControl : MonoBehaviour
{
	public string danceSelectAnimCtrl;
	public string dancePlayAnimCtrl;
	public string danceEndAnimCtrl;

	public AnimatorOverrideController animController;

	private List<string> m_PhaseClips = new List<string> ();
	private List<string> m_UsedClips = new List<string> ();

	/// <summary>
	/// The phases' clip sets sit beside the template: "Animator/dancePlayerAnim" has
	/// "Animator/dancePlayerAnim_play" and so on.
	/// </summary>
	public static CommonRuntimeAnimControl InitOverrideAnim(string pResPath, Animator pAnimator)
	{
		RuntimeAnimatorController _template = Resources.Load<RuntimeAnimatorController> (pResPath);
		GameObject _obj = new GameObject (pAnimator.name + "_RuntimeAnim");
		CommonRuntimeAnimControl _control = _obj.AddComponent<CommonRuntimeAnimControl> ();
		_control.danceSelectAnimCtrl = pResPath + "_select";
		_control.dancePlayAnimCtrl = pResPath + "_play";
		_control.danceEndAnimCtrl = pResPath + "_end";
		_control.animController = new AnimatorOverrideController (_template);
		return _control;
	}

	/// <summary>
	/// Drops the last phase's clips and brings in the clips of the phase pCtrlName; an empty name
	/// leaves the template's own clips. No clip is marked yet.
	/// </summary>
	public void InitAnimControl(string pCtrlName)
	{
		foreach (string _clipName in m_PhaseClips) {
			animController [_clipName] = null;
		}
		m_PhaseClips.Clear ();
		m_UsedClips.Clear ();
		if (string.IsNullOrEmpty (pCtrlName)) {
			return;
		}
		RuntimeAnimatorController _phase = Resources.Load<RuntimeAnimatorController> (pCtrlName);
		foreach (AnimationClip _clip in _phase.animationClips) {
			animController [_clip.name] = _clip;
			m_PhaseClips.Add (_clip.name);
		}
	}

	/// <summary>
	/// Marks the clip of the state pClipName as used by this run.
	/// </summary>
	public void SetAnimClip(string pClipName)
	{
		if (!m_UsedClips.Contains (pClipName)) {
			m_UsedClips.Add (pClipName);
		}
	}

	/// <summary>
	/// The phase's clips not marked since InitAnimControl go back to the template's placeholders.
	/// </summary>
	public void CleanNoUseAnimClip()
	{
		for (int i = m_PhaseClips.Count - 1; i >= 0; i--) {
			if (!m_UsedClips.Contains (m_PhaseClips [i])) {
				animController [m_PhaseClips [i]] = null;
				m_PhaseClips.RemoveAt (i);
			}
		}
	}
}
