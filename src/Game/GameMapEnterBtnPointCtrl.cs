/*
 * Pins a UI element over a building on the background map. On each MapBuildDragSignal it projects
 * the building's world position through the background camera into viewport space, then back out
 * through the UI camera, so the element tracks the building while the map is dragged. Nothing
 * happens while m_BuildTrans is null.
 */
using ZenmeNia;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Game
{
    public class GameMapEnterBtnPointCtrl : GameView
    {
        [SerializeField]
        private Camera m_BGCamera;

        public Transform m_BuildTrans;


        void Start()
        {
            
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            TallenorSignals.MapBuildDragSignal.AddListener(OnMapDrag);
        }

        protected override void RemoveListeners()
        {
            TallenorSignals.MapBuildDragSignal.RemoveListener(OnMapDrag);
            base.RemoveListeners();
        }

        void OnMapDrag()
        {
            if (m_BuildTrans != null)
            {
                Vector3 tPos = m_BGCamera.WorldToViewportPoint(m_BuildTrans.transform.position);
                tPos.z = 0;

                transform.position = TallenorMainController.UICamera.ViewportToWorldPoint(tPos);

                // The UI camera projection can leave a depth offset, so local z is flattened to
                // keep the element on its parent's plane.
                Vector3 tLocalPosition = transform.localPosition;
                tLocalPosition.z = 0;
                transform.localPosition = tLocalPosition;
            }

        }

    }
}
