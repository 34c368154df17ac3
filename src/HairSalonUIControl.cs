/*
 * Drives the hair salon menu with three categories. Each category moves both cameras, switches the
 * role animation and rebuilds the scroll list. Item buttons change the hair model and reapply the
 * saved colour. Colour buttons choose the paint data used for brush painting in
 * HairSalonRotateControl. Auto colour buttons fill the whole hair after a short effect and save
 * the index to the role data. Choosing an item and auto colouring each add progress at most once
 * per instance. Show enables dragging and repaints the current colour.
 */
using System.Collections;
using System.Collections.Generic;
using ZenmeNia;
using Game;
using TabTale;
using UnityEngine;

public class HairSalonUIControl : GameView
{
	[SerializeField]
	private TallenorScrollControl m_ItemScroll;

	[SerializeField]
	private HairSalonRoleControl m_RoleControl;

	[SerializeField]
	private HairPaintColorControl m_PaintColorControl;

	[SerializeField]
	private HairSalonRotateControl m_RotateControl;

	[SerializeField]
	private HairPaintGuide m_PaintGuide;

	[SerializeField]
	private Camera m_MainCam;

	[SerializeField]
	private Camera m_MirrorCam;

	private HairSalonCategoryButton m_SelectedCategory;

	private HairsalonCategory m_CurStepType;

	/// <summary>
	/// Starts at 1, so item 1 is shown selected the first time the list is built.
	/// </summary>
	private int m_HairIndex = 1;

	private string hairID = string.Empty;

	private HairSalonItemButton m_SelectedItemButton;

	private List<HairSalonItemButton> m_ButtonList = new List<HairSalonItemButton>();

	private HairSalonColorButton m_SelectedColorButton;

	private HairSalonColorAutoButton m_SelectedColorAutoButton;

	/// <summary>
	/// Stays null until a colour button is selected. The property below exposes it to the rotate
	/// control.
	/// </summary>
	private HairPaintingData m_PaintData;

	private GameRoleDB roleDB;

	private bool isClickItem;

	private bool isClickColor;

	private TallenorMakeupBrush tempBrush;

	private Coroutine autoColorCor;

	private bool isFirstPaint = true;

	[Inject]
	public HairSalonSwitchAnimationSignal switchAnimation { get; set; }

	[Inject]
	public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

	[Inject]
	public ProcessBarAddSignal processAddSignal { get; set; }

	[Inject]
	public GameGlobalData gameGlobalData { get; set; }

	public HairPaintingData PaintData => m_PaintData;

	protected override void Start()
	{
		base.Start();
		InitCategory();
		// This runs after InitCategory, but roleDB is only read later, from clicks and drag ends.
		roleDB = gameGlobalData.roleInfos(gameGlobalData.curRole);
	}

	public void InitCategory()
	{
		HairSalonCategoryButton[] categoryButtons = GetComponentsInChildren<HairSalonCategoryButton>();
		for (int i = 0; i < categoryButtons.Length; i++)
		{
			categoryButtons[i].onCategoryClick = OnCategoryClick;
		}
		// Selects the first category button at startup, so at least one category child must exist.
		OnCategoryClick(categoryButtons[0]);
	}

	private void OnCategoryClick(HairSalonCategoryButton button)
	{
		if (m_SelectedCategory != null)
		{
			m_SelectedCategory.SetUnSeclected();
		}
		// Cancels camera tweens that are still running, so a quick category switch cannot leave
		// two tweens moving the same camera.
		LeanTween.cancel(m_MainCam.gameObject);
		LeanTween.cancel(m_MirrorCam.gameObject);
		if (button.m_stepType == HairsalonCategory.HairColor)
		{
			m_PaintColorControl.BrushSize = 50f;
			LeanTween.moveLocal(m_MainCam.gameObject, new Vector3(-0.075f, 1.049f, -0.723f), 0.4f);
			LeanTween.moveLocal(m_MirrorCam.gameObject, new Vector3(-0.376f, 1.067f, 0.721f), 0.4f);
			switchAnimation.Dispatch(HairSalonData.Instance.CA_Salon_Zhayanjing, isFull: false);
		}
		else if (button.m_stepType == HairsalonCategory.HairDress)
		{
			m_PaintGuide.HideGuide();
			switchAnimation.Dispatch(HairSalonData.Instance.CA_Salon_Standby, isFull: true);
			LeanTween.moveLocal(m_MainCam.gameObject, new Vector3(-0.075f, 1.042f, -0.88f), 0.4f);
			LeanTween.moveLocal(m_MirrorCam.gameObject, new Vector3(-0.397f, 1.067f, 0.818f), 0.4f);
		}
		else if (button.m_stepType == HairsalonCategory.HairColorAuto)
		{
			m_PaintGuide.HideGuide();
			m_PaintColorControl.BrushSize = 2048f;
			switchAnimation.Dispatch(HairSalonData.Instance.CA_Salon_Standby, isFull: true);
			LeanTween.moveLocal(m_MainCam.gameObject, new Vector3(-0.075f, 1.042f, -0.88f), 0.4f);
			LeanTween.moveLocal(m_MirrorCam.gameObject, new Vector3(-0.397f, 1.067f, 0.818f), 0.4f);
		}
		button.SetSelected();
		m_SelectedCategory = button;
		SetCategory(button.m_stepType);
		// Brush painting by drag is allowed only in the HairColor category.
		m_RotateControl.SetPaintEnable(button.m_stepType == HairsalonCategory.HairColor);
	}

	private void SetCategory(HairsalonCategory salonType)
	{
		m_CurStepType = salonType;
		StartCoroutine(UpdateList());
	}

	private IEnumerator UpdateList()
	{
		m_ItemScroll.ScrollRect.enabled = false;
		// Slides the grid down over 0.3 s and waits that long before clearing it. The end-of-frame
		// waits let the clear and the rebuild settle before scrolling is turned back on.
		CCAction.MoveLocalY(m_ItemScroll.GridGroup.gameObject, -1675f, 0.3f, LeanTweenType.linear);
		yield return new WaitForSeconds(0.3f);
		m_ItemScroll.Clear();
		yield return new WaitForEndOfFrame();
		LoaditemList();
		yield return new WaitForEndOfFrame();
		m_ItemScroll.ScrollRect.enabled = true;
	}

	private void LoaditemList()
	{
		m_ButtonList.Clear();
		m_ItemScroll.GridGroup.SetInfo(m_CurStepType.GetGridInfo());
		if (m_CurStepType == HairsalonCategory.HairDress)
		{
			int itemCount = m_CurStepType.GetItemCount();
			// Item indices run from 1 to itemCount inclusive.
			for (int i = 1; i <= itemCount; i++)
			{
				m_ButtonList.Add(CreateItemButton(m_CurStepType, i));
			}
		}
		else if (m_CurStepType == HairsalonCategory.HairColor)
		{
			// Both colour categories use HairColor's sort array, so they list colours in the same
			// order. The sort index is the 1-based position.
			int[] sortArray = HairsalonCategory.HairColor.GetSortArray();
			int colorCount = sortArray.Length;
			for (int j = 0; j < colorCount; j++)
			{
				int texture_index = sortArray[j];
				CreateColorButton(texture_index, j + 1);
			}
		}
		else if (m_CurStepType == HairsalonCategory.HairColorAuto)
		{
			int[] sortArray = HairsalonCategory.HairColor.GetSortArray();
			int autoColorCount = sortArray.Length;
			for (int k = 0; k < autoColorCount; k++)
			{
				int texture_index = sortArray[k];
				CreateAutoColorButton(texture_index, k + 1);
			}
		}
		m_ItemScroll.InitSize();
		m_ItemScroll.SetGridEnable(isEnable: true);
	}

	private HairSalonItemButton CreateItemButton(HairsalonCategory category, int itemindex)
	{
		HairSalonItemButton itemButton = HairSalonItemButton.Create(m_ItemScroll.GridGroup.transform, itemindex);
		itemButton.InitInfo(gameGlobalData.curRole, itemindex);
		itemButton.InitStateControl(itemindex);
		itemButton.SetUnSelected();
		itemButton.onHairItemClick = OnItemButtonClick;
		if (m_HairIndex == itemindex)
		{
			itemButton.SetSelected();
			m_SelectedItemButton = itemButton;
		}
		return itemButton;
	}

	private void OnItemButtonClick(HairSalonItemButton button)
	{
		// Clicking the button that is already selected does nothing.
		if (button != m_SelectedItemButton)
		{
			if (m_SelectedItemButton != null)
			{
				m_SelectedItemButton.SetUnSelected();
			}
			button.SetSelected();
			m_SelectedItemButton = button;
			m_HairIndex = button.texture_index;
			hairID = button.hairID;
			m_RoleControl.SetHair(hairID);
			gameGlobalData.CharacterHairData.m_Index = button.texture_index;
			// Re-initialises the paint control on the new hair and reapplies the saved colour.
			PaintHairColor();
			switchAnimation.Dispatch(HairSalonData.Instance.CA_Salon_Zhaojingzi, isFull: true);
			// Item texture_index 0 never adds progress, and any other item adds it only on the
			// first such click.
			if (button.texture_index != 0 && !isClickItem)
			{
				processAddSignal.Dispatch(15);
				isClickItem = true;
			}
		}
	}

	private HairSalonColorButton CreateColorButton(int texture_index, int sort_index)
	{
		HairSalonColorButton colorButton = HairSalonColorButton.Create(m_ItemScroll.GridGroup.transform);
		colorButton.InitInfo(texture_index, sort_index);
		colorButton.SetUnSelected();
		colorButton.onHairColorClick = OnColorButtonClick;
		// With no paint data yet, the first button created is selected. If that gives m_PaintData
		// a value, later buttons are selected only when their texture_index matches its index.
		if (m_PaintData != null)
		{
			if (m_PaintData.index == texture_index)
			{
				OnColorButtonClick(colorButton);
			}
		}
		else
		{
			OnColorButtonClick(colorButton);
		}
		return colorButton;
	}

	private void OnColorButtonClick(HairSalonColorButton button)
	{
		if (button != m_SelectedColorButton)
		{
			if (m_SelectedColorButton != null)
			{
				m_SelectedColorButton.SetUnSelected();
			}
			button.SetSelected();
			m_SelectedColorButton = button;
			// Kept here so the PaintData property and RecordPaintColorIndex see the choice.
			m_PaintData = button.PaintData;
			m_PaintColorControl.SetPaintData(button.PaintData);
			m_PaintGuide.PlayGuide();
		}
	}

	private HairSalonColorAutoButton CreateAutoColorButton(int texture_index, int sort_index)
	{
		HairSalonColorAutoButton colorAutoButton = HairSalonColorAutoButton.Create(m_ItemScroll.GridGroup.transform);
		colorAutoButton.InitInfo(texture_index, sort_index);
		colorAutoButton.SetUnSelected();
		colorAutoButton.onHairColorClick = OnColorButtonAutoClick;
		return colorAutoButton;
	}

	private void OnColorButtonAutoClick(HairSalonColorAutoButton button)
	{
		if (button != m_SelectedColorAutoButton)
		{
			if (m_SelectedColorAutoButton != null)
			{
				m_SelectedColorAutoButton.SetUnSelected();
			}
			button.SetSelected();
			m_SelectedColorAutoButton = button;
			// Stops a pending auto colour, so rapid clicks apply only the last one.
			if (autoColorCor != null)
			{
				StopCoroutine(autoColorCor);
			}
			autoColorCor = StartCoroutine(HairAutoColor(button));
		}
	}

	public void RecordPaintColorIndex()
	{
		// Called by the rotate control only after a successful stroke, and Paint requires
		// PaintData, so m_PaintData is set at this point.
		roleDB.hairColorIndex = m_PaintData.index;
		gameGlobalData.SaveRoleInfos();
	}

	private IEnumerator HairAutoColor(HairSalonColorAutoButton button)
	{
		Color color = Color.white;
		// ParticleColors is indexed from texture_index - 1: texture_index 3 reads entry 2.
		ColorUtility.TryParseHtmlString("#" + HairColorData.Instance.ParticleColors[button.texture_index - 1], out color);
		m_RoleControl.PlayPaintHairEffect(color);
		// The effect plays for 0.25 s before the colour is applied.
		yield return new WaitForSeconds(0.25f);
		PaintColor(button.PaintData);
		m_RoleControl.PlayFinishedEffect();
		roleDB.hairColorIndex = button.texture_index;
		gameGlobalData.SaveRoleInfos();
		switchAnimation.Dispatch(HairSalonData.Instance.CA_Salon_Zhaojingzi, isFull: true);
		if (!isClickColor)
		{
			processAddSignal.Dispatch(15);
			isClickColor = true;
		}
	}

	public void PaintColor(HairPaintingData pPaintData)
	{
		m_PaintColorControl.SetPaintData(pPaintData);
		tempBrush = m_PaintColorControl.PaintKit.CurrentBrush;
		// Swaps in a white 512 by 512 gray brush, paints once at (0.5, 0.5) so the colour covers
		// the hair, then restores the previous brush.
		m_PaintColorControl.PaintKit.CurrentBrush = new TallenorMakeupBrush(Texture2D.whiteTexture, new Vector2(512f, 512f), Color.gray);
		m_PaintColorControl.PaintKit.Paint(new Vector2(0.5f, 0.5f));
		m_PaintColorControl.PaintKit.CurrentBrush = null;
		m_PaintColorControl.PaintKit.CurrentBrush = tempBrush;
	}

	public void Show()
	{
		m_RotateControl.Show();
		m_RotateControl.SetRotateEnable(enable: true);
		PaintHairColor();
	}

	private void PaintHairColor()
	{
		// Rebinds painting to the current hair renderer and hair index. A saved colour index with
		// no paint data leaves the hair unpainted.
		m_PaintColorControl.Init(m_RoleControl.HairRenderer, gameGlobalData.CharacterHairData.m_Index);
		HairPaintingData paintData = HairColorData.Instance.GetPaintData(gameGlobalData.curRoleInfos.hairColorIndex);
		if (paintData != null)
		{
			PaintColor(paintData);
		}
	}
}
