/*
 * Slides a tray between configured local positions with LeanTween: Show jumps to m_StartPos and
 * moves to m_TartetPos, Hide moves to m_EndPos, and the optional callback runs once the move time
 * has passed. GetIconPosTrans hands out icon anchor transforms by index.
 */
using UnityEngine;
using System.Collections;
using ZenmeNia;
using Game;
using System;

public class SpaTrayView : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_StartPos;
    [SerializeField]
    private Vector3 m_EndPos;
    [SerializeField]
    private Vector3 m_TartetPos;
    [SerializeField]
    private Transform[] m_IconPosTranses;

    public void Show(Action endAction = null)
    {
        transform.localPosition = m_StartPos;
        StartCoroutine(MoveTo(m_TartetPos, endAction));
    }

    public void Hide(Action endAction = null)
    {
        StartCoroutine(MoveTo(m_EndPos, endAction));
    }

    private IEnumerator MoveTo(Vector3 pos, Action endAction)
    {
        // Cancels any running tween on the tray so a new Show or Hide takes over from the current
        // position.
        LeanTween.cancel(gameObject);

        // 0.5 s per 768 units of distance, so a 384-unit move takes 0.25 s.
        float moveTime = 0.5f * Vector3.Distance(transform.localPosition, pos) / 768f;
        LeanTween.moveLocal(this.gameObject, pos, moveTime).setEase(LeanTweenType.easeOutQuad);

        yield return new WaitForSeconds(moveTime);

        if (endAction != null)
        {
            endAction();
        }
    }

    public Transform GetIconPosTrans(int index)
    {
        if (index >= 0 && index < m_IconPosTranses.Length)
        {
            return m_IconPosTranses[index];
        }

        // An index outside the array returns null rather than throwing.
        return null;
    }
}
