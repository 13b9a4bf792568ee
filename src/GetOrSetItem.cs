/*
 * Handles a click on a scene object that hands out bag items, saves the operation, and then
 * changes which images and objects are shown. A click first checks that any required item is
 * selected. It then adds the listed items, records m_OperationName, and applies SmoothHandle
 * either at once or after m_DelayStart. SmoothHandle ends by calling the current mission's public
 * method of the same name through reflection. Handle sets the same final visuals without that
 * call.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Reflection;

public class GetOrSetItem : OperationBase, IPointerClickHandler {
    public Image[] m_HideImages;
    public Image[] m_RayCastFalseImages;
    public Image[] m_ShowImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;

    /// <summary>
    /// Each name is looked up through GameDataManager and added to the bag on every successful
    /// click.
    /// </summary>
    public string[] m_GetItemName;
    public float m_DelayStart;
    public GameObject[] m_hideObject;
    public GameObject[] m_showObject;

    [Tooltip("已经完成的回调")]
    public EventTrigger m_EventTriggerComplete;

    public override void Init() {

    }

    /// <summary>
    /// A required item must be selected. If it is not, the optional floating text shows and nothing
    /// else happens, so no items are given and nothing is saved.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
        if (!string.IsNullOrEmpty(m_NeedItemName)) {
            if (bag.IsSelect(m_NeedItemName)) {
                if (m_ItemDestroy) {
                    // The selected item is consumed only when m_ItemDestroy is set. Otherwise it
                    // stays in the bag.
                    bag.UseItem(m_ItemDestroy);
                }
            } else {
                if (!string.IsNullOrEmpty(m_FloatingTextId)) {
                    UIRoot.Instance.ShowTop(m_FloatingTextId);
                }
                return;
            }
        }
        for (int i = 0; i < m_GetItemName.Length; i++) {
            bag.GetItem(GameDataManager.GetItemInfo(m_GetItemName[i]));
        }
        // The operation is saved before any visual change, including the delayed case.
        GameDataManager.SaveOperationData(m_OperationName);

        // With a delay, the mission's "Pre" method runs at once and SmoothHandle runs later. For
        // an operation "X", PreX is called now and X after m_DelayStart.
        if (m_DelayStart > 0) {
            CoroutineManager.Instance.DelayStart(m_DelayStart, SmoothHandle);
            var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod("Pre" + m_OperationName);
            if (method != null)
                method.Invoke(MissionManager.Instance.m_MissionNow, null);
        } else {
            SmoothHandle();
        }

        // This fires right after scheduling, so in the delayed case it runs before SmoothHandle.
        if (m_EventTriggerComplete != null && m_EventTriggerComplete.m_CallBackEvent != null) {
            m_EventTriggerComplete.m_CallBackEvent.Invoke();
        }
    }

    /// <summary>
    /// Applies the hide, show, visibility and raycast changes, then activates and deactivates the
    /// listed objects.
    /// </summary>
    public void SmoothHandle() {
        for (int i = 0; i < m_HideImages.Length; i++) {
            m_HideImages[i].Hide();
        }
        for (int i = 0; i < m_ShowImages.Length; i++) {
            m_ShowImages[i].Show();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++) {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++) {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++) {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++) {
            m_RayCastFalseImages[i].raycastTarget = false;
        }

        for (int i = 0; i < m_hideObject.Length; i++) {
            m_hideObject[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_showObject.Length; i++) {
            m_showObject[i].gameObject.SetActive(true);
        }

        // The lookup with no binding flags finds only public methods. The found method is invoked
        // with no arguments, and a missing one is skipped silently.
        var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName);
        if (method != null)
            method.Invoke(MissionManager.Instance.m_MissionNow, null);
    }

    /// <summary>
    /// Sets the same end state as SmoothHandle but uses InVisiable and Visiable in place of Hide
    /// and Show. It does not call the mission.
    /// </summary>
    public void Handle() {
        for (int i = 0; i < m_HideImages.Length; i++) {
            m_HideImages[i].InVisiable();
        }
        for (int i = 0; i < m_ShowImages.Length; i++) {
            m_ShowImages[i].Visiable();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++) {
            m_VisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++) {
            m_InVisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++) {
            m_RayCastTrueImages[i].raycastTarget = true;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++) {
            m_RayCastFalseImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_hideObject.Length; i++) {
            m_hideObject[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_showObject.Length; i++) {
            m_showObject[i].gameObject.SetActive(true);
        }
    }
}
