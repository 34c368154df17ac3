/*
 * A drag tool that paints the pouch treatment onto the character's face. On each drag move it maps
 * the icon's screen position onto the head collider and paints at the hit texture coordinate
 * through one paint kit, ticking off target points in SpaData's pouch data; once every point is
 * ticked it erases the pouch textures and plays the face effect. Drag start and drag end switch
 * face pose, eye opening, global drag permission, the pouch guide and the drag sound on and off as
 * a pair.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenmeNia;

public class SpaPouchButton : SpaDragButton
{
    [SerializeField]
    private GameObject m_Shadow;
    [SerializeField]
    public Texture2D brushMask;
    [SerializeField]
    public Texture2D canvasMask;
    [SerializeField]
    private SpaCategory m_category;
    private Collider m_TargetCollider;
    private bool m_Finished;
    private TallenorMakeupPaintKit m_MainMakeupKit;

    protected override void Start()
    {
        base.Start();
        // 只要脸部的Collider
        m_TargetCollider = SpaData.CharacterControl.HeadCollider;
        // Progress is cleared each time this button starts, so the pouch step begins with no
        // points done.
        SpaData.Instance.m_PouchData.Clear();
        // 只需要一个PaintKit
        m_MainMakeupKit = SpaData.CharacterControl.MainPaintKit;
    }

    protected override void OnCCDragStart(PointerEventData eventData)
    {
        base.OnCCDragStart(eventData);
        if (m_Shadow != null) {
            m_Shadow.SetActive(false);
        }
        SpaData.CharacterControl.FaceToCamera();
        SpaData.CharacterControl.SetEyeOpenEnable(false);
        SpaData.Instance.canDrag = false;

        SpaData.CharacterControl.ShowPouchGuide();

        // Started on this object and stopped on it in OnCCDragEnd.
        TallenorAudio.PlayOnTarget(gameObject, Game.TallenorAudioID.Spa_Pouch,true);
    }

    protected override void OnCCDragMove(PointerEventData eventData)
    {
        base.OnCCDragMove(eventData);
        if (!m_Finished)
        {
            Paint();
        }
    }

    protected override void OnCCDragEnd(PointerEventData eventData)
    {
        base.OnCCDragEnd(eventData);

        SpaData.Instance.canDrag = true;
        SpaData.CharacterControl.SetEyeOpenEnable(true);
        SpaData.CharacterControl.spaAnimtion.Play(Game.GameAnimatorData.Face_standby);
        if (m_Shadow != null) {
            m_Shadow.SetActive(true);
        }

        // The next category is requested only when the pouch is complete; an unfinished drag just
        // ends without it.
        if (m_Finished) {
            m_NextSingal.Dispatch(m_category);
        }

        TallenorAudio.StopOnTarget(gameObject);

        m_MainMakeupKit.PaintEnd();
        SpaData.CharacterControl.HidePouchGuide();
    }

    private void Paint()
    {
        Vector3 screenPos = CCTool.GetUIToScreenPos(m_Icon.transform.position);
        var hit = CCCollider.GetColliderHit(m_TargetCollider, screenPos);
        if (hit.collider != null)
        {
            PaintPouch(hit.textureCoord);
        } else
        {
            // Leaving the face ends the current stroke on the paint kit.
            m_MainMakeupKit.PaintEnd();
        }
    }

    private void PaintPouch(Vector2 pTargetPos)
    {
        SpaItemData data = SpaData.Instance.m_PouchData;
        bool isFinished = data.IsAllFinished();
        if (isFinished)
        {
            return;
        }

        m_MainMakeupKit.Paint(pTargetPos);

        for (int i = 0, len = data.m_PosData.Count; i < len; i++)
        {
            if (data.IsFinished(i))
            {
                continue;
            }
            Vector2 pos = SpaData.Instance.m_PouchData.m_PosData[i];
            // Squared distance in texture coordinates, giving a hit radius of about 0.022: a point
            // at (0.50, 0.50) is ticked by a touch at (0.51, 0.51), whose squared distance is
            // 0.0002.
            if (Vector2.SqrMagnitude(pos - pTargetPos) < 0.0005f)
            {
                data.AddFinished(i);
                SpaData.CharacterControl.ShowPouchGuide();
                // isFinished is always false here because of the early return, so this catches the
                // touch that completes the set; the break means at most one point is ticked per
                // call.
                if (!isFinished && data.IsAllFinished())
                {
                    m_Finished = true;
                    SpaData.CharacterControl.EraseTextures(SpaCategory.Pouch);
                    SpaData.CharacterControl.PlayFaceEffect();
                }
                break;
            }
        }
    }
}
