using System;
using Game;
using TabTale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenmeNia;

/// <summary>
/// A guide talk: one localised line over a mask. A tap on it, or PlayNext, ends the line; a talk
/// with a Go action waits for its Go button instead. It destroys itself at the end unless told not to.
/// </summary>
public class TalkGuideControl : GameView, IPointerClickHandler
{
    const string GoButtonKey = "TalkGuide_Go";

    [Inject]
    public TallenorUIButtonClickSignal uiButtonClickSignal { get; set; }

    public Action onFinished;

    Action m_OnGoClick;
    Action m_OnTalkDone;
    bool m_AutoDestory = true;
    bool m_MaskEnable = true;
    Text m_Text;

    public Action onGoClick
    {
        set
        {
            m_OnGoClick = value;
            SetChildActive(GoButtonKey, value != null);
        }
    }

    public static TalkGuideControl Create()
    {
        return TallenorLoad.InstantiateOrCreate<TalkGuideControl>("TalkGuideControl", null);
    }

    protected override void Awake()
    {
        base.Awake();
        m_Text = GetComponentInChildren<Text>(true);
        if (m_Text == null)
        {
            m_Text = gameObject.AddComponent<Text>();
        }
        SetChildActive(GoButtonKey, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        uiButtonClickSignal.AddListener(OnUIButtonClick);
    }

    protected override void RemoveListeners()
    {
        uiButtonClickSignal.RemoveListener(OnUIButtonClick);
        base.RemoveListeners();
    }

    public void SetAutoDestory(bool autoDestory)
    {
        m_AutoDestory = autoDestory;
    }

    /// <summary>
    /// Without the mask the talk lets taps through; the scene then ends it with PlayNext.
    /// </summary>
    public void SetMaskEnable(bool enable)
    {
        m_MaskEnable = enable;
        SetChildActive("Mask", enable);
    }

    public void PlayTalk(string talkKey, Action onTalkDone = null)
    {
        m_OnTalkDone = onTalkDone;
        gameObject.SetActive(true);
        m_Text.text = GameLocalization.Get(talkKey);
    }

    public void PlayNext()
    {
        Action talkDone = m_OnTalkDone;
        m_OnTalkDone = null;
        if (m_AutoDestory)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
        if (talkDone != null)
        {
            talkDone();
        }
        if (onFinished != null)
        {
            onFinished();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_MaskEnable && m_OnGoClick == null)
        {
            PlayNext();
        }
    }

    void OnUIButtonClick(TallenorUINormalButton button)
    {
        if (button.ButtonKey == GoButtonKey && m_OnGoClick != null)
        {
            Action goClick = m_OnGoClick;
            PlayNext();
            goClick();
        }
    }

    void SetChildActive(string childName, bool active)
    {
        Transform child = transform.FindNode(childName, true);
        if (child != null)
        {
            child.gameObject.SetActive(active);
        }
    }
}
