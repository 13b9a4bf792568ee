/*
 * Base for every window: Init records the window's name, Open activates it and brings it to the
 * front, and Close deactivates it.
 */
using UnityEngine;
/// <summary>
/// 二次元UI基类
/// </summary>
public class WindowBase : MonoBehaviour
{
    public Depth m_Depth;

    /// <summary>
    /// 窗口名
    /// </summary>
    public WindowName m_WindowName { get; private set; }

    /// <summary>
    /// Init 方法
    /// </summary>
    /// <param name="Name"></param>
    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    public virtual void Open()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        // Moving the window to the last sibling draws it above the others under the same parent.
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public virtual void Close()
    {
        if ( gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 按钮关闭窗口
    /// </summary>
    public void Btn_CloseWindow()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Calls the virtual Close, so subclass overrides such as restoring time scale also run.
        Close();
    }
}
