/*
 * Draws and drives one row of the full ranking list, and also declares a signal type for row video
 * clicks. InitInfo fills the rank, medal, name, fans and head image, stripes the background by
 * sibling position and decides whether the video button shows. PlayVideo picks the replay JSON,
 * either the player's latest recording or a rival's entry in BalletRankVideoList, and opens it
 * after a short loading delay. UpdateRankText re-derives the rank after rows are reordered, and
 * LateUpdate hides the row's content outside the band between topObject and bottomObject.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;
using TabTale;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Game
{
    public class RankIemVideoClickSignal : Signal<int, bool>
    {
    }

    public class GameRankItemView : GameView
    {
        [SerializeField]
        private Image m_BgImage;

        [SerializeField]
        private Image m_MainRoleBgImage;
        [SerializeField]
        private Text m_RankNum;
        [SerializeField]
        private Image m_Head;
        [SerializeField]
        private Text m_NPCName;
        [SerializeField]
        private Text m_Fans;

        [SerializeField]
        private GameObject m_first;

        [SerializeField]
        private GameObject m_second;

        [SerializeField]
        private GameObject m_third;
        [SerializeField]
        private TallenorUINormalButton m_videoBtn;

        [SerializeField]
        private TallenorUINormalButton m_NameBtn;

        /// <summary>
        /// LateUpdate toggles this object rather than the row itself. If the row's own object were
        /// deactivated, its LateUpdate would stop running and the row could never reappear.
        /// </summary>
        [SerializeField]
        public GameObject m_Item;

        /// <summary>
        /// These are world-space Y bounds assigned by the popup. While either one is null,
        /// LateUpdate leaves m_Item as it is.
        /// </summary>
        public GameObject topObject { get; set; }
        public GameObject bottomObject { get; set; }

        private GameRankItemData mRankItemData;
        private int mIndex;

        [Inject]
        public GameVideoRecordModel recordVideoModel { get; set; }

        [Inject]
        public GameGlobalData gameGlobal{get;set;}

        protected override void AddListeners()
        {
            base.AddListeners();
            m_videoBtn.uiButtonClickSignal.AddListener(PlayVideo);
        }

        protected override void RemoveListeners()
        {
            m_videoBtn.uiButtonClickSignal.RemoveListener(PlayVideo);
            base.RemoveListeners();
        }


        public void InitInfo(int pIndex, GameRankItemData pData)
        {
            if (pData.mainRole)
            {
                m_MainRoleBgImage.gameObject.SetActive(true);
            }

            // Odd sibling index means even rank and a clear background, matching UpdateRankText's
            // rank-based rule. For example, the second row has index 1 and rank 2, and both rules
            // give clear.
            if (transform.GetSiblingIndex() % 2 == 1)
            {
                m_BgImage.color = Color.clear;
            }
            else
            {
                m_BgImage.color = new Color(1, 1, 1, 1);
            }

            mRankItemData = pData;
            m_RankNum.text = pIndex.ToString();
            if (pData.mainRole)
            {
                // The player's head reuses the avatar from the info-bar control found in the
                // scene. If no such control exists, the head keeps the prefab's image.
                CharacterInfoBarHeadImageControl tControl = FindObjectOfType<CharacterInfoBarHeadImageControl>();
                if (tControl != null)
                {
                    tControl.SetSmallAvatarImage(m_Head);
                
                    #region 重置名字位置
                    m_Head.transform.localPosition = new Vector3(-24, 6, 0);
                    m_Head.transform.FindChild("name").localPosition = new Vector3(50, -6, 0);
                    #endregion
                }
            }
            else
            {
                // Only the name button component is destroyed on rival rows. A rival with an empty
                // headPath keeps the prefab's head sprite.
                Destroy(m_NameBtn);
                if (!string.IsNullOrEmpty(pData.headPath))
                {
                    TallenorSprite.SetSpriteWithRealPath(m_Head, pData.headPath, false);
                }
            }
            m_NPCName.text = pData.name;
            m_Fans.text = pData.fans.ToString();


            // The number is hidden first and re-enabled only for ranks above 3, where no medal
            // stands in for it.
            m_RankNum.enabled = false;
            if (pIndex == 1)
            {
                m_first.SetActive(true);
            }
            else if (pIndex == 2)
            {
                m_second.SetActive(true);
            }
            else if (pIndex == 3)
            {
                m_third.SetActive(true);
            }
            else
            {
                m_RankNum.enabled = true;
            }
            mIndex = pIndex - 1;

            if (mRankItemData.mainRole)
            {
                // The player's row offers a video only if the model accepts the latest recording,
                // while rival rows always offer one.
                bool tResult = recordVideoModel.CaneShowVideo(recordVideoModel.GetLatestPlayerVideoData);
                m_videoBtn.gameObject.SetActive(tResult);
            }
            else
            {
                m_videoBtn.gameObject.SetActive(true);
            }

        }



        public void PlayVideo(TallenorUINormalButton pBtn)
        {
            if (pBtn == m_videoBtn)
            {
                Debug.LogError(string.Format("{0}:播放视频", mRankItemData.name));
                string pVideoJson = string.Empty;
                if (mRankItemData.mainRole)
                {
                    pVideoJson = recordVideoModel.GetLatestPlayerVideoJson;
                }
                else
                {
                    int tIndex = -1;
                    // A rival's replay is found by matching its name against
                    // GameRoleDB.GamePlayersName and using that index. With no match, the row's
                    // zero-based rank is used instead; for example, rank 7 reads entry 6.
                    for (int i = 0; i < GameRoleDB.GamePlayersName.Length; i++)
                    {
                        if (GameRoleDB.GamePlayersName[i] == mRankItemData.name){

                            tIndex = i;
                            break;
                        }
                    }
                    if (tIndex != -1)
                    {
                        Debug.LogError("tIndex 111" + tIndex);
                        pVideoJson = recordVideoModel.BalletRankVideoList[tIndex];
                    }
                    else
                    {
                        Debug.LogError("tIndex 222" + tIndex);
                        pVideoJson = recordVideoModel.BalletRankVideoList[mIndex];
                    }
                }

                TallenorLoadingControl.ShowLoadingUI();
                // This value tween has no update callback and acts only as a 0.2 s delay between
                // showing the loading UI and opening the video popup.
                LeanTween.value(gameObject, 0f, 1f, 0.2f).setOnComplete(() =>
                {
                    recordVideoModel.ShowVideoPopup(pVideoJson);
                });
            }
        }

        /// <summary>
        /// Re-derives the rank from the sibling position after rows are reordered; earlier medals
        /// and the number are turned off first.
        /// </summary>
        public void UpdateRankText()
        {
            var tIndex = transform.GetSiblingIndex() + 1;
            m_first.SetActive(false);
            m_second.SetActive(false);
            m_third.SetActive(false);
            m_RankNum.enabled = false;
            if (tIndex == 1)
            {
                m_first.SetActive(true);
            }
            else if (tIndex == 2)
            {
                m_second.SetActive(true);
            }
            else if (tIndex == 3)
            {
                m_third.SetActive(true);
            }
            else
            {
                m_RankNum.enabled = true;
                m_RankNum.text = tIndex.ToString();
            }

            // Odd ranks get a white background and even ranks a clear one; for example, rank 4 is
            // clear.
            if (tIndex % 2 == 0)
            {
                m_BgImage.color = Color.clear;
            }
            else
            {
                m_BgImage.color = new Color(1, 1, 1, 1);
            }
        }

        private void LateUpdate()
        {
            if (topObject != null && bottomObject != null)
            {
                var tTopY = topObject.transform.position.y;
                var tBottomY = bottomObject.transform.position.y;
                var tObjY = m_Item.transform.position.y;
                // The comparison is strict, so a row exactly level with either marker is hidden.
                // This check runs every frame, so rows show and hide as the grid scrolls.
                if (tObjY > tBottomY && tObjY < tTopY)
                {
                    m_Item.SetActive(true);
                }
                else
                {
                    m_Item.SetActive(false);
                }
            }
        }
    }
}
