/*
 * Shows or hides the daily-bonus button's body to match whether the DailyGift timer has reached
 * its target, checking once per second in a coroutine. When the skate-store guide is still
 * pending, the body is hidden and no polling starts. A click stops polling, hides the body and
 * opens the daily-bonus popup. Polling restarts when a popup closes with the key "DailyBonus", as
 * long as a timer was found at Start.
 */
using ZenmeNia;
using System.Collections;
using UnityEngine;

namespace Game
{
    public class GameMapUIDailyBonusButton : TallenorUINormalButton
    {
        [SerializeField, Header("Body Entity")]
        GameObject m_BodyGo;

        ITallenorTimerData m_TimerData;
        Coroutine WaitDailyBonusCoroutine;

        [Inject]
        public GameGLDControl gldControl { get; set; }

        [Inject]
        public TallenorPopupClosedSignal popupCloseSignal {get; set; }

        protected override void AddListeners()
        {
            base.AddListeners();

            popupCloseSignal.AddListener(OnPopupClose);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            popupCloseSignal.RemoveListener(OnPopupClose);
        }
        protected override void Start()
        {
            base.Start();
            // While the skate-store guide is pending, the body is hidden and m_TimerData stays
            // null, so OnPopupClose will not start polling either.
            if (GuideData.GetGuideEnable("guide_skatestore"))
            {
                m_BodyGo.SetActive(false);
            }
            else
            {
                m_TimerData = gldControl.TimerUnit.GetTimerData(GameGLDTimerID.DailyGift);
                // Polling starts only if the timer exists at Start.
                if (m_TimerData != null)
                {
                    WaitDailyBonusCoroutine = StartCoroutine(WaitDailyBonus());
                }
            }
        }

        protected override void OnClick()
        {
            base.OnClick();
            // Stops polling so the body stays hidden while the popup is open.
            if (WaitDailyBonusCoroutine != null)
            {
                StopCoroutine(WaitDailyBonusCoroutine);
                WaitDailyBonusCoroutine = null;
            }
            m_BodyGo.SetActive(false);
            DailyBonusPopupView.Create();
        }

        IEnumerator WaitDailyBonus()
        {
            while (true)
            {
                // The timer data is fetched again each tick instead of reusing the cached value.
                m_TimerData = gldControl.TimerUnit.GetTimerData(GameGLDTimerID.DailyGift);
                bool targetReached = m_TimerData.IsTargetReached;
                // SetActive is called only when the state changes, e.g. once the target is reached
                // the body turns on and later ticks leave it alone.
                if(targetReached != m_BodyGo.activeSelf)
                    m_BodyGo.SetActive(targetReached);
                yield return new WaitForSeconds(1);
            }
        }

        private void OnPopupClose(string key)
        {
            // Any running poll is stopped first, so only one loop runs after the popup closes.
            if(key == "DailyBonus" && m_TimerData != null)
            {
                //走到这里 说明引导结束
                if (WaitDailyBonusCoroutine != null) StopCoroutine(WaitDailyBonusCoroutine);
                WaitDailyBonusCoroutine = StartCoroutine(WaitDailyBonus());
            }
        }
    }
}
