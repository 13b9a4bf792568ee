/*
 * Base panel that registers itself with MissionManagerEx when constructed and opens through
 * MissionManager. Open and Close only toggle the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelBase : MonoBehaviour
{
    // 板打开关闭时候的动画，暗门开关
    public bool[] m_IsDrakOpenClose = new bool[2];

    public PanelBase()
    {
        // Runs in the constructor, so registration happens whenever the component object is
        // created, before Awake.
        MissionManagerEx.Instance.m_Panels.Add(this);
    }


	public virtual void Btn_Open()
    {
        MissionManager.Instance.OpenPanel(this);
    }

    public virtual void Init()
    {
    }

    public virtual void Open()
    {

        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

}
