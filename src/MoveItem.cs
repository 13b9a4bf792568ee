/*
 * Moves one or more RectTransforms to their target anchored positions when clicked, optionally
 * only after a required bag item is selected. It follows the same state scheme as the animation
 * item. m_Value 1 means moved. A rewindable item keeps one paused sequence that plays forward or
 * backward. A non-rewindable item moves once and then ignores clicks.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

[Serializable]
public class MoveInfo {
    public RectTransform m_Trans;
    public Vector2 m_TargetPos;
    public float m_Delay;
    public float m_Time = 1;
}

public class MoveItem : OperationBase, IPointerClickHandler {
    public MoveInfo[] m_MoveInfos;
    public bool m_CanRewind;

    /// <summary>
    /// Exists only when m_CanRewind is set.
    /// </summary>
    private Sequence m_Tweener;

    public override void Init() {

        if (m_CanRewind) {
            // Kept alive and paused so it can be replayed in both directions instead of starting
            // at Init.
            m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();
            for (int i = 0; i < m_MoveInfos.Length; i++) {
                m_Tweener.Insert(m_MoveInfos[i].m_Delay, m_MoveInfos[i].m_Trans.DOAnchorPos(m_MoveInfos[i].m_TargetPos, m_MoveInfos[i].m_Time));
            }
            // Restores a saved moved state by jumping to the end of the sequence.
            if (m_Value == 1) {
                m_Tweener.Complete();
            }
        } else if (m_Value == 1) {
            for (int i = 0; i < m_MoveInfos.Length; i++) {
                // Without a sequence, the saved state is applied by setting positions directly.
                m_MoveInfos[i].m_Trans.anchoredPosition = m_MoveInfos[i].m_TargetPos;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        // moved for good: nothing to do, and the needed item stays in the bag
        if (m_Value == 1 && !m_CanRewind)
            return;
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // The required item is checked and consumed before the direction is chosen, so a rewind
        // click also needs it and also uses it up.
        if (!string.IsNullOrEmpty(m_NeedItemName)) {
            if (bag.IsSelect(m_NeedItemName)) {
                if (m_ItemDestroy) {
                    bag.UseItem(m_ItemDestroy);
                }
            } else {
                if (!string.IsNullOrEmpty(m_FloatingTextId)) {
                    UIRoot.Instance.ShowTop(m_FloatingTextId);
                }
                return;
            }
        }
        if (m_Value == 1) {
            if (!m_CanRewind)
                return;
            m_Tweener.PlayBackwards();
            m_Value = 0;
        } else {
            if (m_CanRewind) {
                m_Tweener.PlayForward();
            } else {
                // An unstored sequence that DOTween starts automatically. Because m_Value becomes
                // 1, clicks after this are ignored.
                Sequence sequence = DOTween.Sequence();
                for (int i = 0; i < m_MoveInfos.Length; i++) {
                    sequence.Insert(m_MoveInfos[i].m_Delay, m_MoveInfos[i].m_Trans.DOAnchorPos(m_MoveInfos[i].m_TargetPos, m_MoveInfos[i].m_Time));
                }
            }
            m_Value = 1;
        }
    }
}
