/*
 * Clicking shows the top text whose id is m_TextId through UIRoot.ShowTop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ComponentFloatingText : MonoBehaviour,IPointerClickHandler
{
    public string m_TextId;

    public void OnPointerClick(PointerEventData eventData)
    {
        UIRoot.Instance.ShowTop(m_TextId);
    }
}
