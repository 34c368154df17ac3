using UnityEngine;

/// <summary>
/// The stage shadow of a dancer: a Projector child above the ground that follows the dancer's hips
/// across the floor while keeping its own height, so jumps do not lift it.
/// </summary>
public class CommonShadowControl : MonoBehaviour
{
	/// <summary>
	/// The dancer's animated model; set before InitFollowTrans.
	/// </summary>
	[HideInInspector]
	public Transform followTransParent;

	private Transform m_FollowTrans;

	/// <summary>
	/// Follows the rig's root bone, or the model itself when it has no rig.
	/// </summary>
	public void InitFollowTrans()
	{
		m_FollowTrans = followTransParent.FindNode ("Bip001", true);
		if (m_FollowTrans == null) {
			m_FollowTrans = followTransParent;
		}
		Follow ();
	}

	void LateUpdate()
	{
		if (m_FollowTrans != null) {
			Follow ();
		}
	}

	void Follow()
	{
		Vector3 _pos = m_FollowTrans.position;
		_pos.y = transform.position.y;
		transform.position = _pos;
	}
}
