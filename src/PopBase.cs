/*
 * Base pop-up that registers itself with MissionManagerEx when constructed. Its buttons route
 * through MissionManager, and Open brings it to the front before activating it.
 */
using UnityEngine;

public class PopBase : MonoBehaviour
{

    public bool m_ShowFg = true;

    public PopBase()
    {
        MissionManagerEx.Instance.m_Pops.Add(this);
    }

    public virtual void Init(params string[] paramters)
    {
		Debug.Log("PopBase  Init");
    }

    public virtual void Btn_Open()
    {
		Debug.Log("PopBase  Btn_Open");

        MissionManager.Instance.OpenPop(this);
    }

    public virtual void Btn_Close()
    {
		Debug.Log("PopBase  Btn_Close");

        MissionManager.Instance.ClosePop();
    }

    public virtual void Open()
    {
		Debug.Log("PopBase  Open");

		// Moving to the last sibling draws the pop above its siblings.
		transform.SetAsLastSibling ();
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
		Debug.Log("PopBase  Close");

        gameObject.SetActive(false);
    }

}
