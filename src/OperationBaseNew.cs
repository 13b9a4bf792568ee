/*
 * Holds the shared configuration and scene-state switching for an operation step. CompleteTween
 * applies the completed state after an animation, then fires its follow-up event, the drama chat
 * and the finish text. Complete applies the same state for a step found already done, then fires
 * m_EventTriggerComplete and plays a sound. FlipTween reverses CompleteTween's state when an
 * animation is rewound. Each instance registers itself with MissionManagerEx when it is
 * constructed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

[System.Serializable]
public class EventTrigger
{
    /// <summary>
    /// A parameterless UnityEvent subclass made serializable so its listeners can be wired in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class CallBackEvent : UnityEvent
    {

    }
    [SerializeField]
    public CallBackEvent m_CallBackEvent = new CallBackEvent();
}

public class OperationBaseNew : MonoBehaviour
{
    [Tooltip("参数名称")]
    public SoundName m_soundName=SoundName.nullbgm;

    public string m_OperationName;
    public string m_NeedSelectItemName;
    public string m_FailedTopTextId;
    public string m_FailedChatTextId;

    public bool m_isRepetitionFailedChat = false;
    // 获取物品名称
    public string[] m_GetItemNames;
    //删除物品名称
    public string[] m_DeleteItemNames;

    public Image[] m_HideImages;
    public Image[] m_RayCastFalseImages;

    public Image[] m_ShowImages;
    public Image[] m_RayCastTrueImages;

    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;

    public GameObject[] m_ActiveTure;
    public GameObject[] m_ActiveFalse;
    public string m_DramaTextId;
    public string m_finishTopTextId;
    public string m_finishOperaionName;

    [Tooltip("已经完成的回调")]
    public EventTrigger m_EventTriggerComplete;

    [Tooltip("动画完成后回调")]
    public EventTrigger m_EventTriggerCompleteTween;

    [Tooltip("对话回调")]
    public EventTrigger m_EventChatComplete;

    /// <summary>
    /// A value of 0 or less means not yet done. The subclass shown here sets 1 on completion and 0
    /// on undo.
    /// </summary>
    public int m_Value;

    public OperationBaseNew()
    {
        // Registration happens in the constructor rather than in Awake, so the manager's list
        // grows as each instance is created.
        MissionManagerEx.Instance.m_OperationsNew.Add(this);
    }
    public virtual void Init()
    {

    }

    public virtual void CompleteTween()
    {
        // Every array below is read without a null check, so each one must at least be an empty
        // array.
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Hide();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            // The GameObject is activated first, because an image on an inactive object stays
            // unseen whatever its own state.
            m_ShowImages[i].gameObject.SetActive(true);
            m_ShowImages[i].Show();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_ActiveFalse.Length; i++)
        {
            m_ActiveFalse[i].SetActive(false);
        }
        for (int i = 0; i < m_ActiveTure.Length; i++)
        {
            m_ActiveTure[i].SetActive(true);
        }

        // m_Value is checked now, but the event runs 0.1 seconds later. A subclass that sets
        // m_Value right after calling this method still gets the event.
        if (m_Value <= 0)
        {
            CoroutineManager.Instance.DelayStart(0.1f, () =>
            {
                if (m_EventTriggerCompleteTween != null && m_EventTriggerCompleteTween.m_CallBackEvent != null)
                {
                    m_EventTriggerCompleteTween.m_CallBackEvent.Invoke();
                }
                CompleteShowChat();
            });
        }

        if (!string.IsNullOrEmpty(m_DramaTextId))
        {
            Window_Chat.ChargeStartChat(m_DramaTextId);
            // The callback is registered right after the chat starts, and it fires
            // m_EventChatComplete when Window_Chat runs its finish callback.
            Window_Chat.SetFinishCallBack(() =>
            {
                if (m_EventChatComplete != null && m_EventChatComplete.m_CallBackEvent != null)
                {
                    m_EventChatComplete.m_CallBackEvent.Invoke();
                }
            });
        }

        // The finish text shows only when both ids are set; m_finishOperaionName is not read
        // otherwise.
        if (!string.IsNullOrEmpty(m_finishOperaionName) && !string.IsNullOrEmpty(m_finishTopTextId))
        {
            UIRoot.Instance.ShowTop(m_finishTopTextId);
        }
    }

    /// <summary>
    /// Unlike CompleteTween, this uses Visiable and InVisiable for the hide and show lists. It
    /// neither starts a chat nor checks m_Value.
    /// </summary>
    public virtual void Complete()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].InVisiable();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].gameObject.SetActive(true);
            m_ShowImages[i].Visiable();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_ActiveFalse.Length; i++)
        {
            m_ActiveFalse[i].SetActive(false);
        }
        for (int i = 0; i < m_ActiveTure.Length; i++)
        {
            m_ActiveTure[i].SetActive(true);
        }
        if (m_EventTriggerComplete != null && m_EventTriggerComplete.m_CallBackEvent != null)
        {
            m_EventTriggerComplete.m_CallBackEvent.Invoke();
        }
        // Relies on enum order: only values declared after nullbgm play a sound.
        if (m_soundName > SoundName.nullbgm)
        {
            SoundManager.Instance.PlayEffect(m_soundName);
        }
        
    }

    /// <summary>
    /// Each list gets the opposite of CompleteTween's action. Hidden images are shown and shown
    /// ones hidden, and the raycast and active flags are inverted.
    /// </summary>
    public virtual void FlipTween()
    {
        for (int i = 0; i < m_HideImages.Length; i++)
        {
            m_HideImages[i].Show();
        }
        for (int i = 0; i < m_ShowImages.Length; i++)
        {
            m_ShowImages[i].Hide();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++)
        {
            m_VisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++)
        {
            m_InVisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++)
        {
            m_RayCastTrueImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++)
        {
            m_RayCastFalseImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_ActiveFalse.Length; i++)
        {
            m_ActiveFalse[i].SetActive(true);
        }
        for (int i = 0; i < m_ActiveTure.Length; i++)
        {
            m_ActiveTure[i].SetActive(false);
        }
    }

    protected void CompleteShowChat()
    {
    }
}
