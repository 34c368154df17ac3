using Game;
using TabTale;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// The boot object, kept across scenes: builds the context and the game's data, holds the UI
	/// cameras and the dialog canvas popups open on, enters the intro and changes scenes.
	/// </summary>
	public class TallenorMainController : MonoBehaviour
	{
		public static TallenorMainController Instance{ get; private set; }
		public static Camera UICamera{ get; private set; }

		public static TallenorAdsControl AdsControl{
			get{ return TallenorRoot.GetInstance<TallenorAdsControl> (); }
		}

		public static TallenorPluginManager PluginManager{
			get{ return TallenorRoot.GetInstance<TallenorPluginManager> (); }
		}

		/// <summary>
		/// True while a popup is open on the dialog canvas.
		/// </summary>
		public static bool isPopupShowing{
			get{ return Instance != null && Instance.m_DialogCanvas.transform.childCount > 0; }
		}

		public bool TouchEnable{ get; set; }

		Canvas m_DialogCanvas;
		TallenorGlobalRecordModel m_GlobalRecord;

		void Awake(){
			Instance = this;
			DontDestroyOnLoad (gameObject);
			TouchEnable = true;

			TallenorRoot.Init ();
			TallenorRoot.Binder.BindInstance (this);
			TallenorRoot.Binder.Bind<IBackButtonService, BackButtonService> ();
			TallenorRoot.Binder.Bind<IRateUsService, RateUsService> ();

			UICamera = CreateCamera ("UICamera");
			m_DialogCanvas = new GameObject ("DialogCanvas").AddComponent<Canvas> ();
			m_DialogCanvas.transform.SetParent (transform, false);
			m_DialogCanvas.renderMode = RenderMode.ScreenSpaceCamera;
			m_DialogCanvas.worldCamera = CreateCamera ("DialogCanvas Camera");

			m_GlobalRecord = TallenorRoot.GetInstance<TallenorGlobalRecordModel> ();
			m_GlobalRecord.StartSession ();
			TallenorRoot.GetInstance<GameGlobalData> ().InitVideoData ();
			FingerGestures.OnFingerEvent += OnFingerEvent;
			gameObject.AddComponent<DragRecognizer> ().OnGesture += OnDrag;
		}

		/// <summary>
		/// FingerGestures' finger-downs go on to the game as DownEventSignal.
		/// </summary>
		void OnFingerEvent(FingerEvent pEvent){
			if (pEvent is FingerDownEvent) {
				TallenorRoot.GetInstance<DownEventSignal> ().Dispatch ((FingerDownEvent)pEvent);
			}
		}

		/// <summary>
		/// FingerGestures' drags go to the game as DragGestureSignal.
		/// </summary>
		void OnDrag(DragGesture pGesture){
			TallenorRoot.GetInstance<DragGestureSignal> ().Dispatch (pGesture);
		}

		/// <summary>
		/// Every launch starts in the intro, which plays the role picker until a role is chosen.
		/// </summary>
		void Start(){
			EnterScene (TallenorSceneID.Intro);
		}

		void OnApplicationPause(bool pPause){
			if (pPause) {
				m_GlobalRecord.SaveDuration ();
			}
		}

		void OnApplicationQuit(){
			m_GlobalRecord.SaveDuration ();
		}

		Camera CreateCamera(string pName){
			Camera _camera = new GameObject (pName).AddComponent<Camera> ();
			_camera.transform.SetParent (transform, false);
			_camera.orthographic = true;
			return _camera;
		}

		/// <summary>
		/// The scene being left is cleared and its rewarded-video unlocks end; the new scene's
		/// music starts while its scene (named after the id) loads behind the loading screen.
		/// </summary>
		public static void EnterScene(TallenorSceneID pSceneID){
			GameGenericSceneBase _scene = FindObjectOfType<GameGenericSceneBase> ();
			if (_scene != null) {
				_scene.Clear ();
			}
			GameGlobalData _globalData = TallenorRoot.GetInstance<GameGlobalData> ();
			_globalData.ClearRvRelease ();
			_globalData.bgAudioID = _globalData.GetSceneBG (pSceneID, _globalData.curRole);
			TallenorAudio.PlayBgMusic (_globalData.bgAudioID);
			_globalData.CurSceneID = pSceneID;
			TallenorLoadingControl.ShowLoadingUI ();
			SceneManager.LoadScene (pSceneID.ToString ());
		}

		/// <summary>
		/// Opens the prefab pName from Resources on the dialog canvas, behind a dark mask when
		/// Masked, with its opening sound. Returns null when there is no such prefab.
		/// </summary>
		public static GameObject ShowPopup(string pName, IModalMaskType pMaskType, TallenorAudioID pAudioID = TallenorAudioID.None){
			GameObject _popup = TallenorLoad.Instantiate (pName, Instance.m_DialogCanvas.transform, TallenorLoad.TransStayOption.Non);
			if (_popup == null) {
				return null;
			}
			if (pMaskType == IModalMaskType.Masked) {
				Image _mask = new GameObject ("ModalMask").AddComponent<Image> ();
				_mask.color = new Color (0f, 0f, 0f, 0.6f);
				_mask.transform.SetParent (_popup.transform, false);
				_mask.transform.SetAsFirstSibling ();
			}
			TallenorAudio.PlaySound (pAudioID);
			return _popup;
		}

		public static T ShowPopup<T>(string pName, IModalMaskType pMaskType, TallenorAudioID pAudioID = TallenorAudioID.None) where T : Component{
			GameObject _popup = ShowPopup (pName, pMaskType, pAudioID);
			return _popup == null ? null : _popup.GetComponentInChildren<T> ();
		}
	}
}
