/*
 * Shows the 100-row ranking popup and animates the player's move from the rank saved at the last
 * viewing (cacheLevel) to the current level. Touch input is off from Awake until the move
 * finishes, or until Clean runs. After the show animation, UpdateUI builds the rows over several
 * frames, the grid scrolls to the current level, and on a rank change the player's row slides to
 * its new place and is reinserted, after which every row renumbers itself, cacheLevel is saved and
 * guide talks may play. Analytics duration events bracket the popup's lifetime.
 */
using System;
using UnityEngine;
using ZenmeNia;
using System.Collections;
using TabTale;
using System.Collections.Generic;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Game
{
    public class GameRankPopup : GameGenericPopupBase
    {
        const string flurryEventName = "Rank";

        [SerializeField]
        private GameObject m_ItemPrefabs;
        [SerializeField]
        private GridLayoutGroup m_Grid;
        [SerializeField]
        private GameObject m_EffectParent;
        [SerializeField]
        private GameObject m_Loading;
        [SerializeField]
        private GameObject m_TopPosition;
        [SerializeField]
        private GameObject m_BottomPosition;

        private int mCurRoleIndex;
        private GameRankItemView mCurRankView;
        [Inject]
        public GameGlobalData globalData { get; set; }

        private GameRoleDB mRoleDB;

        private List<GameRankItemData> mRankItemDatas;
        private List<GameRankItemView> mRankItemView;
        /// <summary>
        /// These hold the current and last-shown rank, copied from the role in UpdateUI. The
        /// defaults of 99 apply only before that runs.
        /// </summary>
        private int tLevel = 99;
        private int tCacheLevel = 99;

        protected override void Awake()
        {
            base.Awake();
            TallenorMainController.Instance.TouchEnable = false;
        }

        protected override void Init()
        {
            base.Init();
            GameFlurry.Instance.flurryEventName = flurryEventName;

            GameFlurry.Instance.StartEventDuration(flurryEventName);
            GameFlurry.Instance.SceneEntryEvent(flurryEventName);
            GameFlurry.Instance.SendSceneEntry(flurryEventName);
        }
        /// <summary>
        /// A popup closed before the rank move ends (Back) gives touch back too.
        /// </summary>
        protected override void Clean()
        {
            base.Clean();
            TallenorMainController.Instance.TouchEnable = true;
        }

        protected override void RemoveListeners()
        {
            GameFlurry.Instance.flurryEventName = string.Empty;
            GameFlurry.Instance.EndEventDuration(flurryEventName);

            base.RemoveListeners();
        }

        private IEnumerator UpdateUI()
        {
            mRoleDB = globalData.curRoleInfos;
            tLevel = mRoleDB.level;
            tCacheLevel = mRoleDB.cacheLevel;

            mRankItemDatas = new List<GameRankItemData>(mRoleDB.rankData);
            mRankItemDatas.Sort();

            GameRankItemData tRoleItemData = new GameRankItemData();
            tRoleItemData.name = mRoleDB.name;
            tRoleItemData.mainRole = true;
            tRoleItemData.fans = mRoleDB.fans;
            tRoleItemData.headPath = string.Empty;

            // The player is inserted at the old rank so the list first shows the previous
            // standing. For example, cacheLevel 5 puts the player at index 4, which is rank 5
            // before the slide.
            mRankItemDatas.Insert(tCacheLevel - 1, tRoleItemData);

            mRankItemView = new List<GameRankItemView>();

            // Two rows are built per pass, since i also advances inside the body, before one frame
            // is yielded, so 100 rows take 50 frames. mRankItemDatas must hold at least 100
            // entries, which means 99 rivals plus the player.
            for (int i = 0; i < 100; i++)
            {
                GameRankItemView tGameRankItemView = TallenorLoad.InstantiateOrCreate<GameRankItemView>(m_ItemPrefabs, m_Grid.transform, TallenorLoad.TransStayOption.Non);
                tGameRankItemView.InitInfo(i + 1, mRankItemDatas[i]);
                tGameRankItemView.transform.localEulerAngles = new Vector3(0, 0, 6f);
                if (mRankItemDatas[i].mainRole)
                {
                    mCurRankView = tGameRankItemView;
                    mCurRoleIndex = i;
                }
                tGameRankItemView.topObject = m_TopPosition;
                tGameRankItemView.bottomObject = m_BottomPosition;
                mRankItemView.Add(tGameRankItemView);
                i++;


                 tGameRankItemView = TallenorLoad.InstantiateOrCreate<GameRankItemView>(m_ItemPrefabs, m_Grid.transform, TallenorLoad.TransStayOption.Non);
                tGameRankItemView.InitInfo(i + 1, mRankItemDatas[i]);
                tGameRankItemView.transform.localEulerAngles = new Vector3(0, 0, 6f);
                if (mRankItemDatas[i].mainRole)
                {
                    mCurRankView = tGameRankItemView;
                    mCurRoleIndex = i;
                }
                tGameRankItemView.topObject = m_TopPosition;
                tGameRankItemView.bottomObject = m_BottomPosition;
                mRankItemView.Add(tGameRankItemView);
                yield return new WaitForEndOfFrame();
            }

            m_Grid.enabled = true;
            GameCenterData.Instance.SetRankLevelAchievements(globalData.curRoleInfos.level);
            yield return new WaitForEndOfFrame();
        }

        protected override void OnShowFinished()
        {
            StartCoroutine(LoadItem());
        }

        private IEnumerator LoadItem()
        {
            yield return StartCoroutine(UpdateUI());
            // The scroll assumes 59 units per row. Level 10 sets the grid's local Y to 9 × 59 =
            // 531, bringing the current rank into view.
            var tDis = (tLevel - 1) * 59f;
            m_Loading.SetActive(false);
            LeanTween.moveLocalY(m_Grid.gameObject, tDis, 0.5f).setOnComplete(() =>
            {
                // When the rank has not changed there is nothing to slide or save, so only touch
                // input is restored.
                if (tLevel == tCacheLevel)
                {
                    TallenorMainController.Instance.TouchEnable = true;
                    return;
                }
                // The player's row is taken out of the grid so it can slide over the other rows;
                // the grid stops laying out meanwhile, so they keep their places.
                m_Grid.enabled = false;
                // The target is the row currently sitting at the new rank; when moving down it is
                // one child earlier, since the player's row above it has left the grid.
                var mCurParent = mCurRankView.transform.parent;
                mCurRankView.transform.SetParent(mCurParent.parent);
                var tDestItem = mCurParent.GetChild(tLevel > tCacheLevel ? tLevel - 2 : tLevel - 1).GetComponentInChildren<GameRankItemView>();
                LeanTween.moveY(mCurRankView.gameObject, tDestItem.transform.position.y, 0.5f)
                    .setOnComplete(() =>
                {
                    TallenorMainController.Instance.TouchEnable = true;
                    ShowEffect();
                    // Saving cacheLevel only at this point means the next popup starts from the
                    // new rank.
                    mRoleDB.cacheLevel = mRoleDB.level;
                    globalData.SaveRoleInfos();

                    mCurRankView.transform.SetParent(mCurParent);
                    // The row is reinserted at the new rank's zero-based position. For example,
                    // level 3 becomes sibling 2, and the rows after it shift down by one.
                    mCurRankView.transform.SetSiblingIndex(tLevel - 1);
                    m_Grid.enabled = true;

                    // The rows were numbered for their old order, so each one recomputes its
                    // medal, number and stripe from its sibling position.
                    mRankItemView.ForEach(item =>
                    {
                        item.UpdateRankText();
                    });
                    ShowFirstRankStory();
                    ShowForthRankStory();
                });


            });
        }

        private void ShowFirstRankStory()
        {
            // This guide talk plays once per device, only when EnterDanceTime is 1, and the
            // PlayerPrefs key records that it has run.
            if (globalData.recordStateModel.EnterDanceTime == 1 && !PlayerPrefs.HasKey("ShowFirstRankStory"))
            {
				TallenorFlurry.LogEvent("FirstTimeFlow_14_Rank_PopUp");
                PlayerPrefs.SetInt("ShowFirstRankStory", 1);
                TalkGuideControl control = TalkGuideControl.Create();
                control.PlayTalk("guide_first_rankAutoPopup");
            }
        }

        private void ShowForthRankStory()
        {
            if (globalData.recordStateModel.EnterDanceTime == 4 && !PlayerPrefs.HasKey("ShowForthRankStory"))
            {
                PlayerPrefs.SetInt("ShowForthRankStory", 1);
                TalkGuideControl control = TalkGuideControl.Create();
                control.PlayTalk("guide_forth_rankAutoPopup");
            }
        }

        private void ShowEffect()
        {
            // The effect is skipped exactly when ShowForthRankStory is about to play its talk,
            // because ShowEffect runs before that method sets the key.
            if (globalData.recordStateModel.EnterDanceTime == 4 && !PlayerPrefs.HasKey("ShowForthRankStory"))
            {
                return;
            }
            var tEffetPieceList = m_EffectParent.GetComponentsInChildren<ParticleSystem>();
            foreach (var tEffetPiece in tEffetPieceList)
            {
                tEffetPiece.Play();
            }
            TallenorAudio.PlaySound("sound_effect/7.06");
        }
    }
}
