/*
 * Runs one map button that leads into a scene. At Start it looks up its child parts by path, hides
 * them and picks the icon sprite for the current role. The ShowAppearAnim coroutine fills the
 * connecting line, pops in the icon and title, shows a lock on unbought scenes and a star count,
 * then flies newly earned stars to a target and clears them from the saved role data. A click on
 * an unlocked scene stops any hand guide, logs first-time analytics for some scenes and enters the
 * target scene. The file also adds a serializable key/value pair type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZenmeNia;
using System.Collections;
using System.Collections.Generic;
using TabTale;

namespace Game
{

    public class GameSceneEnterBtnControl : GameView
    {
        /// <summary>
        /// Entries are matched by Key against the current role ID in RefreshUI. Every match is
        /// applied, so the last matching entry wins.
        /// </summary>
        [SerializeField]
        private List<SceneEnterSpriteMaping> m_SpriteMaping;

        public TallenorSceneID targetSceneId;

        private GameRoleID mRoleId;

        private Transform mLine;
        private Image mLineImage;

        private Transform mTitle;

        private Transform mIconBtn;
        private Transform mLockBtn;

        private TallenorUINormalButton mClickBtn;

        private Transform mSingleStar;
        private Transform mMulitStar;

        [SerializeField]
        private GameObject m_FlyStarPrefabs;
        [SerializeField]
        private Transform m_FlyStarTargetTrans;

        [Inject]
        public GameGlobalData mGlobalData { get; set; }

        private CCGuideManager m_SceneGuide;

        /// <summary>
        /// The click listener is only added in InitUI at Start, so unregistering before Start finds
        /// mClickBtn null.
        /// </summary>
        protected override void OnUnRegister()
        {
            if(mClickBtn != null)
            {
                mClickBtn.uiButtonClickSignal.RemoveListener(OnButtonClick);
            }
            base.OnUnRegister();
        }

        protected override void Start()
        {
            base.Start();
            Init();
        }

        private void Init()
        {
            InitUI();
            // ResetUI relies on the references InitUI looked up, so this order is required.
            // RefreshUI then reactivates the icon at zero scale.
            ResetUI();
            RefreshUI();
        }

        private void InitUI()
        {
            // The paths line, icon, name_img, icon/star and icon/multistar must exist. icon/lock
            // is optional, as the null checks on mLockBtn show.
            mLine = transform.FindChild("line");
            mLineImage = mLine.GetComponent<Image>();
            mIconBtn = transform.FindChild("icon");
            mClickBtn = mIconBtn.GetComponent<TallenorUINormalButton>();
            mClickBtn.uiButtonClickSignal.AddListener(OnButtonClick);
            mTitle = transform.FindChild("name_img");
            mLockBtn = transform.FindChild("icon/lock");
            mSingleStar = transform.FindChild("icon/star");
            mMulitStar = transform.FindChild("icon/multistar");
        }

        private void ResetUI()
        {
            mLineImage.fillAmount = 0;
            mIconBtn.gameObject.SetActive(false);
            // Zero icon scale and zero title width form the start state that ShowAppearAnim tweens
            // to full size.
            mIconBtn.localScale = new Vector3(0, 0, 0);
            mTitle.localScale = new Vector3(0, 1, 1);
            mSingleStar.gameObject.SetActive(false);
            mMulitStar.gameObject.SetActive(false);
            if (mLockBtn != null)
            {
                mLockBtn.gameObject.SetActive(false);
            }
        }

        private void RefreshUI()
        {
            // The icon becomes active but stays invisible at zero scale until the appear tween
            // grows it.
            mIconBtn.transform.localScale = Vector3.zero;
            mIconBtn.gameObject.SetActive(true);
            mRoleId = mGlobalData.recordStateModel.CurrentRoleID;


            m_SpriteMaping.ForEach(t =>
                {
                    if (t.Key == mGlobalData.recordStateModel.CurrentRoleID)
                    {
                        Image tImg = mIconBtn.GetComponent<Image>();
                        tImg.sprite = t.Value;
                        tImg.SetNativeSize();
                    }
                });

        }

        public void SetComponentColor(Color color)
        {
            mLineImage.color = color;
            mTitle.GetComponent<Image>().color = color;
            mIconBtn.GetComponent<Image>().color = color;
        }

        public IEnumerator ShowAppearAnim()
        {
            RefreshUI();

            mLine.gameObject.SetActive(true);
            mLineImage.fillAmount = 0;
            LeanTween.value(mLine.gameObject, (value) =>
            {
                // The value is clamped because it feeds fillAmount, which expects a value from 0
                // to 1.
                value = Mathf.Clamp01(value);
                mLineImage.fillAmount = value;
            }, 0f, 1f, 0.15f);
            // The icon pop starts 0.1 s into the 0.15 s line fill, so the two animations overlap
            // slightly.
            yield return new WaitForSeconds(0.1f);
            LeanTween.scale(mIconBtn.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
            {
                // The star flight begins only after the icon has finished scaling in.
                StartCoroutine(FlyStar());
            });
            LeanTween.scaleX(mTitle.gameObject, 1, 0.1f);
            SetLock();
            ShowStarUI();
        }

        public IEnumerator HideAppearAnim()
        {
            ResetUI();
            yield break;
        }

        /// <summary>
        /// Ignores clicks from any other button that shares the signal, and on a locked scene.
        /// </summary>
        private void OnButtonClick(TallenorUINormalButton pBtn)
        {
            if (mClickBtn != pBtn || mGlobalData.IsSceneLock(targetSceneId))
            {
                return;
            }
            StopGuide();
            switch (targetSceneId)
            {
                case TallenorSceneID.Dressup:
                    if (GuideData.GetGuideEnable("guide_dressup"))
                        TallenorFlurry.LogEvent("FirstTimeFlow_4_Enter_DU");
                    break;
                case TallenorSceneID.Photo:
                    break;
                case TallenorSceneID.Clinic:
                    break;
                case TallenorSceneID.Makeup:
                    break;
                case TallenorSceneID.Spa:
                    break;
                case TallenorSceneID.GYM:
                    break;
                case TallenorSceneID.SkateShop:
                    if (GuideData.GetGuideEnable("guide_skatestore"))
                        TallenorFlurry.LogEvent("FirstTimeFlow_15_Enter_Store");
                    break;
                default:
                    break;
            }
            // This is set before EnterScene, so the entry source is already recorded when the new
            // scene starts.
            GameFlurry.m_SpecialSceneEntryFrom = SceneEntryFrom.From_Map_Click;
            TallenorMainController.EnterScene(targetSceneId);
        }

        #region 场地按钮锁
        private void SetLock()
        {
            if (mLockBtn != null)
            {
                // The lock is hidden first and shown only for Spa, Photo or Clinic when their
                // store item is unpurchased. Other scenes never show it here, although IsSceneLock
                // may still block their clicks.
                mLockBtn.gameObject.SetActive(false);
                // 未购买则显示锁
                switch (targetSceneId)
                {
                    case TallenorSceneID.Spa:
                        if (!TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.SPA))
                        {
                            mLockBtn.gameObject.SetActive(true);
                        }
                        break;
                    case TallenorSceneID.Photo:
                        if (!TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Photobooth))
                        {
                            mLockBtn.gameObject.SetActive(true);
                        }
                        break;
                    case TallenorSceneID.Clinic:
                        if (!TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Doctor))
                        {
                            mLockBtn.gameObject.SetActive(true);
                        }
                        break;
                }
            }
        }
        #endregion

        #region 显示星星UI数量

        private void ShowStarUI()
        {
            var tStarNum = mGlobalData.curRoleInfos.GetSceneStar(targetSceneId);

            // One star shows the single mark, and two or more add the multi mark as well. Zero
            // shows neither.
            if (tStarNum == 1)
            {
                mSingleStar.gameObject.SetActive(true);
            }
            else if (tStarNum > 1)
            {
                mSingleStar.gameObject.SetActive(true);
                mMulitStar.gameObject.SetActive(true);
            }
        }

        #endregion
        private IEnumerator FlyStar()
        {
            SceneStar tNewSceneStar = mGlobalData.curRoleInfos.hadNewStarList.Find(match => match.sceneid == targetSceneId);
            if (tNewSceneStar == null)
            {
                yield break;
            }

            // One star is launched per newly earned star, 0.1 s apart. Each star dispatches
            // MapCacheStarAddSignal when it arrives and is then destroyed.
            for (int i = 0; i < tNewSceneStar.starcount; i++)
            {
                GameObject tFlyStar = TallenorLoad.Instantiate(m_FlyStarPrefabs, mSingleStar, TallenorLoad.TransStayOption.Non);
                TallenorAudio.PlaySound(TallenorAudioID.Button_Click_05);
                LeanTween.move(tFlyStar, m_FlyStarTargetTrans.position, 1f).setOnComplete(() =>
                {
                    TallenorSignals.MapCacheStarAddSignal.Dispatch();
                    Destroy(tFlyStar);
                });
                yield return new WaitForSeconds(0.1f);
            }
            // The 1.2 s wait outlasts the last 1 s flight. With 3 stars, the last one launches at
            // 0.2 s and lands at 1.2 s, while removal happens at 1.5 s.
            yield return new WaitForSeconds(1.2f);
            // Removing this scene's entries keeps the same stars from flying again on the next
            // appear.
            mGlobalData.curRoleInfos.hadNewStarList.RemoveAll(match => match.sceneid == targetSceneId);
            mGlobalData.SaveRoleInfos();
        }

        public void PlayGuide()
        {
            // Each call creates a new guide, and StopGuide destroys only the most recent one
            // stored.
            m_SceneGuide = CCGuideManager.Create(transform);
            m_SceneGuide.ShowHandClick(mClickBtn.transform.position);
        }

        public void StopGuide()
        {
            if (m_SceneGuide != null)
            {
                Destroy(m_SceneGuide.gameObject);
            }
        }

        public void SetSceneButtonEnable(bool enable)
        {
            mClickBtn.enabled = enable;
        }

        /// <summary>
        /// Greys every Image and Text under the button. Texts with an outline also get it disabled
        /// and given a half-transparent grey colour.
        /// </summary>
        public void SetDark()
        {
            Image[] tImages = GetComponentsInChildren<Image>();
            foreach (Image tImage in tImages)
            {
                tImage.color = Color.gray;
            }

            Text[] tTexts = GetComponentsInChildren<Text>();

            foreach (Text tText in tTexts)
            {
                tText.color = Color.gray;
                Outline tOutline = tText.transform.GetComponent<Outline>();
                if (tOutline != null)
                {
                    tOutline.enabled = false;
                    Color tColor = Color.gray;
                    tColor.a = 0.5f;
                    tOutline.effectColor = tColor;
                }
            }
        }
    }

    /// <summary>
    /// A key/value pair that Unity can serialize in the inspector. Both values are read-only from
    /// code.
    /// </summary>
    [System.Serializable]
    public class SerializableMapping<T, V>
    {
        [SerializeField]
        private T key;
        [SerializeField]
        private V value;

        public T Key { get { return this.key; } }
        public V Value { get { return this.value; } }
    }
}
