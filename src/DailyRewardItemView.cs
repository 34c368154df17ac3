/*
 * Shows one daily-reward gift box that can be opened by a tap or by OpenAuto, then picks a reward,
 * plays the box animation and effects, and shows and grants the reward. ShowGift is a second path
 * that opens the box and shows a random reward but does not grant it. HaveOpenGift,
 * AutoOpenOnFinish and ButtonEnable are shared gates checked by the pointer handlers and the open
 * methods. ButtonEnable is driven by the ControlRewardItem signal through UpdateAllImageColor.
 * initUI runs from OnRegister and must run first, because every later step uses the child objects
 * it looks up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;
using TabTale;
using Game;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class DailyRewardItemView : GameView,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler {

	public DailyRewardItemData mItemData;//每日奖励数据
	public System.Action OnButtonClick;//按键点击回调

	/// <summary>
	/// Set once OpenGift runs and never cleared except in initUI; it blocks further taps, presses,
	/// bounces and colour changes.
	/// </summary>
	public bool HaveOpenGift = false;//是否打开盒子
	Vector3 DefaultSacle;

    /// <summary>
    /// Set by ShowGift; while true, taps, presses, bounces and OpenAuto do nothing.
    /// </summary>
    public bool AutoOpenOnFinish = false;// 设置是否自动打开

    [Inject]
    public ControlRewardItem mControlRewardItem { get; set; }

    [Inject]
    public GenerCoinGroundSignal generCoinGroundSignal { get; set; }

    [Inject]
    public TallenorDressStateModel dressStateModel { get;set; }

	public TallenorMainController mainControl{
		get{ return TallenorMainController.Instance; }
	}

	GameObject giftBoxPanel;//礼盒动画
	public GameObject awardItemIcon;//获得的奖励道具
    GameObject awardEffect;//获得的特效
	public GameObject AwardEffect { get{ return awardEffect; } }


	Text coinNumText;//获得道具时候的 金币数字

    /// <summary>
    /// Stays false until the ControlRewardItem signal sends true, so a box cannot be tapped before
    /// then.
    /// </summary>
    public bool ButtonEnable = false;//按键是否可点击
    Image[] allImage;//本按键下的所有image    


    /// <summary>
    /// Local Y captured at registration; GiftAnim always bounces back to this value, wherever the
    /// box is at that time.
    /// </summary>
    float Pos_Y;//初始的Y坐标

    protected override void OnRegister()
    {
        base.OnRegister();

        initUI();

        // Registered after initUI, so allImage is already filled when the first signal arrives.
        mControlRewardItem.AddListener(UpdateAllImageColor);
    }
    protected override void OnUnRegister()
    {
        base.OnUnRegister();

        mControlRewardItem.RemoveListener(UpdateAllImageColor);

    }

    void initUI()
    {
        // These child names must exist: if FindChild finds nothing it returns null, and reading
        // .gameObject then throws.
        giftBoxPanel = transform.FindChild("gifticon").gameObject;
        awardEffect = transform.FindChild("Awardeffect").gameObject;
        awardItemIcon = transform.FindChild("AwardIcon").gameObject;
        coinNumText = transform.FindChild("AwardIcon/coinNum").GetComponent<Text>();
        // Collected before awardEffect and awardItemIcon are deactivated below, so images under
        // them are included, provided they were active in the prefab.
        allImage = transform.GetComponentsInChildren<Image>();

        awardEffect.SetActive(false);
        awardItemIcon.SetActive(false);
        HaveOpenGift = false;
        AutoOpenOnFinish = false;
        // Press scaling is relative to this saved scale, so a scale set elsewhere before
        // registration becomes the base.
        DefaultSacle = transform.localScale;
        Pos_Y = transform.localPosition.y;

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A tap opens the box only when it is enabled, not already revealed by ShowGift, and not
        // already opened.
        if (ButtonEnable==false)
        {
            return;
        }
        if (AutoOpenOnFinish)
        {
            return;
        }
        if (HaveOpenGift)
        {
            return;
        }
        
        OpenGift();
    }


    /// <summary>
    /// Returns how long the caller should wait before the next step: 0.4 seconds when an open
    /// starts, and 0 when this box is already open or revealed by ShowGift.
    /// </summary>
    public float OpenAuto()
    {
        if (HaveOpenGift || AutoOpenOnFinish)
        {
            return 0;
        }
        OpenGift();
        return 0.4f;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (ButtonEnable == false)
        {
            return;
        }
        if (HaveOpenGift)
        {
            return;
        }
        if (AutoOpenOnFinish)
        {
            return;
        }
        // Enlarges the box by 10% while pressed, e.g. a scale of 1 becomes 1.1; OnPointerUp
        // restores it with no checks.
        transform.localScale = DefaultSacle * 1.1f;
    }
    public void OnPointerUp(PointerEventData eventData) {
		transform.localScale = DefaultSacle;
	}

    /// <summary>
    /// Starts a bounce of 10 units up and back, taking 0.4 seconds in total, but returns 0.2; it
    /// returns 0 and does nothing when the box is opened, disabled or auto-revealed.
    /// </summary>
    public float ShowGiftAnim()
    {
        if (HaveOpenGift)
        {
            return 0;
        }
        if (ButtonEnable == false)
        {
            return 0;
        }
        if (AutoOpenOnFinish)
        {
            return 0;
        }

        StartCoroutine(GiftAnim());
        return 0.2f;
    }
    IEnumerator GiftAnim()
    {
        LeanTween.moveLocalY(gameObject, Pos_Y + 10, 0.2f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.2f);
        LeanTween.moveLocalY(gameObject, Pos_Y, 0.2f).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(0.2f);
    }

    //打开宝箱
    public void OpenGift()
    {
        if (HaveOpenGift)
        {
            return;
        }

        // Set before the coroutine starts, so a second tap or OpenAuto call during the animation
        // returns at once.
        HaveOpenGift = true;
        TallenorAudio.PlaySound(AudioKey.Box_Open, false);

        //开启礼盒动画协程
        StartCoroutine(OpenGiftAnim());

        //发送按键事件
        if (OnButtonClick!=null)
        {
            // Runs as soon as the box opens, before a reward is chosen, and is cleared so each
            // assigned callback fires at most once.
            OnButtonClick();
            OnButtonClick = null;
        }
    }
    IEnumerator OpenGiftAnim()
    {

        // While the daily-bonus guide is active, the reward is a fixed 500 gold instead of a
        // random one.
        bool _guide_daily= GuideData.GetGuideEnable("guide_dailybonus");

        DailyRewardItemData getGiftData = null;

        if (_guide_daily)
        {
            getGiftData = new DailyRewardItemData(DailyRewardType.Gold, 500);
        }
        else
        {
            //随机一个奖励
            getGiftData= DailyBonusData.Instance.GetRandomReward();
        }
        // mItemData is replaced here, so SetGiftIcon reads the reward picked now and not any
        // earlier value.
        mItemData = getGiftData;

        //礼盒的动画开启
        Animation anim = giftBoxPanel.GetComponent<Animation>();
        anim.Play();
        // The small effect is spawned 0.2 seconds after the box animation starts.
        yield return new WaitForSeconds(0.2f);

        //特效开启
        GameObject effect = TallenorLoad.InstantiateOrCreate("particle_small_gifteffect", transform);

        //礼盒动画播放完毕 显示奖励道具
        while (anim.isPlaying)
        {
            // Polls once per frame until the box animation stops, then hides the box.
            yield return new WaitForEndOfFrame();
        }
        giftBoxPanel.SetActive(false);

        //等礼盒动画结束特效出现完毕后，显示奖励
        yield return new WaitForSeconds(0.01f);
        SetGiftIcon();

    }
    void SetGiftIcon()
    {
        DailyRewardType type = mItemData.type;
        awardItemIcon.SetActive(true);
        // The icon starts at zero scale and is tweened up over 0.1 seconds: to 0.7 for a dress, to
        // 1 for coins.
        awardItemIcon.transform.localScale = Vector3.zero;
        
        awardEffect.SetActive(true);
        if (type == DailyRewardType.Dress)
        {
            TallenorAudio.PlaySound(AudioKey.Open_Items, false);
            coinNumText.gameObject.SetActive(false);
            Image icon = awardItemIcon.GetComponent<Image>();
            mItemData.itemData.LoadIconImage(icon, true);
            icon.transform.localPosition = Vector3.zero;
            LeanTween.scale(awardItemIcon, Vector3.one * 0.7f, 0.1f);
            // A dress reward is granted through PurchaseItem, and this entry is then passed to
            // DailyBonusData.RemoveDressRewardItem.
            dressStateModel.PurchaseItem(mItemData.itemData.id);
            DailyBonusData.Instance.RemoveDressRewardItem(mItemData);
            awardEffect.SetActive(true);
        }
        else
        {
            TallenorAudio.PlaySound(AudioKey.Open_Coins, false);
            // N0 adds group separators and no decimals, e.g. 1500 shows as "1,500" under an
            // English culture.
            coinNumText.text = string.Format("{0:N0}", this.mItemData.CoinNum);
            // Coins are not added here; the signal receives this transform and the amount.
            generCoinGroundSignal.Dispatch(transform, mItemData.CoinNum);
            LeanTween.scale(awardItemIcon, Vector3.one, 0.1f);
        }

        GameObject effect2 = TallenorLoad.InstantiateOrCreate("particle_gold_gifteffect", transform);
    }


    /// <summary>
    /// 小宝箱自动打开
    /// </summary>
    public void ShowGift()
    {
        if (AutoOpenOnFinish)
        {
            return;
        }
        // Set before the coroutine starts so a repeat call returns early.
        AutoOpenOnFinish = true;
        StartCoroutine(showGiftInbox());
    }
    IEnumerator showGiftInbox()
    {
        //礼盒打开的动画
        Animation anim = giftBoxPanel.GetComponent<Animation>();
        anim.Play();
        while (anim.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        giftBoxPanel.SetActive(false);


        DailyRewardItemData getGiftData = null;//获得的礼物

        //随机一个奖励
        getGiftData = DailyBonusData.Instance.GetRandomReward();
        mItemData = getGiftData;

        DailyRewardType type = getGiftData.type;


        if (type == DailyRewardType.Dress)//如果是道具
        {
            coinNumText.gameObject.SetActive(false);

            Image awardIcon = awardItemIcon.GetComponent<Image>();
            mItemData.itemData.LoadIconImage(awardIcon, true);
            awardIcon.transform.localPosition = Vector3.zero;
            // Scale is set directly to 0.7 with no tween, unlike SetGiftIcon.
            awardIcon.transform.localScale = Vector3.one * 0.7f;
        }
        else//如果是金币
        {
            coinNumText.text = string.Format("{0:N0}",this.mItemData.CoinNum);
        }
        awardItemIcon.SetActive(true);   

    }




    public void ShowGetRward()
    {
    }
    

    /// <summary>
    /// 更改按键颜色
    /// </summary>
    void UpdateAllImageColor(bool light)
    {
       
        // Null until initUI has run.
        if (allImage == null)
        {
            return;
        }

        // An opened box keeps its current colour and ButtonEnable value.
        if (HaveOpenGift)
        {
            return;
        }
        foreach (Image img in allImage)
        {
            if (light)
            {
                img.color = Color.white;
                // ButtonEnable is set inside the loop, so if the box has no images it keeps its
                // previous value.
                ButtonEnable = true;
            }
            else
            {
                // Disabled boxes are tinted half grey at full alpha.
                img.color = new Color(0.5f, 0.5f, 0.5f, 1);
                ButtonEnable = false;
            }
        }
    }


}
