/*
 * Toggles two states of the listed images and notifies the current mission of each change through
 * reflection. SmoothHandle applies the "on" state and calls the mission method named
 * m_OperationName + "1". SmoothFlip applies the exact reverse and calls m_OperationName + "0".
 * Handle sets the "on" state without the call.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetSetItem : OperationBase, IPointerClickHandler {
    public Image[] m_HideImages;
    public Image[] m_RayCastFalseImages;
    public Image[] m_ShowImages;
    public Image[] m_RayCastTrueImages;
    public Image[] m_InVisiableImages;
    public Image[] m_VisiableImages;

    public string m_ItemName;

    private Window_Bag m_Bag;
    public override void Init() {
        // Cached from the window manager at Init.
        m_Bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
    }

    public void OnPointerClick(PointerEventData eventData) {

    }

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

        // The int is appended as text. For an operation "Lamp", this looks up the public method
        // "Lamp1" and invokes it with no arguments, and only if it exists.
        var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + 1);
        if (method != null)
            method.Invoke(MissionManager.Instance.m_MissionNow, null);
    }

    /// <summary>
    /// Mirrors SmoothHandle list by list: each Show becomes Hide, each Visiable becomes InVisiable,
    /// and each raycast flag is inverted.
    /// </summary>
    public void SmoothFlip() {
        for (int i = 0; i < m_HideImages.Length; i++) {
            m_HideImages[i].Show();
        }
        for (int i = 0; i < m_ShowImages.Length; i++) {
            m_ShowImages[i].Hide();
        }
        for (int i = 0; i < m_VisiableImages.Length; i++) {
            m_VisiableImages[i].InVisiable();
        }
        for (int i = 0; i < m_InVisiableImages.Length; i++) {
            m_InVisiableImages[i].Visiable();
        }
        for (int i = 0; i < m_RayCastTrueImages.Length; i++) {
            m_RayCastTrueImages[i].raycastTarget = false;
        }
        for (int i = 0; i < m_RayCastFalseImages.Length; i++) {
            m_RayCastFalseImages[i].raycastTarget = true;
        }

        // For an operation "Lamp", this looks up "Lamp0".
        var method = MissionManager.Instance.m_MissionNow.GetType().GetMethod(m_OperationName + 0);
        if (method != null)
            method.Invoke(MissionManager.Instance.m_MissionNow, null);
    }

    /// <summary>
    /// Same end state as SmoothHandle, without Hide or Show and without the mission callback.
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
    }
}
