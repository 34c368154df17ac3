using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;

/// <summary>
/// Base of the spa tools: dragged only while the spa allows it, tells the tray a drag began, and
/// sends its category on m_NextSingal when its step is done. m_Icon is the tool's working point.
/// </summary>
public class SpaDragButton : CCDragButton
{
	[Inject]
	public SpaToNextStepSignal m_NextSingal{ get; set; }

	[Inject]
	public SpaItemDragStartSignal m_DragStartSignal{ get; set; }

	[SerializeField]
	protected GameObject m_Icon;

	protected override bool CanDrag()
	{
		return base.CanDrag () && SpaData.Instance.canDrag;
	}

	protected override void OnCCDragStart(PointerEventData eventData)
	{
		base.OnCCDragStart (eventData);
		m_DragStartSignal.Dispatch ();
	}
}
