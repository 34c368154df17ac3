using System.Collections.Generic;
using Game;
using TabTale;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The role in the salon chair. InitCharacter hides its real hair, decorations and accessories and
/// gives it a working copy of its hair (the move hair) for the tool steps; the styling shows the
/// chosen hairstyle as a fake hair, painted through HairRenderer. At the end the real hair comes
/// back as the chosen hairstyle with the saved colour, with the decorations and accessories. It
/// plays the salon animations the UI asks for and the finish and dye particles.
/// </summary>
public class HairSalonRoleControl : GameView
{
	[SerializeField]
	private Collider m_HeadCollider;

	[SerializeField]
	private Collider m_BodyCollider;

	private TallenorDressItemModelSet m_RoleHair;

	private SkinnedMeshRenderer m_MoveHair;

	private GameObject m_MoveWater;

	private SkinnedMeshRenderer m_FakeHair;

	private string m_HairID;

	private CCCharacterAnimation m_Animation;

	private ParticleSystem m_FinishedEffect;

	private ParticleSystem m_PaintHairEffect;

	private List<GameObject> m_TempObjs = new List<GameObject>();

	[Inject]
	public TallenorRoleControl roleControl { get; set; }

	[Inject]
	public HairSalonSwitchAnimationSignal switchAnimation { get; set; }

	[Inject]
	public GameGlobalData gameGlobalData { get; set; }

	public Collider HeadCollider
	{
		get { return m_HeadCollider; }
	}

	public Collider BodyCollider
	{
		get { return m_BodyCollider; }
	}

	public TallenorRoleEntity Role { get; private set; }

	/// <summary>
	/// The hair being worked on: the move hair during the tool steps, then the chosen hairstyle.
	/// </summary>
	public SkinnedMeshRenderer HairRenderer { get; private set; }

	protected override void AddListeners()
	{
		base.AddListeners();
		switchAnimation.AddListener(OnSwitchAnimation);
	}

	protected override void RemoveListeners()
	{
		switchAnimation.RemoveListener(OnSwitchAnimation);
		base.RemoveListeners();
	}

	public void InitCharacter()
	{
		Role = roleControl.CurRole;
		m_Animation = TallenorLoad.GetOrAddComponent<CCCharacterAnimation>(Role);
		m_Animation.animator = Role.Animation.animator;
		m_RoleHair = Role.Dress.GetDressItemsByCategory("hair")[0];
		GameObject _roleHair = m_RoleHair.ItemRenderers[0].gameObject;
		m_MoveHair = Instantiate(_roleHair, _roleHair.transform.parent, false).GetComponent<SkinnedMeshRenderer>();
		m_TempObjs.Add(m_MoveHair.gameObject);
		HairRenderer = m_MoveHair;
		_roleHair.SetActive(false);
		SetItemsActive("deco", false);
		SetItemsActive("accessories", false);
	}

	private void SetItemsActive(string pCategory, bool pActive)
	{
		foreach (TallenorDressItemModelSet _item in Role.Dress.GetDressItemsByCategory(pCategory))
		{
			_item.ItemRenderers[0].gameObject.SetActive(pActive);
		}
	}

	private void OnSwitchAnimation(CCAnimationData pAnimation, bool pIsFull)
	{
		m_Animation.Play(pAnimation, pIsFull);
	}

	/// <summary>
	/// The washed hair drips until the dryer is done.
	/// </summary>
	public void AddMoveWater()
	{
		m_MoveWater = TallenorLoad.InstantiateOrCreate("HairSalon_MoveWater", m_MoveHair.transform);
		m_TempObjs.Add(m_MoveWater);
	}

	public void RemoveMoveWater()
	{
		Destroy(m_MoveWater);
	}

	public void RemoveMoveHair()
	{
		Destroy(m_MoveHair.gameObject);
	}

	/// <summary>
	/// Shows the hairstyle pHairID (a hair item id of the dress configuration) as the hair worked on;
	/// it is the hairstyle the role keeps when leaving.
	/// </summary>
	public void SetHair(string pHairID)
	{
		if (m_FakeHair != null)
		{
			Destroy(m_FakeHair.gameObject);
		}
		m_FakeHair = TallenorRoleControl.CreateRenderer(Role.Body.GetBone(TallenorRoleBoneID.Body), pHairID);
		HairRenderer = m_FakeHair;
		m_HairID = pHairID;
	}

	public void PlayFinishedEffect()
	{
		GetEffect(ref m_FinishedEffect, "Particle_HairSalon_Finished").Play();
		TallenorAudio.PlaySound(TallenorAudioID.HairSalon_Effect);
	}

	/// <summary>
	/// The one-tap dye's burst, in the new colour.
	/// </summary>
	public void PlayPaintHairEffect(Color pColor)
	{
		GetEffect(ref m_PaintHairEffect, "Particle_HairSalon_PaintHair").startColor = pColor;
		m_PaintHairEffect.Play();
		TallenorAudio.PlaySound(TallenorAudioID.HairSalon_Effect);
	}

	private ParticleSystem GetEffect(ref ParticleSystem pEffect, string pName)
	{
		if (pEffect == null)
		{
			pEffect = TallenorLoad.InstantiateOrCreate<ParticleSystem>(pName, Role.Body.GetBone(TallenorRoleBoneID.Head));
			m_TempObjs.Add(pEffect.gameObject);
		}
		return pEffect;
	}

	/// <summary>
	/// The real hair comes back, now the chosen hairstyle (when one was chosen) with the saved colour.
	/// </summary>
	public void ShowRoleHair()
	{
		if (m_HairID != null)
		{
			Role.Dress.AddDressItem(new List<string> { m_HairID }, null);
		}
		Role.Dress.GetDressItemsByCategory("hair")[0].ItemRenderers[0].gameObject.SetActive(true);
		HairColorData.Instance.SetHairMaterial(Role, gameGlobalData.curRoleInfos.hairColorIndex);
	}

	public void DestroyFakeHair()
	{
		if (m_FakeHair != null)
		{
			Destroy(m_FakeHair.gameObject);
		}
	}

	public void ShowDeco()
	{
		SetItemsActive("deco", true);
	}

	public void ShowAccessories()
	{
		SetItemsActive("accessories", true);
	}

	/// <summary>
	/// Removes what the visit put on the role: the move hair and its water (when the visit ended
	/// before the styling), and the effects.
	/// </summary>
	public void RemoveTempObjs()
	{
		foreach (GameObject _obj in m_TempObjs)
		{
			if (_obj != null)
			{
				Destroy(_obj);
			}
		}
		m_TempObjs.Clear();
	}
}
