using System;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// A hairstyle of the salon's list: the role's index-th hair in the dress configuration, shown by
/// its icon. The first two are free; the others are locked (greyed) until the salon's store item
/// is bought, and a tap on a locked one opens the store offer instead of putting it on.
/// </summary>
public class HairSalonItemButton : TallenorUINormalButton
{
	const string PrefabName = "HairSalonItemButton";

	const int FreeCount = 2;

	/// <summary>
	/// 1-based, also the hair's pattern texture number (girl_hair_001...).
	/// </summary>
	public int texture_index;

	public string hairID;

	public Action<HairSalonItemButton> onHairItemClick;

	private bool m_Locked;

	[Inject]
	public GameGlobalData gameGlobalData { get; set; }

	[Inject]
	public TallenorStoreUpdateStateSignal storeUpdateSignal { get; set; }

	public static HairSalonItemButton Create(Transform pParent, int pIndex)
	{
		Image _image = TallenorLoad.InstantiateOrCreate<Image>(PrefabName, pParent);
		_image.name = PrefabName + pIndex;
		return TallenorLoad.GetOrAddComponent<HairSalonItemButton>(_image);
	}

	protected override void AddListeners()
	{
		base.AddListeners();
		storeUpdateSignal.AddListener(OnStoreUpdate);
	}

	protected override void RemoveListeners()
	{
		storeUpdateSignal.RemoveListener(OnStoreUpdate);
		base.RemoveListeners();
	}

	public void InitInfo(GameRoleID pRoleID, int pIndex)
	{
		texture_index = pIndex;
		TallenorRoleDressHolder _dress = TallenorRoot.GetInstance<TallenorAssetControl>().ConfigHolder.GetRoleDressHolder(gameGlobalData.GetRoleName(pRoleID));
		TallenorRoleDressItemHolder _hair = _dress.items.FindAll(item => item.category == "hair")[pIndex - 1];
		hairID = _hair.id;
		_hair.LoadIconImage(MainImage, false);
	}

	public void InitStateControl(int pIndex)
	{
		m_Locked = pIndex > FreeCount && !gameGlobalData.IsPurchased(gameGlobalData.GetSceneStoreID(TallenorSceneID.Hairsalon));
		MainImage.color = m_Locked ? Color.gray : Color.white;
	}

	private void OnStoreUpdate()
	{
		InitStateControl(texture_index);
	}

	protected override void OnClick()
	{
		if (m_Locked)
		{
			TallenorMainController.ShowPopup("Panel_SpecialOffer", IModalMaskType.Masked);
			return;
		}
		onHairItemClick(this);
	}

	public void SetSelected()
	{
		transform.localScale = Vector3.one * 1.1f;
	}

	public void SetUnSelected()
	{
		transform.localScale = Vector3.one;
	}
}
