/*
 * Slides a panel holding one spa plant prefab on and off screen. When SpaCategorySignal reports a
 * new category, SwitchPlant moves the panel to its hidden position, swaps the plant for that
 * category's prefab, slides it back into view and points a guide finger from the plant's drag
 * button to anchorMiddle; the finger is hidden as soon as a drag starts. m_IsMoving is shared by
 * every MoveTo call so tweens run one after another, and m_mask stays active while a switch is
 * under way.
 */
using ZenmeNia;
using System.Collections;
using UnityEngine;
using strange.extensions.implicitBind;

public class SpaPlantControl : TabTale.GameView
{
    [Inject]
    public SpaCategorySignal m_CategorySignal { get; set; }

    [Inject]
    public SpaItemDragStartSignal mDragStartSignal { get; set; }

    public SpaCategory m_CurCategory;
    [SerializeField]
    private Vector3 m_ShowOffset = new Vector3(0, 0, 0);

    public GameObject anchorMiddle;

    private GameObject m_Plant;
    private Vector3 m_HidePos;
    private Vector3 m_ShowPos;
    private float m_ShowDistance;
    private bool m_IsMoving;
    public GameSpaNozzleItemView nozzle;

    private Coroutine m_SwitchPlantCoroutine;

    [SerializeField]
    private GameObject m_mask;

    private CCGuideManager mGuideMgr;

    protected override void Awake()
    {
        base.Awake();

        // The position set in the scene is the hidden position; the shown position adds
        // m_ShowOffset, and the offset's length is the reference distance for tween timing.
        m_HidePos = this.transform.localPosition;
        m_ShowPos = m_HidePos + m_ShowOffset;
        m_ShowDistance = m_ShowOffset.magnitude;
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        m_CategorySignal.AddListener(OnCategoryClick);
        mDragStartSignal.AddListener(HideFinger);
    }

    protected override void RemoveListeners()
    {
        m_CategorySignal.RemoveListener(OnCategoryClick);
        mDragStartSignal.RemoveListener(HideFinger);
        base.RemoveListeners();
    }

    public void OnCategoryClick(SpaCategory category)
    {
        // Clicking the current category again does nothing, so no reload or slide happens.
        if (category == m_CurCategory)
        {
            return;
        }

        m_CurCategory = category;
        // A switch already in progress is stopped before the new one starts; the new SwitchPlant
        // still waits on m_IsMoving, so it begins after any tween that is running.
        if (m_SwitchPlantCoroutine != null)
        {
            StopCoroutine(m_SwitchPlantCoroutine);
            m_SwitchPlantCoroutine = null;
        }
        m_SwitchPlantCoroutine = StartCoroutine(SwitchPlant(category.GetPlantName()));
    }

    private IEnumerator SwitchPlant(string plantName)
    {
        while (m_IsMoving)
        {
            yield return new WaitForEndOfFrame();
        }
        m_mask.gameObject.SetActive(true);
        yield return StartCoroutine(MoveTo(m_HidePos));

        if (m_Plant != null)
        {
            GameObject.Destroy(m_Plant);
            m_Plant = null;
        }
        // An empty plant name leaves the panel empty but still slides it back into view.
        if (!string.IsNullOrEmpty(plantName))
        {
            m_Plant = TallenorLoad.Instantiate(plantName, this.transform, TallenorLoad.TransStayOption.Local);
        }

        yield return StartCoroutine(MoveTo(m_ShowPos));
        m_SwitchPlantCoroutine = null;
        m_mask.gameObject.SetActive(false);
        ShowFinger();
    }

    private IEnumerator MoveTo(Vector3 pos)
    {
        while (m_IsMoving)
        {
            yield return new WaitForEndOfFrame();
        }
        m_IsMoving = true;

        // Duration scales with distance so speed stays constant: a full m_ShowDistance trip takes
        // 0.3 s, so with an offset of length 200 a move of 100 units lasts 0.15 s.
        float moveTime = 0.3f * Vector3.Distance(this.transform.localPosition, pos) / m_ShowDistance;
        LeanTween.moveLocal(this.gameObject, pos, moveTime).setEase(LeanTweenType.easeOutQuad);

        yield return new WaitForSeconds(moveTime);

        m_IsMoving = false;
    }

    public void Hide()
    {
        HideFinger();
        m_mask.gameObject.SetActive(true);
        // Unlike SwitchPlant, this leaves the mask active after the move.
        StartCoroutine(MoveTo(m_HidePos));
    }

    private void ShowFinger()
    {
        // The drag button is searched for under the newly spawned plant; a plant without one gets
        // no guide finger.
        SpaDragButton dragButton = this.transform.GetComponentInChildren<SpaDragButton>();
        if (dragButton == null)
        {
            return;
        }

        if (mGuideMgr == null)
        {
            // The guide manager is created once, on first use, under anchorMiddle and then reused.
            mGuideMgr = CCGuideManager.Create(anchorMiddle.transform);
        }

        mGuideMgr.ShowFinger(dragButton.transform.position, anchorMiddle.transform.position, false);
    }

    private void HideFinger()
    {
        if (mGuideMgr != null)
        {
            mGuideMgr.HideFinger();
        }
    }
}
