using UnityEngine;

namespace Game
{
	/// <summary>
	/// Brings a stage model in or out: Open grows it from nothing to its own size, Close shrinks it
	/// away.
	/// </summary>
	public class ShowModelFadeView : MonoBehaviour
	{
		const float FadeTime = 0.3f;

		Vector3 m_Scale = Vector3.one;

		void Awake(){
			m_Scale = transform.localScale;
		}

		public void Open(){
			LeanTween.cancel (gameObject);
			transform.localScale = Vector3.zero;
			LeanTween.scale (gameObject, m_Scale, FadeTime).setEase (LeanTweenType.easeOutBack);
		}

		public void Close(){
			LeanTween.cancel (gameObject);
			LeanTween.scale (gameObject, Vector3.zero, FadeTime).setEase (LeanTweenType.easeInOutQuad);
		}
	}
}
