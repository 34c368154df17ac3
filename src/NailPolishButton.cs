/*
 * Drives a draggable nail polish item. On drag start it swaps the icon for the tool graphic and
 * sets the nail paint pattern from its data. Each move paints at the tool's paint point. When the
 * item has moved back, the icon returns and the tool is hidden at its default spot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using ZenmeNia;

public class NailPolishButton : NailItemButton
{

    [SerializeField]
    Image m_Icon;

	[SerializeField]
    Image m_Tool;

	[SerializeField]
	Transform m_PaintTrans;
	[SerializeField]
	Transform m_DragPos;
	[SerializeField]
	Transform m_DefaultPos;
	
    TallenorMakeupPattern m_Parttern;
    bool m_IsGuided;

	protected override void Init ()
	{
		base.Init ();			
		TallenorSprite.SetSprite(m_Icon, m_Data.GetIconPath());
        TallenorSprite.SetSprite(m_Tool, m_Data.GetToolPath());
	}

	protected override void OnItemDragStart ()
	{
		base.OnItemDragStart ();

        // An unpurchased item never paints: it calls Work on the button state and ends the drag at
        // once, so the tool is never shown.
        if(!m_ButtonState.IsPurchased)
        {            
            m_ButtonState.Work();
            OnCCDragEnd(null);
            return;
        }

        m_Icon.gameObject.SetActive(false);
        m_Tool.transform.parent.gameObject.SetActive(true);
        m_Tool.transform.parent.localPosition = m_DragPos.localPosition;
		m_NailControl.SetPaintPattern(m_Data.category, m_Data.texture_index);
        // Reset on each drag so the category guide is hidden only once per drag, on the first
        // paint callback.
        m_IsGuided = false;
	}

	protected override void OnItemDragMove ()
	{
		base.OnItemDragMove ();
		// The paint point is a UI position, so it is converted to screen space before painting.
		Vector3 pos = CCTool.GetUIToScreenPos(m_PaintTrans.position);
		m_NailControl.Paint(pos, delegate(){
			m_IsUsed = true;
			if (!m_IsGuided) {
				m_IsGuided = true;
				m_GuideContorl.HideGuide(m_Data.category);
			}
		});
	}

	protected override void OnMoveBackFinish ()
	{
		base.OnMoveBackFinish ();

        m_Icon.gameObject.SetActive(true);
		m_Tool.transform.parent.gameObject.SetActive(false);
		m_Tool.transform.parent.localPosition = m_DefaultPos.localPosition;
	}
}
