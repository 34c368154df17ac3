using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The window that previews a chosen move on its own stretch of the route: route and camera run
	/// from the first note's start to the last note's end, player and board play each note's clip
	/// when the route reaches it, and then the run holds until the preview starts again or hides.
	/// </summary>
	public class DancePreviewWindow : MonoBehaviour
	{
		const string RouteState = "start";

		public Animator playerAnimtor;
		public Animator skateboardAnimtor;
		public Animator cameraAnimtor;
		public Animator routeAnimtor;
		public List<RouteEventNote> curRouteEventList;

		Coroutine m_PreviewCoroutine;
		bool m_Holding;

		float RouteTime{
			get{ return routeAnimtor.GetCurrentAnimatorStateInfo (0).normalizedTime; }
		}

		public void StartPreviewDanceMove(){
			if (curRouteEventList == null || curRouteEventList.Count == 0) {
				return;
			}
			gameObject.SetActive (true);
			if (m_PreviewCoroutine != null) {
				StopCoroutine (m_PreviewCoroutine);
			}
			m_PreviewCoroutine = StartCoroutine (PlayPreview ());
		}

		public void HidePreviewWindow(){
			if (m_PreviewCoroutine != null) {
				StopCoroutine (m_PreviewCoroutine);
				m_PreviewCoroutine = null;
			}
			if (m_Holding) {
				SetRunSpeed (1f);
			}
			gameObject.SetActive (false);
		}

		IEnumerator PlayPreview(){
			SetRunSpeed (1f);
			float _start = curRouteEventList [0].startPercent;
			float _end = curRouteEventList [curRouteEventList.Count - 1].endPercent;
			routeAnimtor.Play (RouteState, 0, _start);
			cameraAnimtor.Play (RouteState, 0, _start);
			for (int i = 0; i < curRouteEventList.Count; i++) {
				while (RouteTime < curRouteEventList [i].startPercent) {
					yield return null;
				}
				playerAnimtor.Play (curRouteEventList [i].animState, 0, 0f);
				skateboardAnimtor.Play (curRouteEventList [i].animState, 0, 0f);
			}
			while (RouteTime < _end) {
				yield return null;
			}
			SetRunSpeed (0f);
			m_PreviewCoroutine = null;
		}

		void SetRunSpeed(float pSpeed){
			m_Holding = pSpeed == 0f;
			routeAnimtor.speed = pSpeed;
			cameraAnimtor.speed = pSpeed;
			playerAnimtor.speed = pSpeed;
			skateboardAnimtor.speed = pSpeed;
		}
	}
}
