/*
 * Drives one day badge in the daily bonus progress row. DailyProgressSignal gives the current day
 * and availability, which are compared with the inspector-set DayIndex to pick one of three panels
 * and a title colour. DailyProgressStateUpdateSignal animates the matching badge into the
 * completed state when that day's gift is picked. Both listeners are added on register and removed
 * on unregister.
 */
using ZenmeNia;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
public class DailyBonusProgressView : GameView
{
    [SerializeField]
    private Image haveCompletePanel;
    [SerializeField]
    private Image ActivePanel;
    [SerializeField]
    private Image willshowPanel;
    [SerializeField]
    private Text textTitle;
    [SerializeField]
    private int DayIndex;
    [SerializeField]
    private GameObject completeSymbol;

    private Color completeColor = new Color(241f / 255, 58f / 255, 182f / 255,1);
    private Color activeColor = new Color(1f, 0f, 173f / 255f, 1);
    private Color greyColor = new Color(0.44f, 99f / 255, 99f / 255, 1);

    [Inject]
    public DailyProgressSignal mDailyProgressSignal { get; set; }

    [Inject]
    public DailyProgressStateUpdateSignal mDailyProgressStateUpdateSignal { get; set; }

    protected override void OnRegister()
    {
        mDailyProgressSignal.AddListener(initUI);
        mDailyProgressStateUpdateSignal.AddListener(ShowCompleteAnim);
        base.OnRegister();

        // The localized title is formatted with this badge's day number.
        textTitle.text = string.Format(GameLocalization.Get("txt_dailybonus_day"), DayIndex);
    }

    protected override void OnUnRegister()
    {
        base.OnUnRegister();
        mDailyProgressSignal.RemoveListener(initUI);
        mDailyProgressStateUpdateSignal.RemoveListener(ShowCompleteAnim);
    }

    /// <summary>
    /// All three panels are hidden first, then exactly one is shown. With curDay 3, days 1 and 2
    /// show the completed panel and symbol, day 3 is active if its gift is available and grey if
    /// not, and days 4 and 5 are grey.
    /// </summary>
    private void initUI(int curDay, bool TodayIsAvail)
    {
        SetPanelControl(false);
        if (DayIndex == curDay)
        {
            if (TodayIsAvail)
            {
                textTitle.color = activeColor;
                ActivePanel.gameObject.SetActive(true);
                completeSymbol.SetActive(false);
            }
            else
            {
                textTitle.color = greyColor;
                willshowPanel.gameObject.SetActive(true);
                completeSymbol.SetActive(false);
            }
        }
        else if (DayIndex > curDay)
        {
            textTitle.color = greyColor;
            willshowPanel.gameObject.SetActive(true);
            completeSymbol.SetActive(false);
        }
        else if (DayIndex < curDay)
        {
            textTitle.color = completeColor;
            haveCompletePanel.gameObject.SetActive(true);
            completeSymbol.SetActive(true);
        }
    }

    private void SetPanelControl(bool show)
    {
        haveCompletePanel.gameObject.SetActive(show);
        ActivePanel.gameObject.SetActive(show);
        willshowPanel.gameObject.SetActive(show);
    }

    /// <summary>
    /// Only the badge for curDay reacts. It swaps the active panel for the completed one while the
    /// symbol fades from clear to white and shrinks from double size to normal over 0.3 seconds.
    /// </summary>
    private void ShowCompleteAnim(int curDay)
    {
        if (DayIndex != curDay)
            return;
        completeSymbol.SetActive(true);
        haveCompletePanel.gameObject.SetActive(true);
        ActivePanel.gameObject.SetActive(false);
        completeSymbol.GetComponent<Image>().color = Color.clear;
        LeanTween.color(completeSymbol.GetComponent<RectTransform>(),Color.white, 0.3f);
        completeSymbol.transform.localScale = Vector3.one*2;
        LeanTween.scale(completeSymbol, Vector3.one, 0.3f);

        textTitle.color = completeColor;
    }
}
