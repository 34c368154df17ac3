/*
 * Turns drag gestures into either turning the role model or painting hair with the brush. At drag
 * start it checks whether the touch hits m_RotateCollider and whether a UI element is under the
 * pointer. Updates then rotate or paint, and only while m_GameData.canRotate is set. At drag end
 * the stroke is finished, the collider is restored, the colour index is saved if anything was
 * painted, and progress is added once. No drag is handled until SetRotateEnable(true) subscribes
 * OnPaintDrag.
 */
using ZenmeNia;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HairSalonRotateControl : GameView
{
	[SerializeField]
	private HairSalonRoleControl m_RoleControl;

	[SerializeField]
	private HairSalonUIControl m_UIControl;

	[SerializeField]
	private HairPaintColorControl m_PaintControl;

	[SerializeField]
	private Collider m_RotateCollider;

	[SerializeField]
	private GameObject m_ColorPlate;

	[SerializeField]
	private GameObject m_Guide_Left;

	[SerializeField]
	private GameObject m_Guide_Right;

	/// <summary>
	/// Captured once at drag start, so a drag that begins over UI never paints, even after it moves
	/// off the UI.
	/// </summary>
	private bool isUGUITouched;

	private bool paintEnalbe;

	private bool InRotateRole;

	private bool m_PaintWorked;

	private bool progressAdded;

	private bool hasRotated;

	private bool isPainting;

	private CCGuideManager m_Guide;

	[Inject]
	public GameGlobalData m_GameData { get; set; }

	[Inject]
	public DragGestureSignal dragGestureSignal { get; set; }

	[Inject]
	public ProcessBarAddSignal processBarAddSignal { get; set; }

	public void SetPaintEnable(bool value)
	{
		paintEnalbe = value;
	}

	protected override void RemoveListeners()
	{
		base.RemoveListeners();
		dragGestureSignal.RemoveListener(OnPaintDrag);
	}

	public void SetRotateEnable(bool enable)
	{
		if (enable)
		{
			dragGestureSignal.AddListener(OnPaintDrag);
		}
		else
		{
			dragGestureSignal.RemoveListener(OnPaintDrag);
		}
	}

	public bool IsUITouched
	{
		get
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
			}
			return EventSystem.current.IsPointerOverGameObject();
		}
	}

	private void OnPaintDrag(DragGesture pDragGesture)
	{
		switch (pDragGesture.Phase)
		{
		case ContinuousGesturePhase.Started:
			// A drag belongs to rotation only if it starts on the rotate collider.
			InRotateRole = CCCollider.IsTouchCollider(TallenorMainController.UICamera, m_RotateCollider);
			if (!InRotateRole)
			{
				// This stays off for the whole drag and is switched back on in Ended.
				m_RotateCollider.enabled = false;
			}
			isUGUITouched = IsUITouched;
			m_PaintWorked = false;
			if (paintEnalbe && !isUGUITouched && !InRotateRole) Paint(pDragGesture);
			break;
		case ContinuousGesturePhase.Updated:
			// When canRotate is false, updates neither rotate nor paint.
			if (!m_GameData.canRotate)
			{
				break;
			}
			if (InRotateRole && !isPainting)
			{
				RotateRole(pDragGesture);
			}
			else
			{
				if (isUGUITouched)
				{
					break;
				}
				if (paintEnalbe)
				{
					Paint(pDragGesture);
					isPainting = true;
				}
			}
			break;
		case ContinuousGesturePhase.Ended:
			if (paintEnalbe)
			{
				m_PaintControl.PaintEnd();
			}
			isUGUITouched = false;
			InRotateRole = false;
			isPainting = false;
			m_RotateCollider.enabled = true;
			// Only a stroke that really painted is saved to the role data.
			if (m_PaintWorked)
			{
				m_UIControl.RecordPaintColorIndex();
			}
			// progressAdded makes the progress reward fire once per screen instance, however many drags
			// paint.
			if (paintEnalbe && m_PaintWorked && !progressAdded)
			{
				progressAdded = true;
				processBarAddSignal.Dispatch(15);
			}
			break;
		}
	}

	private void RotateRole(DragGesture pDragGesture)
	{
		if (!hasRotated)
		{
			// Runs on the first rotation only: it hides the collider's Image and the finger guide.
			m_RotateCollider.GetComponent<Image>().enabled = false;
			hasRotated = true;
			HideGuide();
		}
		// Yaw is half the horizontal drag, negated, in degrees: DeltaMove.x = 40 turns the model
		// by -20.
		m_RoleControl.Role.transform.Rotate(0f, -pDragGesture.DeltaMove.x * 0.5f, 0f);
	}

	private void Paint(DragGesture pDragGesture)
	{
		// PaintData stays null until a colour button is chosen, so no stroke happens before that.
		if (m_UIControl.PaintData != null)
		{
			// The second argument is the squared drag delta: a delta of (3, 4) passes 25.
			bool painted = m_PaintControl.Paint(pDragGesture.Position, Vector2.SqrMagnitude(pDragGesture.DeltaMove));
			if (painted)
			{
				m_PaintWorked = true;
				TallenorAudio.PlaySound(TallenorAudioID.HairSalon_PaintColor, false);
			}
		}
	}

	public void Show()
	{
		// Slides the colour plate to local y 0 over 0.3 s, then shows the finger guide.
		LeanTween.moveLocalY(m_ColorPlate, 0f, 0.3f).onComplete = ShowGuide;
	}

	public void ShowGuide()
	{
		// The guide is created on first use and reused after that.
		if (m_Guide == null)
		{
			m_Guide = CCGuideManager.Create(m_ColorPlate.transform);
		}
		m_Guide.ShowFinger(m_Guide_Left.transform.position, m_Guide_Right.transform.position, false);
	}

	public void HideGuide()
	{
		if (m_Guide != null)
		{
			m_Guide.HideFinger();
		}
	}
}
