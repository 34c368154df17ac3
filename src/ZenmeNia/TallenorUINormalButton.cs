using System;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZenmeNia
{
	/// <summary>
	/// A UI button keyed by its object's name. A pointer click, or a trigger signal naming the key,
	/// sends the shared click signal; clicks are ignored while disabled or while touch is off.
	/// </summary>
	public class TallenorUINormalButton : GameView, IPointerClickHandler
	{
		[Serializable]
		public class SpriteProperty
		{
			public Sprite Value;
		}

		public SpriteProperty pressSprite = new SpriteProperty ();

		/// <summary>
		/// The shared signal, from the container: a parent view may listen on it before this button is injected.
		/// </summary>
		public TallenorUIButtonClickSignal uiButtonClickSignal{
			get{ return TallenorRoot.GetInstance<TallenorUIButtonClickSignal> (); }
		}

		[Inject]
		public TallenorUIButtonTriggerClickSignal uiButtonTriggerClickSignal{ get; set; }

		public string ButtonKey{
			get{ return gameObject.name; }
		}

		public Image MainImage{ get; private set; }

		protected override void Awake(){
			MainImage = GetComponent<Image> ();
			base.Awake ();
		}

		protected override void AddListeners(){
			base.AddListeners ();
			uiButtonTriggerClickSignal.AddListener (OnTriggerClick);
		}

		protected override void RemoveListeners(){
			uiButtonTriggerClickSignal.RemoveListener (OnTriggerClick);
			base.RemoveListeners ();
		}

		public void OnPointerClick(PointerEventData eventData){
			if (!isActiveAndEnabled || (TallenorMainController.Instance != null && !TallenorMainController.Instance.TouchEnable)) {
				return;
			}
			OnClick ();
		}

		void OnTriggerClick(TallenorUIButtonIDProperty pProperty){
			if (pProperty.ButtonKey == ButtonKey && isActiveAndEnabled) {
				OnClick ();
			}
		}

		protected virtual void OnClick(){
			uiButtonClickSignal.Dispatch (this);
		}
	}
}
