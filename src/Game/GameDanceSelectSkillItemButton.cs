using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A move slot on the route map of the move selection: slot curSkillIndex of the route. It
	/// shows the move chosen for it; a tap on an open slot opens the list of its move group. A
	/// locked slot (route spot kept for Dancetime) takes no move.
	/// </summary>
	public class GameDanceSelectSkillItemButton : TallenorUINormalButton
	{
		const string PrefabPath = "DanceSkill/DanceSkill_SlotPrefabs";

		public Image m_Icon;
		public GameObject m_LockMark;

		public int curSkillIndex;
		public bool isLock;
		public DanceMoveGroup moveGroup;
		public GameSkillsData curSkillData;

		GameDanceSelectDanceUIControl m_Owner;

		public static GameDanceSelectSkillItemButton Create(GameDanceSelectDanceUIControl pOwner, int pIndex, Transform pParent){
			GameDanceSelectSkillItemButton _button = TallenorLoad.InstantiateOrCreate<GameDanceSelectSkillItemButton> (PrefabPath, pParent);
			_button.m_Owner = pOwner;
			_button.curSkillIndex = pIndex;
			return _button;
		}

		public void SetLock(bool pLock){
			isLock = pLock;
			if (m_LockMark != null) {
				m_LockMark.SetActive (pLock);
			}
		}

		public void SetSkill(GameSkillsData pSkillData){
			curSkillData = pSkillData;
			if (m_Icon != null) {
				m_Icon.sprite = Resources.Load<Sprite> (pSkillData.m_IconPath);
			}
		}

		protected override void OnClick(){
			if (!isLock) {
				m_Owner.SelectSlot (this);
			}
		}
	}
}
