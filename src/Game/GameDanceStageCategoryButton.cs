using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A tab of the stage design (music, floor, backdrop, decorations, route): it shows the focus
	/// look while its tab is open, and a tap opens its tab through the category signal. m_Tip is the
	/// hint mark the stage UI turns on; a tap on the tab hides it and counts the hint as seen.
	/// </summary>
	public class GameDanceStageCategoryButton : TallenorUINormalButton
	{
		const string PrefabPath = "DanceStage/DanceStage_CategoryPrefabs";

		public GameObject m_Tip;
		public Image m_Icon;

		[Inject]
		public GameDanceData danceData{ get; set; }

		public GameDanceStageCategoryData DanceStageCategoryData{ get; private set; }

		public static GameDanceStageCategoryButton Create(GameDanceStageCategoryData pData, Transform pParent){
			GameDanceStageCategoryButton _button = TallenorLoad.InstantiateOrCreate<GameDanceStageCategoryButton> (PrefabPath, pParent);
			_button.DanceStageCategoryData = pData;
			if (_button.m_Tip == null) {
				_button.m_Tip = new GameObject ("Tip");
				_button.m_Tip.transform.SetParent (_button.transform, false);
			}
			_button.m_Tip.SetActive (false);
			_button.SetFocus (false);
			return _button;
		}

		protected override void AddListeners(){
			base.AddListeners ();
			danceData.stageCategoryBtnClickSignal.AddListener (OnCategoryClick);
		}

		protected override void RemoveListeners(){
			danceData.stageCategoryBtnClickSignal.RemoveListener (OnCategoryClick);
			base.RemoveListeners ();
		}

		protected override void OnClick(){
			if (m_Tip.activeSelf) {
				m_Tip.SetActive (false);
				danceData.stageTipStep++;
			}
			danceData.stageCategoryBtnClickSignal.Dispatch (this);
		}

		void OnCategoryClick(GameDanceStageCategoryButton pButton){
			SetFocus (pButton == this);
		}

		void SetFocus(bool pFocus){
			if (MainImage != null) {
				MainImage.sprite = Resources.Load<Sprite> (pFocus ? DanceStageCategoryData.m_BGSelectPath : DanceStageCategoryData.m_BGNormalPath);
			}
			if (m_Icon != null) {
				m_Icon.sprite = Resources.Load<Sprite> (pFocus ? DanceStageCategoryData.m_IconSelectedPath : DanceStageCategoryData.m_IconNormalPath);
			}
		}
	}
}
