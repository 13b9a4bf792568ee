/*
 * Lets a UI image be dragged inside its parent rect. The offset taken when the drag begins keeps
 * the grab point under the pointer, and each drag step moves the anchored position within m_Min
 * and m_Max.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class DragBase : MonoBehaviour ,IDragHandler, IBeginDragHandler,IEndDragHandler
{
    public RectTransform m_trans { get; protected set; }
    public RectTransform m_parent { get; protected set; }
    protected Camera m_camera;
    protected Vector2 m_NowPos;
    protected Vector2 m_Offset;

    public Vector2 m_Max = new Vector2(9999, 9999);
    /// <summary>
    /// The ±9999 defaults leave the position in effect unbounded.
    /// </summary>
    public Vector2 m_Min = new Vector2(-9999, -9999);

    private bool m_Init;

    private void Awake()
    {
        // Init is public and virtual, so it may already have run; the flag stops Awake from
        // repeating it.
        if (m_Init)
            return;

        Init();
    }

    public virtual void Init()
    {
        m_trans = transform as RectTransform;
        m_parent = m_trans.parent.transform as RectTransform;
        m_camera = UIRoot.Instance.m_Canvas.worldCamera;
        m_Init = true;

    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        Vector2 position;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera,out position);
        // Example: an anchored position of (100, 50) with the pointer at (90, 40) gives an offset
        // of (10, 10). Moving the pointer to (200, 40) then places the image at (210, 50).
        m_Offset = m_trans.anchoredPosition - position;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, eventData.position, m_camera, out m_NowPos);
        m_NowPos += m_Offset;
        m_NowPos.x = Mathf.Clamp(m_NowPos.x, m_Min.x, m_Max.x);
        m_NowPos.y = Mathf.Clamp(m_NowPos.y, m_Min.y, m_Max.y);
        m_trans.anchoredPosition = m_NowPos;
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
    }
}
