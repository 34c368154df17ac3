using Game;
using TabTale;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Base of the popups. Start runs Init, then ShowPopup scales m_ScaleParent in and calls
	/// OnShowFinished. Its child buttons are routed by key; "Popup_Close" and the back key close
	/// it. Closing scales out, then ClosePopup cleans up, destroys the popup and
	/// sends TallenorPopupClosedSignal with popupKey. The tweens ignore the time scale, so a popup
	/// also works while the game is paused.
	/// </summary>
	public class TallenorGenericPopupBase : GameView, IBackButtonListener
	{
		public string popupKey;

		[SerializeField]
		protected Transform m_ScaleParent;

		protected float mNormalAniTime = 0.3f;

		protected TallenorMainController m_MainController;

		[Inject]
		public TallenorPopupClosedSignal popupClosedSignal{ get; set; }

		[Inject]
		public TallenorUIButtonClickSignal uiButtonClickSignal{ get; set; }

		[Inject]
		public IBackButtonService backButtonService{ get; set; }

		protected override void Awake(){
			m_MainController = TallenorMainController.Instance;
			base.Awake ();
		}

		protected override void Start(){
			base.Start ();
			Init ();
			ShowPopup ();
		}

		protected virtual void Init(){
		}

		protected override void OnRegister(){
			base.OnRegister ();
			backButtonService.AddListener (this);
		}

		protected override void OnUnRegister(){
			backButtonService.RemoveListener (this);
			base.OnUnRegister ();
		}

		protected override void AddListeners(){
			base.AddListeners ();
			uiButtonClickSignal.AddListener (OnUIButtonClick);
		}

		protected override void RemoveListeners(){
			uiButtonClickSignal.RemoveListener (OnUIButtonClick);
			base.RemoveListeners ();
		}

		protected virtual void ShowPopup(){
			if (m_ScaleParent == null) {
				OnShowFinished ();
				return;
			}
			m_ScaleParent.localScale = Vector3.zero;
			LeanTween.scale (m_ScaleParent.gameObject, Vector3.one, mNormalAniTime).setEase (LeanTweenType.easeOutBack).setIgnoreTimeScale (true).setOnComplete (OnShowFinished);
		}

		protected virtual void OnShowFinished(){
		}

		/// <summary>
		/// Only this popup's own child buttons count.
		/// </summary>
		void OnUIButtonClick(TallenorUINormalButton pButton){
			if (pButton.transform.IsChildOf (transform)) {
				OnButtonClickWithButtonName (pButton.ButtonKey);
			}
		}

		protected virtual void OnButtonClickWithButtonName(string buttonName){
			if (buttonName == TallenorUIButtonID.Popup_Close.ToString ()) {
				CloseBtnClick ();
			}
		}

		public bool HandleBackButtonPress(){
			return OnBackButtonPress ();
		}

		protected virtual bool OnBackButtonPress(){
			CloseBtnClick ();
			return true;
		}

		protected virtual void CloseBtnClick(){
			if (m_ScaleParent == null) {
				ClosePopup ();
				return;
			}
			LeanTween.scale (m_ScaleParent.gameObject, Vector3.zero, mNormalAniTime).setEase (LeanTweenType.easeInBack).setIgnoreTimeScale (true).setOnComplete (ClosePopup);
		}

		protected virtual void ClosePopup(){
			Clean ();
			Destroy (gameObject);
			popupClosedSignal.Dispatch (popupKey);
		}

		protected virtual void Clean(){
		}
	}
}
