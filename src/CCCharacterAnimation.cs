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
}
