/*
 * Pulses this object's material tint: its alpha fades from the starting colour to zero and back,
 * forever, in one-second ping-pong steps.
 */
using UnityEngine;

namespace Game
{
	public class GameMapLightsControl : MonoBehaviour
	{
		private Renderer mRenderer;

		void Start()
		{
			mRenderer = transform.GetComponent<Renderer> ();
			if (mRenderer != null)
			{
				Color32 colorStart = mRenderer.material.GetColor("_TintColor");
				Color32 colorEnd = colorStart;
				colorEnd.a = 0;
				// The start delay depends on the sibling index mod 3, giving 0, 0.33 or 0.66 s, so
				// neighbouring lights blink out of step.
				LeanTween.value(gameObject, colorStart, colorEnd, 1f).setDelay(transform.GetSiblingIndex()%3*0.33f).setLoopPingPong().setRepeat(int.MaxValue).setOnUpdateColor(
		            (Color color) => {
						mRenderer.material.SetColor("_TintColor", color);
					}
		        );
			}
		}
	}
}
