using Game;
using TabTale;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// One tool panel of the salon's steps, tagged with its step; HairSalonAllItemView shows the panels
/// in turn. While the panel is shown, dragging on the head works the tool; after m_WorkTime seconds
/// of work the step is done and the next one follows. The shampoo leaves its foam on the head
/// (HairSalonData.oil) until the shower washes it off.
/// </summary>
public class HairsalonCategoryTag : GameView
{
	public HairsalonCategory category;

	[SerializeField]
	private HairSalonRoleControl m_RoleControl;

	[SerializeField]
	private TallenorAudioID m_WorkSound;

	[SerializeField]
	private float m_WorkTime = 1.5f;

	private float m_Worked;

	private bool m_Working;

	[Inject]
	public DragGestureSignal dragGestureSignal { get; set; }

	[Inject]
	public HairSalonPlayCompletePSSignal completePsSignal { get; set; }

	[Inject]
	public HairSalonToNextStepSignal toNextStepSignal { get; set; }

	protected override void AddListeners()
	{
		base.AddListeners();
		dragGestureSignal.AddListener(OnDrag);
	}

	protected override void RemoveListeners()
	{
		dragGestureSignal.RemoveListener(OnDrag);
		base.RemoveListeners();
	}

	private void OnDrag(DragGesture pDragGesture)
	{
		if (!isActiveAndEnabled || HairSalonData.Instance.IsFinished(category))
		{
			return;
		}
		bool _onHead = pDragGesture.Phase != ContinuousGesturePhase.Ended && CCCollider.IsTouchCollider(Camera.main, m_RoleControl.HeadCollider);
		if (_onHead != m_Working)
		{
			m_Working = _onHead;
			if (m_Working)
			{
				TallenorAudio.PlayOnTarget(gameObject, m_WorkSound, true);
			}
			else
			{
				TallenorAudio.StopOnTarget(gameObject);
			}
		}
		if (!m_Working)
		{
			return;
		}
		m_Worked += Time.deltaTime;
		if (m_Worked >= m_WorkTime)
		{
			m_Working = false;
			TallenorAudio.StopOnTarget(gameObject);
			OnWorkDone();
			completePsSignal.Dispatch(category);
			toNextStepSignal.Dispatch(category);
		}
	}

	private void OnWorkDone()
	{
		if (category == HairsalonCategory.Shampoo)
		{
			HairSalonData.Instance.oil = TallenorLoad.InstantiateOrCreate("HairSalon_Foam", m_RoleControl.Role.Body.GetBone(TallenorRoleBoneID.Head));
		}
		else if (category == HairsalonCategory.Shower && HairSalonData.Instance.oil != null)
		{
			Destroy(HairSalonData.Instance.oil);
		}
	}
}
