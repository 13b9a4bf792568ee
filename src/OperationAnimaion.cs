/*
 * Plays a clickable, reversible animation step. Init builds one paused DOTween sequence from
 * m_AnimInfos. Once any required bag item is selected, a click plays the sequence forward, and its
 * completion runs the shared CompleteTween scene changes, grants and removes bag items and saves
 * the operation. A click after completion (m_Value 1) undoes the item changes and plays the
 * sequence backwards. The rewind then resets the callback counter and calls FlipTween to revert
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

[System.Serializable]
public class TransformRotate
{
    public Image m_RotateImages;
    public Vector3 m_Rotate;
}

public class OperationAnimaion : OperationBaseNew, IPointerClickHandler
{
    public AnimationInfo[] m_AnimInfos;
    public bool m_CanRewind;

    [Tooltip("执行动画之前把图片改为显示状态")]
    public Image m_BeforeAinmationShow;

    protected Sequence m_Tweener;

    public override void Init()
    {
        base.Init();
        GenerateSequence();
    }

    /// <summary>
    /// Counts finished entries. Each tween's completion runs the callback of m_AnimInfos[index] and
    /// then advances the counter, and rewinding sets it back to 0.
    /// </summary>
    int index;

    public virtual void GenerateSequence()
    {
        // The sequence is kept alive and paused so the same one can play forward, then backwards,
        // then forward again.
        m_Tweener = DOTween.Sequence().SetAutoKill(false).Pause();
        for (int i = 0; i < m_AnimInfos.Length; i++)
        {
            switch (m_AnimInfos[i].m_AnimType)
            {
                case AnimType.Move:
                    // Each entry is inserted at its own m_Delay from the start of the sequence, so
                    // entries overlap unless their delays space them apart.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOAnchorPos(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time, false).OnComplete(() =>
                    {
                        if (m_AnimInfos[index].m_CallBack != null)
                            m_AnimInfos[index].m_CallBack.m_CallBackEvent.Invoke();
                        index++;
                        Debug.Log("Tweener Move OnComplete");
                    }));
                    break;
                case AnimType.PunchRotate:
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOPunchRotation(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time, m_AnimInfos[i].m_Vibrato, 1f).OnComplete(() =>
                    {
                        if (m_AnimInfos[index].m_CallBack != null)
                            m_AnimInfos[index].m_CallBack.m_CallBackEvent.Invoke();
                        index++;
                        Debug.Log("Tweener PunchRotate OnComplete");
                    }));
                    break;
                case AnimType.Rotate:
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DORotate(m_AnimInfos[i].m_Value, m_AnimInfos[i].m_Time).OnComplete(() =>
                    {
                        if (m_AnimInfos[index].m_CallBack != null)
                            m_AnimInfos[index].m_CallBack.m_CallBackEvent.Invoke();
                        index++;
                        Debug.Log("Tweener Rotate OnComplete");
                    }));
                    break;
                case AnimType.Jump:
                    // The jump height is fixed at 50 with one jump, and m_Value is the local end
                    // position.
                    m_Tweener.Insert(m_AnimInfos[i].m_Delay, m_AnimInfos[i].m_Trans.DOLocalJump(m_AnimInfos[i].m_Value, 50f, 1, m_AnimInfos[i].m_Time, false).OnComplete(() =>
                    {
                        if (m_AnimInfos[index].m_CallBack != null)
                            m_AnimInfos[index].m_CallBack.m_CallBackEvent.Invoke();
                        index++;
                        Debug.Log("Tweener Jump OnComplete");
                    }));
                    break;
                case AnimType.Fade:
                    for (int j = 0; j < m_AnimInfos[i].m_Image.Length; j++)
                    {
                        // The target alpha comes from m_Value.z; x and y play no part in fades.
                        Tweener fade = m_AnimInfos[i].m_Image[j].DOFade(m_AnimInfos[i].m_Value.z, m_AnimInfos[i].m_Time);
                        // the entry's callback once, on its first image's fade
                        m_Tweener.Insert(m_AnimInfos[i].m_Delay, j > 0 ? fade : fade.OnComplete(() =>
                        {
                            if (m_AnimInfos[index].m_CallBack != null)
                                m_AnimInfos[index].m_CallBack.m_CallBackEvent.Invoke();
                            index++;
                            Debug.Log("Tweener Fade OnComplete");
                        }));
                    }
                    break;
                case AnimType.Interval:
                    // An Interval entry inserts only a callback at m_Delay and adds no tween of
                    // its own.
                    m_Tweener.InsertCallback(m_AnimInfos[i].m_Delay, () =>
                     {
                         if (m_AnimInfos[index].m_CallBack != null)
                             m_AnimInfos[index].m_CallBack.m_CallBackEvent.Invoke();
                         index++;
                         Debug.Log("Tweener Move OnComplete");
                     });
                    break;
                default:
                    break;
            }
        }

        // Reaching the end applies the completed state, and reaching the start after PlayBackwards
        // reverts it.
        m_Tweener.OnComplete(() =>
        {
            CompleteTween();
        });
        m_Tweener.OnRewind(() =>
        {
            index = 0;
            FlipTween();
        });
    }

    public void playKillSound()
    {
        if (m_Value>0)
        {
            return;
        }else
        {
            
        }
    }
    public void playSoundEffect(string soundName)
    {
        if (m_Value > 0)
        {
            return;
        }
        else
        {
        }
    }




    public override void CompleteTween()
    {
        base.CompleteTween();
        // An m_Value of 0 marks a first forward completion. The base call above checks m_Value
        // before it is set to 1 here, so the base class still schedules its completion event.
        if (m_Value <= 0)
        {
            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            for (int i = 0; i < m_GetItemNames.Length; i++)
            {
                bag.GetItem(GameDataManager.GetItemInfo(m_GetItemNames[i]), true);
            }
            for (int i = 0; i < m_DeleteItemNames.Length; i++)
            {
                bag.DeleteItem(m_DeleteItemNames[i]);
            }
            // Marks the step as done, so the next click takes the undo path.
            m_Value = 1;
            GameDataManager.SaveOperationData(m_OperationName);
        }
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        // When m_NeedSelectItemName is set and that item is not selected in the bag, the click
        // does nothing except show the optional failure text.
        if (!string.IsNullOrEmpty(m_NeedSelectItemName))
        {
            if (!bag.IsSelect(m_NeedSelectItemName))
            {
                if (!string.IsNullOrEmpty(m_FailedTopTextId))
                {
                    UIRoot.Instance.ShowTop(m_FailedTopTextId);
                }
                return;
            }
        }

        // Undo swaps the item lists: items granted on completion are deleted and deleted ones are
        // given back. The reverse play then ends in OnRewind.
        if (m_Value == 1)
        {
            for (int i = 0; i < m_GetItemNames.Length; i++)
            {
                bag.DeleteItem(m_GetItemNames[i]);
            }
            for (int i = 0; i < m_DeleteItemNames.Length; i++)
            {
                bag.GetItem(GameDataManager.GetItemInfo(m_DeleteItemNames[i]), true);
            }
            m_Value = 0;
            m_Tweener.PlayBackwards();

        }
        else
        {
            // The optional image is made visible first, before either the sequence or the
            // immediate completion runs.
            if (m_BeforeAinmationShow)
            {
                m_BeforeAinmationShow.Visiable();
            }

            // With no entries there is nothing to play, so the completed state is applied at once.
            if (m_AnimInfos.Length <= 0)
            {
                CompleteTween();
            }
            else
            {
                m_Tweener.PlayForward();
            }
        }
    }
}
