using UnityEngine;

/// <summary>
/// Plays a character's named animations (CCAnimationData) on its animator.
/// </summary>
public class CCCharacterAnimation : MonoBehaviour
{
	public Animator animator;

	public void Play(CCAnimationData pData)
	{
		animator.Play (pData.animName);
	}

	/// <summary>
	/// From the start, on the whole body, or with pFullBody false on the face layer only (a blink),
	/// the body keeping its pose.
	/// </summary>
	public void Play(CCAnimationData pData, bool pFullBody)
	{
		animator.Play (pData.animName, pFullBody ? 0 : 1, 0f);
	}
}
