/*
 * Clicking starts the chat paragraph m_ParagraphId and passes m_IsSave through to
 * Window_Chat.ChargeStartChat.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ComponentChargeChat : MonoBehaviour ,IPointerClickHandler
{
    public string m_ParagraphId;
    public bool m_IsSave = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        Window_Chat.ChargeStartChat(m_ParagraphId, m_IsSave);
    }
}
