/*
 * One slot in the bag window. Init caches the owning Window_Bag, the icon's RectTransform and its
 * Outline. Refresh fills the slot and shows it, and Clear empties it and hides it. A click hands
 * the slot to the bag's SelectItem, which can then call Select or UnSelect to switch the outline
 * and the 1.25 icon scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class BagItem : MonoBehaviour
{
    public Image m_Trigger;
    public Image m_Icon;
    public Window_Bag m_Bag { get; private set; }
    public RectTransform m_IconTrans { get; private set; }

    public ItemInfo m_Info { get; private set; }

    private Outline m_OutLine;

    public void Init(Window_Bag bag)
    {
        m_Bag = bag;
        m_IconTrans = m_Icon.rectTransform;
        m_OutLine = m_Icon.GetComponent<Outline>();
    }

    public void Refresh(ItemInfo info)
    {
        m_Info = info;
        m_Icon.sprite = info.m_Sprite;
        m_Trigger.raycastTarget = true;
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
    }

    public void Clear()
    {
        m_Icon.enabled = false;
        m_Trigger.raycastTarget = false;
        gameObject.SetActive(false);

        m_Info = null;
    }

    public void UnSelect()
    {
        m_OutLine.enabled = false;
        m_IconTrans.localScale = new Vector3(1, 1, 1);
    }

    public void Select()
    {
        m_OutLine.enabled = true;
        m_IconTrans.localScale = new Vector3(1.25f, 1.25f, 1.25f);
    }

    /// <summary>
    /// The click sound plays before the empty check, so a cleared slot still makes the sound but
    /// selects nothing.
    /// </summary>
    public void Btn_ItemClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (m_Info == null)
            return;

        m_Bag.SelectItem(this);
    }

}
