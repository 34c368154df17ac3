using UnityEngine;

/// <summary>
/// The steamer's steam: shown before the face at a screen point while the steamer is dragged.
/// </summary>
public class SpaParticleControl : MonoBehaviour
{
	[SerializeField]
	ParticleSystem m_Steam;

	void Awake()
	{
		if (m_Steam == null) {
			m_Steam = gameObject.AddComponent<ParticleSystem> ();
		}
	}

	public void ShowSteam(Vector3 pScreenPos)
	{
		Camera _camera = Camera.main;
		pScreenPos.z = _camera.WorldToScreenPoint (SpaData.CharacterControl.HeadCollider.transform.position).z;
		transform.position = _camera.ScreenToWorldPoint (pScreenPos);
		if (!m_Steam.isPlaying) {
			m_Steam.Play ();
		}
	}

	public void HideSteam()
	{
		m_Steam.Stop ();
	}
}
