using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays a character's CCAnimationData on its animator, from the start: on the body (base layer)
	/// or on the face layer only, so a blink does not break the body's pose.
	/// </summary>
	public class CCCharacterAnimation : MonoBehaviour
	{
		const int BodyLayer = 0;

		const int FaceLayer = 1;

		public void Play(CCAnimationData pAnimation, bool pFullBody)
		{
			GetComponent<Animator> ().Play (pAnimation.animName, pFullBody ? BodyLayer : FaceLayer, 0f);
		}
	}
}
