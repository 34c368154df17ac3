/*
 * A drag tool that steams the face. While dragging, the steam particle follows a marker point, and
 * each frame the marker is over the face fills a progress bar at 0.4 per second, so 2.5 s of
 * contact completes it; reaching full erases the steam textures and plays the face effect.
 * Releasing hides the bar and particle and requests the next category only if the bar is full.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenmeNia;

public class SpaSteamButton : SpaDragButton
{
    [SerializeField]
    private Sprite m_Spirte_Normal;
    [SerializeField]
    private Sprite m_Spirte_Drag;
    [SerializeField]
    private GameObject m_Shadow;
    [SerializeField]
    private SpaCategory m_category;
    [SerializeField]
    private Image m_Progress;
    [SerializeField]
    private Image m_IconImage;
    [SerializeField]
    private Transform m_ParticlePos;
    private float m_Amount;

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);
        if (m_Shadow != null) {
            m_Shadow.SetActive(false);
        }
        m_IconImage.sprite = m_Spirte_Drag;
        BackAnimation = false;
        // Every drag restarts from zero, so a half-filled bar is lost on release.
        m_Amount = 0;
        m_Progress.fillAmount = m_Amount;
        m_Progress.gameObject.SetActive(true);

        TallenorAudio.PlayOnTarget(gameObject, Game.TallenorAudioID.Spa_Steam,true);
        SpaData.CharacterControl.FaceToCamera();
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.Instance.canDrag = false;
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        UpdateParticle();
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);
        if (m_Shadow != null) {
            m_Shadow.SetActive(true);
        }
        m_IconImage.sprite = m_Spirte_Normal;
        m_Progress.gameObject.SetActive(false);
        SpaData.Particle.HideSteam();

        // The clamp makes the amount land on exactly 1, which is what this exact comparison relies
        // on.
        if (m_Amount == 1) {
            m_NextSingal.Dispatch(m_category);
        }

        TallenorAudio.StopOnTarget(gameObject);
        SpaData.CharacterControl.SetEyeOpenEnable(true);
        SpaData.Instance.canDrag = true;
    }

    void Update()
    {
        if (!InDrag)
        {
            return;
        }
        Vector3 screenPos = CCTool.GetUIToScreenPos(m_ParticlePos.position);
        if (SpaData.CharacterControl.IsTouchFace(screenPos))
        {
            float oldAmount = m_Amount;
            // At 60 frames per second deltaTime is about 0.0167, adding about 0.0067 per frame.
            m_Amount += Time.deltaTime * 0.4f;
            m_Amount = Mathf.Clamp(m_Amount, 0f, 1f);
            m_Progress.fillAmount = m_Amount;
            // Fires only on the frame the bar reaches full, not on later frames where it stays at
            // 1.
            if (oldAmount < 1f && m_Amount == 1f)
            {
                SpaData.CharacterControl.EraseTextures(SpaCategory.Steam);
                SpaData.CharacterControl.PlayFaceEffect();
            }
        }
    }

    private void UpdateParticle()
    {
        Vector3 screenPos = CCTool.GetUIToScreenPos(m_ParticlePos.position);
        SpaData.Particle.ShowSteam(screenPos);
    }
}
