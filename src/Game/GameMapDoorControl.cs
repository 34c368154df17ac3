/*
 * Shows the map door as open or closed. The door is open once the current role's cached stars
 * reach the maximum or the Dancepack has been bought. The state is checked on Start and again
 * whenever the store state changes or the map's star cache fills.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using ZenmeNia;
using TabTale;

namespace Game
{
	public class GameMapDoorControl : GameView
	{
		[SerializeField]
		private GameObject m_DoorOpenButton;
		[SerializeField]
		private GameObject m_DoorCloseButton;
		[SerializeField]
        private GameObject m_Door;

        [Inject]
        public GameGlobalData globalData { get; set; }

        [Inject]
        public TallenorStoreUpdateStateSignal updateStoreStateSingal { get; set; }
			
		protected override void AddListeners()
		{
			base.AddListeners();
            updateStoreStateSingal.AddListener(Init);
            TallenorSignals.MapCacheStarFullSignal.AddListener(Init);
		}

		protected override void RemoveListeners()
		{
            updateStoreStateSingal.RemoveListener(Init);
            TallenorSignals.MapCacheStarFullSignal.RemoveListener(Init);
			base.RemoveListeners();
		}

		private void Start()
		{
            Init();
		}

        void Init()
		{
            int max = globalData.getMaxStar;
            // Either condition opens the door: for example, with a maximum of 10, a cache of 10 is
            // enough even without the purchase. Exactly one of the two buttons is active at a
            // time.
            if (globalData.curRoleInfos.cacheStarNum >= max || TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Dancepack)) {
                
				m_DoorOpenButton.SetActive(true);
				m_DoorCloseButton.SetActive(false);
			} else {
				m_DoorOpenButton.SetActive(false);
				m_DoorCloseButton.SetActive(true);
			}
		}
	}
}
