using System.Collections;
using System.Collections.Generic;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// Base of the scene managers. On Start it makes the current role (initCharacter), then once
	/// the loading screen is gone runs OnLoadingFinished. It routes UI button clicks by key, popup
	/// closes by key and the back key to the overrides, mutes the music while the app is out of
	/// focus, and on leaving (Clear) ends the play and removes the role. An activity's progress
	/// (ProcessBarAddSignal) fills its bar; when full the star popup plays, and its "Next" button
	/// leaves for the map.
	/// </summary>
	public class GameGenericSceneBase : GameView, IBackButtonListener
	{
		[Inject]
		public GameGlobalData GlobalData{ get; set; }

		[Inject]
		public TallenorRoleControl roleControl{ get; set; }

		[Inject]
		public GameGLDControl gldControl{ get; set; }

		[Inject]
		public TallenorUIButtonClickSignal uiButtonClickSignal{ get; set; }

		[Inject]
		public TallenorPopupClosedSignal popupClosedSignal{ get; set; }

		[Inject]
		public IBackButtonService backButtonService{ get; set; }

		[Inject]
		public GameVideoRecordModel videoRecordModel{ get; set; }

		[Inject]
		public ProcessBarAddSignal processBarAddSignal{ get; set; }

		/// <summary>
		/// The activity's progress bar (a filled image); scenes without an activity have none.
		/// </summary>
		[SerializeField]
		protected Image m_ProcessBar;

		const float ProcessFull = 100f;

		float m_Process;

		protected TallenorMainController m_MainController;

		protected TallenorRoleEntity m_CurRole{
			get{ return roleControl.CurRole; }
		}

		protected override void Awake(){
			m_MainController = TallenorMainController.Instance;
			base.Awake ();
		}

		protected override void Start(){
			base.Start ();
			initCharacter ();
			StartCoroutine (WaitLoading ());
		}

		IEnumerator WaitLoading(){
			yield return null;
			TallenorLoadingControl.HideLoadingUI ();
			OnLoadingFinished ();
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
			popupClosedSignal.AddListener (OnPopupClose);
			processBarAddSignal.AddListener (OnProcessBarAdd);
		}

		protected override void RemoveListeners(){
			uiButtonClickSignal.RemoveListener (OnUIButtonClick);
			popupClosedSignal.RemoveListener (OnPopupClose);
			processBarAddSignal.RemoveListener (OnProcessBarAdd);
			base.RemoveListeners ();
		}

		protected virtual void OnLoadingFinished(){
		}

		/// <summary>
		/// Makes the role of GlobalData.curRole, with its shadow, saved looks and saved hair colour, as
		/// the current role.
		/// </summary>
		protected virtual void initCharacter(){
			roleControl.CurRole = roleControl.CreateTempRole (GlobalData.GetRoleName (GlobalData.curRole), "role");
			TallenorRoot.GetInstance<GameHomeData> ().SetCurRoleLooks (roleControl.CurRole, GlobalData);
			HairColorData.Instance.SetHairMaterial (roleControl.CurRole, GlobalData.curRoleInfos.hairColorIndex);
		}

		protected virtual void cleanCharacter(){
			if (roleControl.CurRole != null) {
				Destroy (roleControl.CurRole.gameObject);
			}
		}

		protected virtual void PlayEnd(){
			cleanCharacter ();
		}

		/// <summary>
		/// Called by TallenorMainController.EnterScene before the next scene loads.
		/// </summary>
		public virtual void Clear(){
			PlayEnd ();
		}

		void OnUIButtonClick(TallenorUINormalButton pButton){
			OnButtonClickWithButtonName (pButton, pButton.ButtonKey);
		}

		/// <summary>
		/// Fills the bar; the add that makes it full opens the star popup, whose end
		/// (ProcessBarFinishedSignal) the scene waits for.
		/// </summary>
		void OnProcessBarAdd(int pValue){
			if (m_Process >= ProcessFull) {
				return;
			}
			m_Process += pValue;
			if (m_ProcessBar != null) {
				m_ProcessBar.fillAmount = m_Process / ProcessFull;
			}
			if (m_Process >= ProcessFull) {
				TallenorLoad.Instantiate ("SkillLevelPopup", null, TallenorLoad.TransStayOption.Non);
			}
		}

		protected virtual void OnButtonClickWithButtonName(TallenorUINormalButton button, string pButtonName){
			if (pButtonName == "Next") {
				GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
				TallenorMainController.EnterScene (TallenorSceneID.Map);
			}
		}

		protected virtual void OnPopupClose(string key){
		}

		public bool HandleBackButtonPress(){
			return OnBackButtonPress ();
		}

		/// <summary>
		/// Leaves the scene for the map. True means the press was handled.
		/// </summary>
		protected virtual bool OnBackButtonPress(){
			GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Other;
			TallenorMainController.EnterScene (TallenorSceneID.Map);
			return true;
		}

		/// <summary>
		/// Losing the focus (a call, an ad, the home screen) silences the scene until it returns.
		/// </summary>
		void OnApplicationFocus(bool pFocus){
			if (pFocus) {
				ResumeBGMusic ();
			} else {
				MuteBgMusic ();
			}
		}

		protected virtual void MuteBgMusic(){
			TallenorAudio.MuteAll (true);
		}

		/// <summary>
		/// With sound on, unmutes and restarts the scene music unless GlobalData.bgAudioID was cleared.
		/// </summary>
		protected virtual void ResumeBGMusic(){
			if (!TallenorAudio.IsOn) {
				return;
			}
			TallenorAudio.MuteAll (false);
			TallenorAudio.PlayBgMusic (GlobalData.bgAudioID);
		}

		/// <summary>
		/// Reports the app closing from this scene.
		/// </summary>
		protected void SendAppClosed(){
			TallenorGlobalRecordModel _record = TallenorRoot.GetInstance<TallenorGlobalRecordModel> ();
			Dictionary<string, object> _params = new Dictionary<string, object> ();
			_params.Add ("Scene", GlobalData.CurSceneID);
			_params.Add ("Game_Duration", _record.GameDuration);
			_params.Add ("Session_Number", _record.SessionNumber);
			TallenorFlurry.LogEvent ("App_Closed", _params);
		}
	}
}
