/*
 * Runs a talk dialog as a timed animation. ShowTalk stores the dialog type and sets up the bubble,
 * Show slides the character in and scales the bubble up, and Hide reverses that and dispatches
 * danceData.talkDialogCloseSignal with the stored type. A video dialog closes when the button
 * keyed Talk_ok is clicked, while a result dialog counts down 3-2-1 and closes itself. Touch input
 * is off while each animation runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game;
using TabTale;
using ZenmeNia;

namespace Game
{
	public class GameTalkControl : GameView
	{
		[SerializeField]private GameObject m_People;
		[SerializeField]private GameObject m_TalkParent;
		[SerializeField]private Text m_Talk_01;
		[SerializeField]private Text m_Talk_02;
		[SerializeField]private GameObject m_BtnOkObj;
		[SerializeField]private GameObject m_Tip;

		/// <summary>
		/// Set by ShowTalk, then read by Show to decide on the countdown and by Hide as the close
		/// signal's payload.
		/// </summary>
		private DanceDialogType m_CurDialogType;

		[Inject]
		public TallenorUIButtonClickSignal uiButtonClickSignal{ get; set;}

		[Inject]
		public GameDanceData danceData{ get; set;}

		protected override void AddListeners()
		{
			base.AddListeners();
			uiButtonClickSignal.AddListener(OnUIButtonClick);
		}
		protected override void RemoveListeners()
		{
			uiButtonClickSignal.RemoveListener(OnUIButtonClick);
			base.RemoveListeners();
		}

		private void OnUIButtonClick(TallenorUINormalButton button)
		{
			if (button.ButtonKey == "Talk_ok")
			{
				HideTalk();
			}
		}

		public void ShowTalk(string text, DanceDialogType dialogType)
		{
			m_CurDialogType = dialogType;
			m_Talk_01.text = text;
			// Any other dialog type leaves the button, second text and tip as they were.
			switch (dialogType)
			{
				case DanceDialogType.DanceDialog_DanceVideo:
					m_BtnOkObj.SetActive(true);
					m_Talk_02.gameObject.SetActive(false);
					m_Tip.gameObject.SetActive(true);
					break;
				case DanceDialogType.DanceDialog_DanceResult:
					m_BtnOkObj.SetActive(false);
					// Cleared so the second text stays blank until ShowTime writes the first
					// count.
					m_Talk_02.text = string.Empty;
					m_Talk_02.gameObject.SetActive(true);
					m_Tip.gameObject.SetActive(false);
					break;
			}

			StartCoroutine(Show());
		}

		IEnumerator Show()
		{
			TallenorMainController.Instance.TouchEnable = false;
			LeanTween.moveLocalY(m_People, 160, 0.5f);
			yield return new WaitForSeconds(0.5f);
			TallenorAudio.PlaySound(TallenorAudioID.Button_Click_01,false);
			LeanTween.scale(m_TalkParent,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBack);
			yield return new WaitForSeconds(0.5f);
			if (m_CurDialogType == DanceDialogType.DanceDialog_DanceResult)
			{
				// ShowTime runs as its own coroutine, so touch comes back on at once while the
				// countdown continues.
				StartCoroutine(ShowTime());
			}
			TallenorMainController.Instance.TouchEnable = true;
		}

		IEnumerator ShowTime()
		{
			m_Talk_02.text = "3";
			// Each count starts at three times full size and shrinks to full size in 0.5 s, then
			// holds for the rest of its 1 s. The whole countdown takes about 3 s before HideTalk.
			m_Talk_02.transform.localScale = Vector3.one * 3f;
			LeanTween.scale(m_Talk_02.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBack);
			TallenorAudio.PlaySound(TallenorAudioID.Gym_Count,false);
			yield return new WaitForSeconds(1f);
			m_Talk_02.text = "2";
			m_Talk_02.transform.localScale = Vector3.one * 3f;
			LeanTween.scale(m_Talk_02.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBack);
			TallenorAudio.PlaySound(TallenorAudioID.Gym_Count,false);
			yield return new WaitForSeconds(1f);
			m_Talk_02.text = "1";
			m_Talk_02.transform.localScale = Vector3.one * 3f;
			LeanTween.scale(m_Talk_02.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBack);
			TallenorAudio.PlaySound(TallenorAudioID.Gym_Count,false);
			yield return new WaitForSeconds(1f);
			HideTalk();
		}

		public void HideTalk()
		{
			StartCoroutine(Hide());
		}

		IEnumerator Hide()
		{
			m_Tip.gameObject.SetActive(false);
			TallenorMainController.Instance.TouchEnable = false;
			LeanTween.scale(m_TalkParent,Vector3.zero,0.5f).setEase(LeanTweenType.easeInBack);
			yield return new WaitForSeconds(0.5f);
			LeanTween.moveLocalY(m_People, -200, 0.5f);
			// Waits 0.6 s, slightly longer than the 0.5 s move, so the move ends before the close
			// is announced.
			yield return new WaitForSeconds(0.6f);
			danceData.talkDialogCloseSignal.Dispatch(m_CurDialogType);
			TallenorMainController.Instance.TouchEnable = true;
		}
	}
}
