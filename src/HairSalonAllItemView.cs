/*
 * Runs the salon's tool steps in a fixed order: Scissors, Shampoo, Shower, Direr, Curler, then
 * ShowRight. Start sets up the shared salon data, maps each category to its tagged child object
 * and opens the first step. Each next-step signal names the finished category. The view then
 * advances once, updates the role's water, adds progress, and slides the panel out and back under
 * a blocking mask with the new tool showing. The completion-effect signal records the category as
 * finished and plays the role's effect.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using ZenmeNia;
using TabTale;

public class HairSalonAllItemView : GameView
{
    public RectTransform midRightRect;
    public GameObject process;
    public int stepCount = 0;
    [SerializeField]
    private Transform m_CurlerTipStart;
    [SerializeField]
    private Transform m_CurlerTipEnd;
    [SerializeField]
    private GameObject m_Mask;
    [SerializeField]
    private HairSalonRoleControl m_RoleControl;
    [SerializeField]
    private HairSalonUIControl m_UIControl;

    private HairsalonCategory m_CurStep = HairsalonCategory.None;
    private Dictionary<HairsalonCategory, GameObject> m_CategoryDict;
    /// <summary>
    /// Duration in seconds of each panel slide, out and back.
    /// </summary>
    private float exitTime = 0.5f;

    [Inject]
    public HairSalonToNextStepSignal toNextStepSignal { get; set; }
    [Inject]
    public ProcessBarAddSignal processBarAddSignal { get; set; }
    [Inject]
    public HairSalonPlayCompletePSSignal completePsSignal { get; set; }
    [Inject]
    public HairSalonSwitchAnimationSignal switchAnimation { get; set; }
    [Inject]
    public GameGlobalData gameData { get; set; }

    protected override void AddListeners()
    {
        base.AddListeners();
        toNextStepSignal.AddListener(toNextStepHandler);
        completePsSignal.AddListener(playCompletePSHandler);
    }

    protected override void RemoveListeners()
    {
        base.RemoveListeners();
        toNextStepSignal.RemoveListener(toNextStepHandler);
        completePsSignal.RemoveListener(playCompletePSHandler);
    }

    protected override void Start()
    {
        base.Start();

        HairSalonData.Instance.Init();
        InitCategoryDict();
        PlayCategory(HairsalonCategory.Scissors);
    }

    private void InitCategoryDict()
    {
        m_CategoryDict = new Dictionary<HairsalonCategory, GameObject>();
        // Inactive children are included so hidden tool panels are found; the first tagged object
        // per category wins.
        HairsalonCategoryTag[] tags = gameObject.GetComponentsInChildren<HairsalonCategoryTag>(true);
        foreach (HairsalonCategoryTag tag in tags)
        {
            if (m_CategoryDict.ContainsKey(tag.category)) continue;
            m_CategoryDict.Add(tag.category, tag.gameObject);
        }
    }

    private void SetCategoryActive(HairsalonCategory category, bool active)
    {
        // A category with no tagged child is ignored.
        if (!m_CategoryDict.ContainsKey(category)) return;
        m_CategoryDict[category].SetActive(active);
    }

    private void playCompletePSHandler(HairsalonCategory category)
    {
        HairSalonData.Instance.AddFinishedCategory(category);
        m_RoleControl.PlayFinishedEffect();
    }

    private HairsalonCategory GetNextStep(HairsalonCategory category)
    {
        // Any category outside the chain, ShowRight included, maps to None, which PlayCategory
        // ignores.
        switch (category)
        {
            case HairsalonCategory.Scissors:
                return HairsalonCategory.Shampoo;
            case HairsalonCategory.Shampoo:
                return HairsalonCategory.Shower;
            case HairsalonCategory.Shower:
                return HairsalonCategory.Direr;
            case HairsalonCategory.Direr:
                return HairsalonCategory.Curler;
            case HairsalonCategory.Curler:
                return HairsalonCategory.ShowRight;
            default:
                return HairsalonCategory.None;
        }
    }

    private void toNextStepHandler(HairsalonCategory category)
    {
        HairsalonCategory nextStep = GetNextStep(category);

        // m_CurStep starts as None, because Scissors opens without setting it. A repeated signal
        // for the same finished step yields the step already current and is dropped, so progress
        // is not added twice.
        if (m_CurStep == nextStep) return;
        OnCategoryFinished(category);
        m_CurStep = nextStep;
        PlayCategory(nextStep);
    }

    private void OnCategoryFinished(HairsalonCategory category)
    {
        if (category == HairsalonCategory.Shampoo)
        {
            // Water is added when Shampoo finishes and removed when Direr finishes, so it is
            // present during the Shower and Direr steps.
            m_RoleControl.AddMoveWater();
        }
        else if (category == HairsalonCategory.Direr)
        {
            m_RoleControl.RemoveMoveWater();
        }

        if (category != HairsalonCategory.None && category != HairsalonCategory.ShowRight)
        {
            // Each of the five tool steps adds 15, so 75 in all comes from this view.
            processBarAddSignal.Dispatch(15);
        }
    }

    private void PlayCategory(HairsalonCategory category)
    {
        if (category == HairsalonCategory.None) return;
        // The mask blocks input while the panel slides down to y -300, the tools swap, and the
        // panel slides back to -6.
        m_Mask.gameObject.SetActive(true);
        LeanTween.moveLocalY(gameObject, -300, exitTime).setEase(LeanTweenType.easeInBack).onComplete = () =>
        {
            switch (category)
            {
                case HairsalonCategory.Scissors:
                    SetCategoryActive(HairsalonCategory.Scissors, true);
                    break;
                case HairsalonCategory.Shampoo:
                    SetCategoryActive(HairsalonCategory.Scissors, false);
                    SetCategoryActive(HairsalonCategory.Shampoo, true);
                    break;
                case HairsalonCategory.Shower:
                    SetCategoryActive(HairsalonCategory.Shampoo, false);
                    SetCategoryActive(HairsalonCategory.Shower, true);
                    break;
                case HairsalonCategory.Direr:
                    SetCategoryActive(HairsalonCategory.Shower, false);
                    SetCategoryActive(HairsalonCategory.Direr, true);
                    break;
                case HairsalonCategory.Curler:
                    SetCategoryActive(HairsalonCategory.Direr, false);
                    SetCategoryActive(HairsalonCategory.Curler, true);
                    break;
            }


            // ShowRight leaves the panel lowered and the mask on, and brings in the right-side
            // panel instead.
            if (category == HairsalonCategory.ShowRight)
            {
                ShowMidRect();
            }
            else
            {
                LeanTween.moveLocalY(gameObject, -6, exitTime).setEase(LeanTweenType.easeOutBack).onComplete = () =>
                {
                    m_Mask.gameObject.SetActive(false);
                };
            }
        };
    }

    private void ShowMidRect()
    {

        midRightRect.gameObject.SetActive(true);
        m_RoleControl.RemoveMoveHair();
        // Resets the hair to the first style and records index 1 in the global hair data before
        // the UI shows.
        m_RoleControl.SetHair("girl_hair_001");
        gameData.CharacterHairData.m_Index = 1;
        m_UIControl.Show();

        // Role, right panel and progress bar all slide sideways over 0.5 s.
        LeanTween.moveLocalX(m_RoleControl.roleControl.CurRole.gameObject, -0.15f, 0.5f);

        LeanTween.moveLocalX(midRightRect.gameObject, 130, 0.5f);
        LeanTween.moveLocalX(process, -160, 0.5f);
    }
}
