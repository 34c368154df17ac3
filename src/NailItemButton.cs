using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;

/// <summary>
/// Base of the nail items dragged onto the hand: the item's data and lock state, the hand's nails
/// and the category hints of the scene. The drag reaches subclasses as OnItemDragStart/Move.
/// </summary>
public class NailItemButton : CCDragButton
{
	public NailItemData m_Data = new NailItemData ();
	public bool m_IsUsed;

	protected NailItemStateControl m_ButtonState;
	protected NailControl m_NailControl;
	protected NailGuideControl m_GuideContorl;

	protected override void Start()
	{
		base.Start ();
		m_NailControl = FindObjectOfType<NailControl> ();
		m_GuideContorl = FindObjectOfType<NailGuideControl> ();
		Init ();
	}

	protected virtual void Init()
	{
		m_ButtonState = new NailItemStateControl (m_Data);
	}

	protected override void OnCCDragStart(PointerEventData eventData)
	{
		base.OnCCDragStart (eventData);
		OnItemDragStart ();
	}

	protected override void OnCCDragMove(PointerEventData eventData)
	{
		base.OnCCDragMove (eventData);
		OnItemDragMove ();
	}

	protected virtual void OnItemDragStart()
	{
	}

	protected virtual void OnItemDragMove()
	{
	}
}
