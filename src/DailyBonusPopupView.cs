/*
 * Runs the daily bonus popup. On start it rebuilds the shared reward tables in DailyBonusData and
 * settles the current day, resetting to day 1 after a two-day lapse or once day 5 is passed. It
 * then either lets the player pick a gift box or polls each frame until the gift becomes
 * available. A pick records the time, signals the progress badges, and offers a rewarded ad for
 * another pick or a done button. Closing reveals or auto-opens the remaining boxes, then tweens
 * the panel back to its anchor. Main-controller touch is disabled during each scripted sequence.
 */
using ZenmeNia;
using Game;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPopupView : TallenorGenericPopupBase {
    private GameObject mainPanel;

    [SerializeField]
    private GameObject mHelpTextPanel;

    [SerializeField]
    private Text mHelpText;

    [SerializeField]
    private TallenorUITweenScaleButton mShowRvButton;

    [SerializeField]
    private TallenorUITweenScaleButton mHaveDoneButton;

    [SerializeField]
    private GameObject mOpenAllBoxButton;

    [SerializeField]
    private List<DailyRewardItemView> giftItems;

    [SerializeField]
    private Transform CoinMoveTarget;

    [SerializeField]
    private GameObject closeBtn;

    [SerializeField]
    private Transform AnchorObj;

    [SerializeField]
    public GameObject guideHandObj;

    /// <summary>
    /// Reads the singleton on every access, so every write below goes to shared state that other
    /// users of DailyBonusData also see.
    /// </summary>
    public DailyBonusData gameData { get { return DailyBonusData.Instance; } }

    /// <summary>
    /// Set on the first box click and never cleared here, so only the first pick records the time
    /// and dispatches the day-complete signal; picks made after a rewarded ad skip that block.
    /// </summary>
    private bool haveSelectGift = false;
    /// <summary>
    /// Sent as the key of the rewarded-ad request and compared with the key of each result, so only
    /// results for this request re-enable the boxes.
    /// </summary>
    private string m_RVKey = "Open another For Free";
    private Coroutine GiftAnimCoroutine;
    private Coroutine GuideAnimCoroutine;

    private bool IsRvReady;
    /// <summary>
    /// True between a pick and either a successful ad or the done flow; InitRv refreshes the help
    /// text and ad button only while it is set.
    /// </summary>
    private bool AfterSelectGift;
    /// <summary>
    /// Set only when the day is 5 or more and the gift is available; it makes the close button
    /// auto-open every box instead of just revealing them.
    /// </summary>
    private bool canOpenAll;

    /// <summary>
    /// Snapshot of the day taken in InitGiftItems, used for analytics and for the badge completion
    /// signal.
    /// </summary>
    private int curDailyBonusProgress;
    private bool m_InGuide;
    private List<GameObject> recordCoin = null;
    /// <summary>
    /// Blocks ShowRV from sending a second ad request while one is pending; cleared when the result
    /// arrives.
    /// </summary>
    private bool rvIsShow;
    /// <summary>
    /// Counts ad clicks during this showing of the popup and is reported with each click event.
    /// </summary>
    private int ClickRvCount = 0;
    private bool haveRecord = false;

    [Inject]
    public GameGlobalData GlobalData { get; set; }

    [Inject]
    public UpdateRvStatusSignal refreshRvSignal { get; set; }

    [Inject]
    public RequestRewardedAdsSignal requestRvSignal { get; set; }

    [Inject]
    public RewardedAdResultSignal rewardAdResultSignal { get; set; }

    [Inject]
    public GoldUpdateSignal mGoldUpdateSignal { get; set; }

    [Inject]
    public DailyProgressSignal mDailyProgressSignal { get; set; }

    [Inject]
    public DailyProgressStateUpdateSignal mDailyProgressStateUpdateSignal { get; set; }

    [Inject]
    public ControlRewardItem mControlRewardItem { get; set; }

    [Inject]
    public GenerCoinGroundSignal generCoinGroundSignal { get; set; }

    [Inject]
    public TallenorGlobalRecordModel GlobalRecordModel { get; set; }

    public static DailyBonusPopupView Create()
    {
        return TallenorMainController.ShowPopup<DailyBonusPopupView>("DailyBonusPopup", TabTale.IModalMaskType.NonMasked, TallenorAudioID.None);
    }

    protected override void Start()
    {
        // Read first because InitGiftItems, the close button and the first-time logging all depend
        // on it.
        m_InGuide = GuideData.GetGuideEnable("guide_dailybonus");
        InitItemRate();
        base.Start();
        InitGiftItems();
        guideHandObj.SetActive(false);
        // During the guide the player cannot close without picking; OnBackButtonPress blocks the
        // back button too.
        closeBtn.SetActive(!m_InGuide);
        if (m_InGuide)
            TallenorFlurry.LogEvent("FirstTimeFlow_18a_Daily_Reward_Opened");
    }

    /// <summary>
    /// Runs from the open tween's completion, so the box and hand animations start only once the
    /// panel is fully scaled in.
    /// </summary>
    protected void Onshow()
    {
        ShowGiftAnim();
        ShowGuideClickAnim();
    }

    /// <summary>
    /// Rebuilds the rate list as six Gold entries followed by two Dress entries, so Gold fills 6 of
    /// the 8 slots. It copies the coin reward table so later edits to the temp list leave the
    /// source list untouched. On day 5 without a two-day lapse, the end-of-cycle coin table is used
    /// instead.
    /// </summary>
    private void InitItemRate() {
        gameData.dailyRewardRate = null;
        gameData.dailyRewardRate = new List<DailyRewardType>();

        for (int i = 0; i < 6; i++) {
            gameData.dailyRewardRate.Add(DailyRewardType.Gold);
        }
        for (int i = 0; i < 2; i++) {
            gameData.dailyRewardRate.Add(DailyRewardType.Dress);
        }

        gameData.CoinDatasTemp = null;
        gameData.CoinDatasTemp = new List<DailyRewardItemData>(gameData.AllRewardItemDatas_Coin);
        if (gameData.CurDailyProgress == 5 && !gameData.LevelGameOverTwoDays) {
            gameData.CoinDatasTemp = new List<DailyRewardItemData>(gameData.AllRewardItemDatas_Coin_End);
        }
    }

    private void ShowGuideClickAnim() {
        guideHandObj.SetActive(false);
        GuideAnimCoroutine = StartCoroutine(GuideClickAnim());
    }

    /// <summary>
    /// Waits 3 seconds, then loops the guide hand along a spline over every box until a box is
    /// clicked.
    /// </summary>
    private IEnumerator GuideClickAnim() {
        yield return new WaitForSeconds(3f);
        guideHandObj.SetActive(true);
        guideHandObj.transform.position = giftItems[0].transform.position;
        List<Vector3> path = new List<Vector3>();
        path.Add(giftItems[0].transform.position);
        foreach (var item in giftItems) {
            path.Add(item.transform.position);
        }
        // The first box is added before and twice after all box positions, so boxes A, B and C
        // give the path A, A, B, C, A, A. The repeated ends serve as LeanTween's outer spline
        // control points, so the hand starts and ends on box A.
        path.Add(giftItems[0].transform.position);
        path.Add(giftItems[0].transform.position);
        // Duration is 0.4 seconds per box, so 5 boxes give a 2-second loop; setLoopClamp restarts
        // from the beginning each cycle.
        LeanTween.moveSpline(guideHandObj, path.ToArray(), giftItems.Count * 0.4f).setLoopClamp();
    }

    protected override void OnRegister()
    {
        base.OnRegister();
        // ShowPopup and CloseAnim both tween this child, so it must be named "BackGround".
        mainPanel = transform.FindChild("BackGround").gameObject;
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        // InitRv re-checks the ad button whenever ad status changes, and GenerCoinReward spawns
        // coin flights; RemoveListeners drops both handlers.
        refreshRvSignal.AddListener(InitRv);
        generCoinGroundSignal.AddListener(GenerCoinReward);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        refreshRvSignal.RemoveListener(InitRv);
        generCoinGroundSignal.RemoveListener(GenerCoinReward);
    }

    protected override void OnUnRegister()
    {
        mGoldUpdateSignal.Dispatch(0, true);
        // Clears the shared rate list; InitItemRate rebuilds it on the next Start.
        gameData.dailyRewardRate = null;
        base.OnUnRegister();
    }

    protected override void OnButtonClickWithButtonName(string buttonName)
    {
        switch (buttonName)
        {
            case "OpenAllItem":
                OpenAllItems();
                break;
            case "HaveDone":
                ShowOtherGift();
                break;
            case "MoreAward":
                ShowRV();
                break;
            default:
                base.OnButtonClickWithButtonName(buttonName);
                break;
        }
    }

    /// <summary>
    /// Looks up the localized text and sizes the panel at 22 units per character, so a 12-character
    /// string gives a width of 264.
    /// </summary>
    void UpdateHelpText(string content,float length)
    {
        string text = GameLocalization.Get(content);
        mHelpText.text = text;

        int strLength = text.Length;

        mHelpTextPanel.GetComponent<RectTransform>().SetWidth(strLength * 22);
    }
    #region private function

    /// <summary>
    /// Box buttons are disabled before the sequence so no click can interleave with the automatic
    /// opening.
    /// </summary>
    private void OpenAllItems()
    {
        foreach (DailyRewardItemView item in giftItems)
        {
            item.ButtonEnable = false;
        }
        StartCoroutine(OpenItemAnim());
    }

    /// <summary>
    /// Each box's OpenAuto returns the seconds to wait before the next box, so boxes open one after
    /// another. Touch comes back after the last box, and the popup closes 1.5 seconds later.
    /// </summary>
    private IEnumerator OpenItemAnim()
    {
        UpdateHelpText("txt_dailybonus_cometomorrow", 350);
        m_MainController.TouchEnable = false;
        foreach (DailyRewardItemView item in giftItems)
        {
            yield return new WaitForSeconds(item.OpenAuto());
        }
        m_MainController.TouchEnable = true;
        yield return new WaitForSeconds(1.5f);
        CloseAnim();
    }

    private void InitGiftItems()
    {
        // A two-day lapse restarts the cycle at day 1 and resets the stored time before anything
        // reads the day.
        if (gameData.LevelGameOverTwoDays)
        {
            gameData.CurDailyProgress = 1;
            gameData.ResetTime();  
        }

        //重置
        if (gameData.CurDailyProgress > 5 && gameData.DailyGiftAvailable)
        {
            // Past day 5 with a gift available, the previous cycle is finished and today becomes
            // day 1 again. If the gift is not yet available, the day is left as it is.
            gameData.CurDailyProgress = 1;
        }

        // The progress badges colour themselves from this day and availability, so this must
        // follow both resets.
        mDailyProgressSignal.Dispatch(gameData.CurDailyProgress, gameData.DailyGiftAvailable);

        // On day 5 or later the open-all button appears, and closing after a pick auto-opens every
        // box.
        if (gameData.CurDailyProgress >= 5 && gameData.DailyGiftAvailable)
        {
            mOpenAllBoxButton.SetActive(true);
            canOpenAll = true;
        }

        curDailyBonusProgress = gameData.CurDailyProgress;
        if (giftItems == null)
            return;
        foreach (DailyRewardItemView item in giftItems)
        {
            // Assignment replaces any earlier handler, so the re-run from waitforUnlock leaves
            // each box with exactly one click handler.
            item.OnButtonClick = OnGiftButtonClick;
            item.ButtonEnable = true;
        }
        // When the gift is unavailable the boxes are disabled, and a coroutine polls each frame
        // until the gift becomes available, then reruns this method to show the pickable state.
        if (!gameData.DailyGiftAvailable)
        {
            mControlRewardItem.Dispatch(false);
            UpdateHelpText("txt_dailybonus_cometomorrow", 350);
            StartCoroutine(waitforUnlock());
            TallenorFlurry.LogEvent("Daily_Bonus_Unavailable_Impression");
        }
        else
        {
            UpdateHelpText("txt_dailybonus_pickgift", 200);
            mControlRewardItem.Dispatch(true);
            // Impression events are logged only outside the guide; the guide logs its own flow
            // event in Start.
            if (!m_InGuide)
            {
                 Dictionary<string , object> m_dic = new Dictionary<string, object>();
                m_dic.Add("Day", curDailyBonusProgress);
                m_dic.Add("Game_Duration", GlobalRecordModel.GameDuration);
                m_dic.Add("Session_Number", GlobalRecordModel.SessionNumber);
                TallenorFlurry.LogEvent("Daily_Bonus_Impression", m_dic);
                TallenorFlurry.LogEvent(string.Format("Daily_<{0}>_Bonus_Impression", curDailyBonusProgress));
            }
        }
        // Lets recorAchievements record once for this showing.
        haveRecord = false;
    }

    IEnumerator waitforUnlock()
    {
        while (!gameData.DailyGiftAvailable )
        {
            yield return new WaitForEndOfFrame();
        }
        InitGiftItems();
    }

    /// <summary>
    /// Click handler for every box; it can run again for each extra pick earned through a rewarded
    /// ad.
    /// </summary>
    private void OnGiftButtonClick()
    {
        if (!haveSelectGift)
        {
            haveSelectGift = true;
            gameData.RecordTime();
            mDailyProgressStateUpdateSignal.Dispatch(curDailyBonusProgress);
            if (m_InGuide)
            {
                TallenorFlurry.LogEvent("FirstTimeFlow_18b_Daily_Reward_Collected");
                // In the guide the popup closes itself 2.5 seconds after the pick, and the guide
                // is marked finished.
                StartCoroutine(OnFirshSlectItem());
                GuideData.SetGuideFinished("guide_dailybonus");
            }
            recorAchievements();
        }
        if (!m_InGuide)
        {
            Dictionary<string, object> m_dic = new Dictionary<string, object>();
            m_dic.Add("Game_Duration", GlobalRecordModel.GameDuration);
            m_dic.Add("Session_Number", GlobalRecordModel.SessionNumber);
            TallenorFlurry.LogEvent(string.Format("Day_<{0}>_Bonus_Collected", curDailyBonusProgress), m_dic);
        }

        // Below day 6 the done and ad buttons are offered, further box clicks are disabled, and
        // the idle box animation stops. Otherwise the popup closes once every box is open or set
        // to auto-open.
        if (gameData.CurDailyProgress < 6)
        {
            UpdateButton();
            mControlRewardItem.Dispatch(false);
            if (GiftAnimCoroutine != null)
            {
                StopCoroutine(GiftAnimCoroutine);
                GiftAnimCoroutine = null;
            }
            AfterSelectGift = true;
        }
        else if (AllBoxIsOpen())
        {
            StartCoroutine(OnFirshSlectItem());
        }

        // Any pick ends the guide hand: the coroutine stops, the spline tween is cancelled and the
        // hand is hidden.
        if (GuideAnimCoroutine != null)
        {
            StopCoroutine(GuideAnimCoroutine);
            LeanTween.cancel(guideHandObj);
            guideHandObj.SetActive(false);
            GuideAnimCoroutine = null;
        }

        // With no box left to open, the ad offer is withdrawn.
        if (AllBoxIsOpen())
        {
            HideButton(mShowRvButton);
        }
    }

    private IEnumerator OnFirshSlectItem()
    {
        m_MainController.TouchEnable = false;
        yield return new WaitForSeconds(2.5f);
        m_MainController.TouchEnable = true;
        CloseAnim();
    }

    private void ShowGiftAnim()
    {
        GiftAnimCoroutine = StartCoroutine(GiftAnim());
    }

    /// <summary>
    /// Loops until GiftAnimCoroutine is stopped by a pick. Each box's ShowGiftAnim returns the
    /// seconds to wait before the next box, with a 3-second pause after each full pass.
    /// </summary>
    private IEnumerator GiftAnim()
    {
        while (true)
        {
            foreach (DailyRewardItemView item in giftItems)
            {
                yield return new WaitForSeconds(item.ShowGiftAnim());
            }
            yield return new WaitForSeconds(3f);
        }
    }

    /// <summary>
    /// The done button is hidden during the guide; ad readiness is sampled here before
    /// UpdateHelpText decides on the ad button.
    /// </summary>
    private void UpdateButton()
    {
        if (!m_InGuide)
        {
            ShowButton(mHaveDoneButton);
        }
        UpdateHelpText("txt_dailybonus_pickanothergift", 310);
        IsRvReady = TallenorMainController.AdsControl.RVReady;
        UpdateHelpText();
    }

    /// <summary>
    /// If either store item is bought, every box is open, or the guide is running, it shows the
    /// come-tomorrow text and returns without touching the ad button. Otherwise ad readiness
    /// decides between offering the ad and hiding its button.
    /// </summary>
    private void UpdateHelpText()
    {
        bool IsPSPurchased = false;
        bool IsAdsPurchased = false;
        IsPSPurchased = GlobalData.IsPurchased(TallenorStoreID.AllItems);
        IsAdsPurchased = GlobalData.IsPurchased(TallenorStoreID.NoAds);
        if (IsPSPurchased || IsAdsPurchased || AllBoxIsOpen() || m_InGuide)
        {
            UpdateHelpText("txt_dailybonus_cometomorrow", 350);
            return;
        }
        if (IsRvReady)
        {
            UpdateHelpText("txt_dailybonus_pickanothergift", 310);
            ShowButton(mShowRvButton);

            Dictionary<string, object> m_dic = new Dictionary<string, object>();
            m_dic.Add("Day", curDailyBonusProgress);
            m_dic.Add("Game_Duration", GlobalRecordModel.GameDuration);
            m_dic.Add("Session_Number", GlobalRecordModel.SessionNumber);
            TallenorFlurry.LogEvent("Open_Another_For_Free_Impression", m_dic);
        }
        else
        {
            UpdateHelpText("txt_dailybonus_cometomorrow", 350);
            HideButton(mShowRvButton);
        }
    }

    /// <summary>
    /// Creates the coin group under the popup, then reparents it to the given box at that box's
    /// origin. InitUi credits the coins and starts their flight; each group is kept in recordCoin
    /// so RewardFly can destroy it.
    /// </summary>
    private void GenerCoinReward(Transform parent,int coinNum)
    {
        if (recordCoin == null)
        {
          recordCoin = new List<GameObject>();
        }

        DailyRewardCoinView dailyRewardCoin = TallenorLoad.InstantiateOrCreateInChildren<DailyRewardCoinView>("CoinGround", transform, TallenorLoad.TransStayOption.Non, false);
        dailyRewardCoin.transform.SetParent(parent);
        dailyRewardCoin.transform.localPosition = Vector3.zero;
        dailyRewardCoin.InitUi(CoinMoveTarget, coinNum);
        recordCoin.Add(dailyRewardCoin.gameObject);
    }

    /// <summary>
    /// Destroys every tracked coin group, clears the list, then moves the effects of opened Dress
    /// boxes under the popup root.
    /// </summary>
    private void RewardFly()
    {
        if (recordCoin != null)
        {       //直接Destory掉飞行的奖励
            for (int i = 0; i < recordCoin.Count; i++)
            {
                Destroy(recordCoin[i]);
            }
            recordCoin = null;
        }

        foreach (DailyRewardItemView item in giftItems)
        {
            if (item.HaveOpenGift && item.awardItemIcon != null && item.mItemData.type == DailyRewardType.Dress)
            {
                item.AwardEffect.transform.SetParent(transform);
            }
        }
    }

    /// <summary>
    /// Ignored during the guide. When ads are ready, the help text is refreshed only if the button
    /// is not already visible, so repeated ready signals do not replay its show tween and
    /// impression event.
    /// </summary>
    private void InitRv()
    {
        if (m_InGuide)
            return;
        IsRvReady = TallenorMainController.AdsControl.RVReady;
        if (IsRvReady == false)
        {
            HideButton(mShowRvButton);
            if (AfterSelectGift)
            {
                UpdateHelpText();
            }
        }
        else
        {
            if (AfterSelectGift &&  !mShowRvButton.gameObject.activeSelf)
            {
                UpdateHelpText();
            }
        }
    }

    protected override bool OnBackButtonPress()
    {
        // Returns true without calling the base handler, so the back press is consumed during the
        // guide.
        if (m_InGuide)
            return true;
        return base.OnBackButtonPress();
    }

    protected override void Init()
    {
        base.Init();
        // All three buttons start hidden; UpdateButton, UpdateHelpText and InitGiftItems reveal
        // them later.
        mShowRvButton.gameObject.SetActive(false);
        mHaveDoneButton.gameObject.SetActive(false);
        mOpenAllBoxButton.SetActive(false);
    }

    /// <summary>
    /// Remembers the panel's laid-out local position, snaps the panel to AnchorObj at zero scale,
    /// and tweens it back over 0.4 seconds.
    /// </summary>
    protected override void ShowPopup()
    {
        Vector3 localPos = mainPanel.transform.localPosition;
        transform.localScale = Vector3.one;
        mainPanel.transform.position = AnchorObj.position;
        mainPanel.transform.localScale = Vector3.zero;
        mainPanel.SetActive(true);
        LeanTween.moveLocal(mainPanel, localPos, 0.4f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(mainPanel, Vector3.one, 0.4f).setEase(LeanTweenType.easeInOutSine).setOnComplete(Onshow);
    }

    protected override void CloseBtnClick()
    {
        // Before a pick it simply closes. After a pick on day 5 or later it auto-opens every box;
        // otherwise it reveals the unpicked boxes first.
        if (!haveSelectGift)
            CloseAnim();
        else if (canOpenAll)
            StartCoroutine(AutoOpenallItemAndclose());
        else
            ShowOtherGift();
    }

    /// <summary>
    /// Mirrors ShowPopup. Touch is off while the panel shrinks into AnchorObj and is restored in
    /// the completion callback before the popup closes.
    /// </summary>
    private void CloseAnim()
    {
        transform.localScale = Vector3.one;
        TallenorMainController.Instance.TouchEnable = false;
        LeanTween.move(mainPanel, AnchorObj.position, 0.4f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.scale(mainPanel, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
        {
            TallenorMainController.Instance.TouchEnable = true;
            OnDelayClose();
            ClosePopup();
        });
    }

    protected override void ClosePopup()
    {
        base.ClosePopup();
        // Touch is restored here as well, since several sequences turn it off before closing.
        m_MainController.TouchEnable = true;
    }

    public void OnDelayClose()
    {
        Camera cam = transform.parent.GetComponent<Canvas>().worldCamera;
        Vector3 awardWorldPos;
        foreach (DailyRewardItemView item in giftItems)
        {
            if (item.HaveOpenGift && item.awardItemIcon != null && item.mItemData.type == DailyRewardType.Dress && cam != null)
            {
                awardWorldPos = cam.WorldToScreenPoint(item.AwardEffect.transform.position);
            }
        }
    }

    public void ShowRV()
    {
        // Ignored while an ad request is pending or no ad is ready.
        if (rvIsShow)
            return;
        if (IsRvReady)
        {
            rvIsShow = true;
            ClickRvCount += 1;

            // The listener is added before the request is dispatched, so a result that arrives
            // immediately is still caught.
            rewardAdResultSignal.AddListener(RewardResultEvent);
            GameElementData pData = new GameElementData(GameElementType.State, m_RVKey, 0);
            requestRvSignal.Dispatch(pData);

            Dictionary<string, object> m_dic = new Dictionary<string, object>();
            m_dic.Add("Day", curDailyBonusProgress);
            m_dic.Add("Count_Gift", ClickRvCount);
            m_dic.Add("Game_Duration", GlobalRecordModel.GameDuration);
            m_dic.Add("Session_Number", GlobalRecordModel.SessionNumber);
            TallenorFlurry.LogEvent("Open_Another_For_Free_Clicked", m_dic);
        }
    }

    protected virtual void RewardResultEvent(bool pResult, GameElementData pData)
    {
        // The listener is removed first, so each request is handled once. Only a successful result
        // with m_RVKey hides both buttons, re-enables the boxes, restarts the idle animation and
        // asks for another pick.
        rewardAdResultSignal.RemoveListener(RewardResultEvent);
        rvIsShow = false;
        if (pData.key != m_RVKey)
            return;
        if (!pResult)
        {
            return;
        }
        refreshRvSignal.Dispatch();
        HideButton(mShowRvButton);
        HideButton(mHaveDoneButton);
        AfterSelectGift = false;
        mControlRewardItem.Dispatch(true);
        ShowGiftAnim();
        UpdateHelpText("txt_dailybonus_chooseanothergift", 310);
    }

    /// <summary>
    /// A box counts as done if it is opened or set to open automatically at the end; an empty list
    /// returns true.
    /// </summary>
    bool AllBoxIsOpen()
    {
        for (int i = 0; i < giftItems.Count; i++)
        {
            if (!giftItems[i].HaveOpenGift && !(giftItems[i].AutoOpenOnFinish))
                return false;
        }
        return true;    
    }

    void recorAchievements()
    {
        // Records at most once until InitGiftItems resets haveRecord.
        if (haveRecord)
            return;
        haveRecord = true;
    }

    /// <summary>
    /// Ends the ad offer, disables every box, then reveals the rest before closing.
    /// </summary>
    private void ShowOtherGift()
    {
        AfterSelectGift = false;
        HideButton(mShowRvButton);
        UpdateHelpText("txt_dailybonus_cometomorrow", 350);
        foreach (DailyRewardItemView item in giftItems)
        {
            item.ButtonEnable = false;
        }
        StartCoroutine(ShowGift());
    }

    /// <summary>
    /// Reveals each unopened box that is not set to auto-open, 0.2 seconds apart. With 2 of 6 boxes
    /// opened, 4 reveals take 0.8 seconds, plus 1.5 seconds before closing.
    /// </summary>
    private IEnumerator ShowGift()
    {
        m_MainController.TouchEnable = false;
        foreach (DailyRewardItemView item in giftItems)
        {
            if (item.HaveOpenGift || item.AutoOpenOnFinish)
            {
            }
            else
            {
                item.ShowGift();
                yield return new WaitForSeconds(0.2f);
            }
        }
        yield return new WaitForSeconds(1.5f);
        m_MainController.TouchEnable = true;
        CloseAnim();
    }

    private IEnumerator AutoOpenallItemAndclose()
    {
        foreach (DailyRewardItemView item in giftItems)
        {
            item.ButtonEnable = false;
        }
        // Waits for the whole open-and-close sequence, unlike OpenAllItems, which only starts it.
        yield return StartCoroutine(OpenItemAnim());
    }

    private void ShowButton(TallenorUITweenScaleButton button)
    {
        // The button grows from zero with an elastic 0.7-second tween, then starts its own scale
        // animation.
        button.transform.localScale = Vector3.zero;
        button.gameObject.SetActive(true);
        LeanTween.scale(button.gameObject, Vector3.one, 0.7f).setEase(LeanTweenType.easeOutElastic).onComplete=()=>
        {
            button.PlayTweenScale();//播放动作
        };
    }

    private void HideButton(TallenorUITweenScaleButton button)
    {
        // Hides at once with no tween, unlike ShowButton.
        button.gameObject.SetActive(false);
    }
    #endregion
}
