using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenmeNia
{
	/// <summary>
	/// A UI item the finger drags: it follows the finger from the drag's start to its end, then
	/// goes back to where it lay, sliding when BackAnimation is on, else at once. Subclasses hear
	/// the drag through OnCCDragStart/Move/End and the return through OnMoveBackFinish.
	/// </summary>
	public class CCDragButton : GameView, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public bool BackAnimation = true;

		public bool InDrag{ get; private set; }

		Vector3 m_StartPos;

		protected override void Start(){
			base.Start ();
			m_StartPos = transform.localPosition;
		}

		/// <summary>
		/// Whether a drag may start now.
		/// </summary>
		protected virtual bool CanDrag(){
			return TallenorMainController.Instance == null || TallenorMainController.Instance.TouchEnable;
		}

		public void OnBeginDrag(PointerEventData eventData){
			if (InDrag || !CanDrag ()) {
				return;
			}
			InDrag = true;
			LeanTween.cancel (gameObject);
			OnCCDragStart (eventData);
		}

		public void OnDrag(PointerEventData eventData){
			if (!InDrag) {
				return;
			}
			// The item keeps its depth before the UI camera and takes the finger's screen point.
			Camera _camera = TallenorMainController.UICamera;
			float _depth = _camera.WorldToScreenPoint (transform.position).z;
			transform.position = _camera.ScreenToWorldPoint (new Vector3 (eventData.position.x, eventData.position.y, _depth));
			OnCCDragMove (eventData);
		}

		public void OnEndDrag(PointerEventData eventData){
			if (!InDrag) {
				return;
			}
			OnCCDragEnd (eventData);
		}

		protected virtual void OnCCDragStart(PointerEventData eventData){
		}

		protected virtual void OnCCDragMove(PointerEventData eventData){
		}

		/// <summary>
		/// Ends the drag and sends the item back. eventData may be null when a subclass ends the
		/// drag itself.
		/// </summary>
		protected virtual void OnCCDragEnd(PointerEventData eventData){
			InDrag = false;
			if (BackAnimation) {
				LeanTween.moveLocal (gameObject, m_StartPos, 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (OnMoveBackFinish);
			} else {
				transform.localPosition = m_StartPos;
				OnMoveBackFinish ();
			}
		}

		protected virtual void OnMoveBackFinish(){
		}
	}
}
