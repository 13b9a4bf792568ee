/*
 * Builds and plays a set of DOTween animations on UI elements when the object is clicked, and
 * tracks whether it has been played through m_Value from OperationBase (1 means played forward).
 * With m_CanRewind set, Init builds one paused, persistent sequence, and later clicks run it
 * forward or backward. Without it, each forward click builds a fresh one-shot sequence, and clicks
 * after that are ignored. On restore, Init uses m_Value to put the elements straight into their
 * end state.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One animation step. Which fields matter depends on m_AnimType: the image types use m_Image, and
/// the transform types use m_Trans.
/// </summary>
[Serializable]
public class AnimationInfo {
    public AnimType m_AnimType;

    public Image[] m_Image;
    public RectTransform m_Trans;

    /// <summary>
    /// Meaning depends on the type. ImageColor reads it as colour components, Vector3 as the target
    /// anchored position, Scale as the target scale, and Fade reads only x as the target alpha.
    /// ShakePosition uses x as the duration and y as the strength.
    /// </summary>
    public Vector3 m_Value;

    public float m_Delay;
    /// <summary>
    /// Duration of the tween in seconds. It is ignored by ShakePosition, which takes its duration
    /// from m_Value.x, and by DelayCallBack.
    /// </summary>
    public float m_Time = 1;
    public EventTrigger m_CallBack;
    /// <summary>
    /// Passed only to the ShakePosition tween, together with m_Randomness.
    /// </summary>
    public int m_Vibrato = 10;
    public int m_Randomness = 90;
}

public class AnimationItem : OperationBase, IPointerClickHandler {
    public AnimationInfo[] m_AnimationInfos;
    public bool m_CanRewind;

    /// <summary>
    /// Created only when m_CanRewind is true, so every use of it sits behind that flag.
    /// </summary>
    private Sequence m_Tweener;

    public override void Init() {
        if (m_CanRewind) {
            // Auto-kill is off so the sequence survives finishing and can be replayed both ways.
            // It is paused so that building it in Init does not start it.
            m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();
            // Each step is inserted at its own m_Delay from the sequence start, so the steps
            // overlap rather than run one after another.
            for (int i = 0; i < m_AnimationInfos.Length; i++) {
                switch (m_AnimationInfos[i].m_AnimType) {
                    case AnimType.ImageColor:
                        for (int j = 0; j < m_AnimationInfos[i].m_Image.Length; j++) {
                            m_Tweener.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Image[j].DOColor(new Color(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Value.y, m_AnimationInfos[i].m_Value.z, m_AnimationInfos[i].m_Value.z), m_AnimationInfos[i].m_Time));
                        }
                        break;
                    case AnimType.Vector3:
                        m_Tweener.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Trans.DOAnchorPos3D(m_AnimationInfos[i].m_Value, m_AnimationInfos[i].m_Time));
                        break;
                    case AnimType.Scale:
                        m_Tweener.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Trans.DOScale(m_AnimationInfos[i].m_Value, m_AnimationInfos[i].m_Time));
                        break;
                    case AnimType.Fade:
                        for (int j = 0; j < m_AnimationInfos[i].m_Image.Length; j++) {
                            m_Tweener.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Image[j].DOFade(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Time));
                        }
                        break;
                    case AnimType.ShakePosition:
                        // The arguments map to duration, strength, vibrato, randomness, no
                        // snapping and fade-out.
                        m_Tweener.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Trans.DOShakeAnchorPos(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Value.y, m_AnimationInfos[i].m_Vibrato, m_AnimationInfos[i].m_Randomness, false, true));
                        break;
                    case AnimType.DelayCallBack:
                        // Copied to a local so that each lambda keeps its own entry. Capturing the
                        // loop counter would leave it equal to Length by the time the callback
                        // fires.
                        AnimationInfo callBackInfo = m_AnimationInfos[i];
                        m_Tweener.InsertCallback(callBackInfo.m_Delay, () => callBackInfo.m_CallBack.m_CallBackEvent.Invoke());
                        break;
                }
            }
            // When the saved state is already played, the sequence jumps to its end, so a later
            // click rewinds from there.
            if (m_Value == 1) {
                m_Tweener.Complete();
            }
        } else if (m_Value == 1) {
            for (int i = 0; i < m_AnimationInfos.Length; i++) {
                switch (m_AnimationInfos[i].m_AnimType) {
                    case AnimType.ImageColor:
                        for (int j = 0; j < m_AnimationInfos[i].m_Image.Length; j++) {
                            m_AnimationInfos[i].m_Image[j].SetColorAlpha(new Color(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Value.y, m_AnimationInfos[i].m_Value.z, m_AnimationInfos[i].m_Value.z));
                        }
                        break;
                    case AnimType.Vector3:
                        m_AnimationInfos[i].m_Trans.anchoredPosition3D = m_AnimationInfos[i].m_Value;
                        break;
                    case AnimType.Scale:
                        m_AnimationInfos[i].m_Trans.localScale = m_AnimationInfos[i].m_Value;
                        break;
                    case AnimType.Fade:
                        for (int j = 0; j < m_AnimationInfos[i].m_Image.Length; j++) {
                            m_AnimationInfos[i].m_Image[j].SetColorAlpha(m_AnimationInfos[i].m_Value.x);
                        }
                        break;
                    case AnimType.ShakePosition:
                        // Shake has no end state to set, so it still plays here as a live tween.
                        m_AnimationInfos[i].m_Trans.DOShakeAnchorPos(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Value.y, m_AnimationInfos[i].m_Vibrato, m_AnimationInfos[i].m_Randomness, false, true);
                        break;
                    case AnimType.DelayCallBack:
                        // The callback fires at once, with no delay.
                        m_AnimationInfos[i].m_CallBack.m_CallBackEvent.Invoke();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Toggles between the two states. A played item rewinds only if rewinding is allowed, and
    /// otherwise the click does nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        if (m_Value == 1) {
            if (!m_CanRewind)
                return;
            m_Tweener.PlayBackwards();
            m_Value = 0;
        } else {
            if (m_CanRewind) {
                m_Tweener.PlayForward();
            } else {
                // The sequence is not stored. DOTween starts it on its own, and m_Value then marks
                // the item as done for good.
                Sequence sequence = DOTween.Sequence();
                for (int i = 0; i < m_AnimationInfos.Length; i++) {
                    switch (m_AnimationInfos[i].m_AnimType) {
                        case AnimType.ImageColor:
                            for (int j = 0; j < m_AnimationInfos[i].m_Image.Length; j++) {
                                sequence.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Image[j].DOColor(new Color(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Value.y, m_AnimationInfos[i].m_Value.z, m_AnimationInfos[i].m_Value.z), m_AnimationInfos[i].m_Time));
                            }
                            break;
                        case AnimType.Vector3:
                            sequence.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Trans.DOAnchorPos3D(m_AnimationInfos[i].m_Value, m_AnimationInfos[i].m_Time));
                            break;
                        case AnimType.Scale:
                            sequence.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Trans.DOScale(m_AnimationInfos[i].m_Value, m_AnimationInfos[i].m_Time));
                            break;
                        case AnimType.Fade:
                            for (int j = 0; j < m_AnimationInfos[i].m_Image.Length; j++) {
                                sequence.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Image[j].DOFade(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Time));
                            }
                            break;
                        case AnimType.ShakePosition:
                            sequence.Insert(m_AnimationInfos[i].m_Delay, m_AnimationInfos[i].m_Trans.DOShakeAnchorPos(m_AnimationInfos[i].m_Value.x, m_AnimationInfos[i].m_Value.y, m_AnimationInfos[i].m_Vibrato, m_AnimationInfos[i].m_Randomness, false, true));
                            break;
                        case AnimType.DelayCallBack:
                            AnimationInfo callBackInfo = m_AnimationInfos[i];
                            sequence.InsertCallback(callBackInfo.m_Delay, () => callBackInfo.m_CallBack.m_CallBackEvent.Invoke());
                            break;
                    }
                }
            }
            m_Value = 1;
        }
    }
}
