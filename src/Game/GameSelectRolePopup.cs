using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The intro's role picker ("GameSelectRolePopup"). Each of its role buttons shows its role in
	/// the role's default looks (config "intro_role_default", one entry per button index) on its
	/// board; a tap selects that role, and Ok, once a role is selected, makes it the current role
	/// with those defaults, saves, and closes the popup with its key.
	/// </summary>
	public class GameSelectRolePopup : TallenorGenericPopupBase
	{
		/// <summary>
		/// The roles a player can be, in the order of the buttons' mIndex.
		/// </summary>
		static readonly GameRoleID[] RoleIDs = new GameRoleID[] { GameRoleID.Ballet, GameRoleID.HipHop };

		[Inject]
		public GameGlobalData GlobalData{ get; set; }

		[Inject]
		public TallenorRoleControl roleControl{ get; set; }

		private GameIntroSelectRoleButton[] m_RoleButtons;
		private GameIntroSelectRoleButton m_SelectButton;

		protected override void Init()
		{
			base.Init ();
			List<IntroRoleDefaultDress> _configs = JsonMapper.ToObject<List<IntroRoleDefaultDress>> (Resources.Load<TextAsset> ("config/intro_role_default").text);
			GameHomeData _homeData = TallenorRoot.GetInstance<GameHomeData> ();
			m_RoleButtons = GetComponentsInChildren<GameIntroSelectRoleButton> (true);
			foreach (GameIntroSelectRoleButton _button in m_RoleButtons) {
				GameRoleID _roleID = RoleIDs [_button.mIndex];
				_button.roleCongfig = _configs [_button.mIndex];
				_button.nameText.text = _button.roleCongfig.name;

				_button.roleEntity = roleControl.CreateTempRole (GlobalData.GetRoleName (_roleID), _roleID.ToString (), _button.transform, false);
				_button.roleEntity.Dress.AddDressItem (_button.roleCongfig.dress, null);
				_homeData.SetSkinColor (_button.roleEntity, _button.roleCongfig.skinColor);
				_homeData.SetEyeBall (_button.roleEntity, _button.roleCongfig.eyeball);
				HairColorData.Instance.SetHairMaterial (_button.roleEntity, _button.roleCongfig.hairColor);
				_button.skateboard = SkateboardControl.Create (GlobalData.roleInfos (_roleID).BoardItemData, _button.roleEntity.transform);

				Transform _effect = _button.transform.FindNode ("effect", true);
				_button.effect = _effect != null ? _effect.gameObject : null;
			}
		}

		protected override void OnButtonClickWithButtonName(string buttonName)
		{
			if (buttonName == TallenorUIButtonID.Common_Ok.ToString ()) {
				if (m_SelectButton != null) {
					ApplyRole (m_SelectButton);
					CloseBtnClick ();
				}
				return;
			}
			foreach (GameIntroSelectRoleButton _button in m_RoleButtons) {
				if (_button.ButtonKey == buttonName) {
					Select (_button);
					return;
				}
			}
			base.OnButtonClickWithButtonName (buttonName);
		}

		void Select(GameIntroSelectRoleButton pButton)
		{
			m_SelectButton = pButton;
			foreach (GameIntroSelectRoleButton _button in m_RoleButtons) {
				_button.selected = _button == pButton;
				if (_button.effect != null) {
					_button.effect.SetActive (_button.selected);
				}
			}
		}

		/// <summary>
		/// The dress is the role's default suit, which every scene puts on the role; the looks and the
		/// name are kept in the role's record.
		/// </summary>
		void ApplyRole(GameIntroSelectRoleButton pButton)
		{
			GlobalData.curRole = RoleIDs [pButton.mIndex];
			GameRoleDB _roleDB = GlobalData.curRoleInfos;
			_roleDB.hairColorIndex = pButton.roleCongfig.hairColor;
			_roleDB.skincolor = pButton.roleCongfig.skinColor;
			_roleDB.eyeball = pButton.roleCongfig.eyeball;
			_roleDB.name = pButton.roleCongfig.name;
			GlobalData.SaveRoleInfos ();
		}
	}
}
