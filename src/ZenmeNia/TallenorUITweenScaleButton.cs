using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A button that draws attention by pulsing its scale.
	/// </summary>
	public class TallenorUITweenScaleButton : TallenorUINormalButton
	{
		/// <summary>
		/// Pulses between full size and 1.1 until the object is hidden or the tween is cancelled.
		/// </summary>
		public void PlayTweenScale(){
			LeanTween.cancel (gameObject);
			transform.localScale = Vector3.one;
			LeanTween.scale (gameObject, Vector3.one * 1.1f, 0.5f).setEase (LeanTweenType.easeInOutSine).setLoopPingPong ();
		}

		/// <summary>
		/// Pops the button in from nothing, then starts the pulse.
		/// </summary>
		public void ShowTweenButton(){
			LeanTween.cancel (gameObject);
			transform.localScale = Vector3.zero;
			LeanTween.scale (gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutElastic).setOnComplete (PlayTweenScale);
		}
	}
}
