/*
 * Drives the map's star progress bar for the current role. Init reads the cached and maximum star
 * counts and writes them to the label and fill. When the Dancepack has been bought, Init forces
 * the cache to full and saves it. Each star-add signal spawns a particle, plays a sound, bumps the
 * star icon, raises the count by one up to the maximum, saves it and tweens the fill. When the
 * fill reaches full, the bar dispatches the star-full signal and shows the full effect. On
 * listener removal, stars still queued per role are folded into each role's cache.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using UnityEngine.UI;
using ZenmeNia;
using TabTale;

namespace Game
{
    public class GameMapProgressBarControl : GameView
    {
        [SerializeField]
        private Text progressNum;
        [SerializeField]
        public GameObject fullEffect;
        [SerializeField]
        private GameObject m_StarObject;
        [SerializeField]
        private Image ProgressMainImage;
        private float mCacheStarCount;
        private float mMaxStar;

        [Inject]
        public GameGlobalData globalData { get; set; }

        [Inject]
        public TallenorStoreUpdateStateSignal updateStoreStateSingal{ get; set;}

        protected override void AddListeners()
        {
            base.AddListeners();
            updateStoreStateSingal.AddListener(Init);
            TallenorSignals.MapCacheStarAddSignal.AddListener(OnCacheStarAdd);
        }

        protected override void RemoveListeners()
        {
            // Folds pending stars into both roles' caches before detaching, so stars earned but
            // not yet counted are saved.
            NewStarUpdate();
            updateStoreStateSingal.RemoveListener(Init);
            TallenorSignals.MapCacheStarAddSignal.RemoveListener(OnCacheStarAdd);
            base.RemoveListeners();
        }

        private void Start()
        {
            Init();
        }

        void Init()
        {
            mMaxStar = globalData.getMaxStar;
            mCacheStarCount = globalData.curRoleInfos.cacheStarNum;
            // The purchase overrides progress: the cache is set to the maximum and saved, which
            // also fills the bar at once.
            if (TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Dancepack)) {
                mCacheStarCount = mMaxStar;
                globalData.curRoleInfos.cacheStarNum = globalData.getMaxStar;
                globalData.SaveRoleInfos();
            }
            progressNum.text = string.Format("{0}/{1}", mCacheStarCount, mMaxStar);
            ProgressMainImage.fillAmount = mCacheStarCount / mMaxStar;
        }

        void OnCacheStarAdd()
        {
            TallenorLoad.InstantiateOrCreate("Particle_Star_ProcessBar", m_StarObject.transform, TallenorLoad.TransStayOption.Non);
            TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop, false);
            // The scale bounce only starts if no tween is running on the star icon, so rapid
            // signals don't stack bounces.
            if (!LeanTween.isTweening(m_StarObject))
            {
                LeanTween.scale(m_StarObject, Vector3.one*1.3f, 0.5f).setLoopPingPong().setRepeat(2);
            }

            // Stops here once the bar is full, unless the maximum is 1. For example, with a
            // maximum of 1 and a count of 1, the count goes to 2, is clamped back to 1, and the
            // full signal fires again.
            if (mCacheStarCount >= globalData.getMaxStar && globalData.getMaxStar != 1) return;
            // Cancels any fill tween still running so the new tween starts from the current fill
            // amount.
            LeanTween.cancel(ProgressMainImage.gameObject);
            mCacheStarCount++;
            if (mCacheStarCount >= globalData.getMaxStar)
            {
                mCacheStarCount = globalData.getMaxStar;
            }
            globalData.curRoleInfos.cacheStarNum = (int)mCacheStarCount;
            globalData.SaveRoleInfos();
            progressNum.text = string.Format("{0}/{1}", mCacheStarCount, mMaxStar);
            float tStart = ProgressMainImage.fillAmount;
            float tEnd = (mCacheStarCount / mMaxStar);
            // The duration is proportional to the fill change; for example, going from 0.3 to 0.4
            // takes 0.03 s.
            float tTime = (tEnd-tStart)*0.3f;
            LeanTween.value(ProgressMainImage.gameObject, tStart, tEnd, tTime).setOnUpdate((float value) =>{
                ProgressMainImage.fillAmount = value;
            }).onComplete = ()=>{
                // This reads the saved cache rather than the local count, so the full signal and
                // the effect fire only after the value was stored.
                if (globalData.curRoleInfos.cacheStarNum >= globalData.getMaxStar)
                {
                    TallenorSignals.MapCacheStarFullSignal.Dispatch();
                    LightEnable(true);
                }
            };
        }

		public void LightEnable(bool pState)
		{
			// The effect turns on only when it is asked for and the local count has reached the
			// maximum; anything else hides it.
			if (pState && mCacheStarCount >= globalData.getMaxStar)
            {
                fullEffect.SetActive(true);
            }
            else
            {
                fullEffect.SetActive(false);
            }
		}

        void NewStarUpdate()
        {
            // 计算累积数据
            GameRoleDB BalletDB = globalData.roleInfos(GameRoleID.Ballet);
            GameRoleDB HiPHopDB = globalData.roleInfos(GameRoleID.HipHop);

            // Sums the starcount of every queued entry, clears the queue, and adds the sum capped
            // at the maximum. For example, entries of 2 and 3 on a cache of 8 with a maximum of 10
            // give 10.
            if (BalletDB.hadNewStarList.Count > 0)
            {
                int tStar = 0;
                BalletDB.hadNewStarList.ForEach(sceneStar =>
                {
                    tStar += sceneStar.starcount;
                });
                // 计算
                BalletDB.hadNewStarList.Clear();
                BalletDB.cacheStarNum += tStar;
                BalletDB.cacheStarNum = Mathf.Min(BalletDB.cacheStarNum, globalData.getMaxStar);
            }
            if (HiPHopDB.hadNewStarList.Count > 0)
            {
                int tStar = 0;
                HiPHopDB.hadNewStarList.ForEach(sceneStar =>
                {
                    tStar += sceneStar.starcount;
                });
                // 计算
                HiPHopDB.hadNewStarList.Clear();
                HiPHopDB.cacheStarNum += tStar;
                HiPHopDB.cacheStarNum = Mathf.Min(HiPHopDB.cacheStarNum, globalData.getMaxStar);
            }
            // Saves both roles even when neither queue had entries.
            globalData.SaveRoleInfos();
        }


    }
}
