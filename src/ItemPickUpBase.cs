/*
 * Makes a UI element draggable. While it is dragged it follows the pointer and reports each move
 * to the attached mission. On release it reports the drop, then snaps back to its rest point
 * unless isPickUpPoint is false. Hovering enlarges it to 1.25 scale, and leaving or releasing
 * restores scale 1. isTouch gates dragging, release and hover enlargement, but not the reset on
 * pointer exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemPickUpBase : MonoBehaviour,IDragHandler,IEndDragHandler,IPointerEnterHandler,IPointerExitHandler
{
    public Vector3 bombPoint;
    public Vector3 itemPickUpPoint;
    public string itemName;
    public MissionBase mission;
    public bool isPickUpPoint = true;
    public bool isTouch = true;
    // Use this for initialization
    void Start ()
    {
        Debug.Log("MisssionBomb2 Start ");
        RectTransform bombRectTransform = this.gameObject.GetComponent<RectTransform>();
        // Records the starting world position as the rest point that OnEndDrag snaps back to.
        bombPoint = bombRectTransform.position;
        // Starting value only; OnEndDrag overwrites it with the element's local position on every
        // release.
        itemPickUpPoint = new Vector3(-240f, -326f,1f);
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

    /// <summary>
    /// 设置停止位置
    /// </summary>
    public void setStopPoint(Vector3 postion)
    {
        RectTransform bomb2RectTransform = this.gameObject.GetComponent<RectTransform>();
        bomb2RectTransform.position = postion;
        // Also moves the rest point, so later releases snap back here instead of to the start
        // position.
        bombPoint = postion;
    }


    // 将Vector3转换成Vector2
    public Vector2 Vector3ToVector2(Vector3 postion)
    {
        return new Vector2(postion.x, postion.y);
    }

    // 鼠标附托龙松开事件
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (isTouch)
        {
            this. gameObject.SetActive(true);
            RectTransform bombRectTransform = this.gameObject.GetComponent<RectTransform>();
            // 设置 炸弹携带指针点坐标
            itemPickUpPoint = bombRectTransform.localPosition;
            // The drop position is stored before this callback, so itemPickDown can read it. The
            // callback can also still change isPickUpPoint or bombPoint before the snap-back below
            // reads them.
            if (mission)
            {   // 鼠标放开
                mission.itemPickDown(this);
            }
            // 设置炸弹最终坐标
            if (isPickUpPoint)
            {
                bombRectTransform.position = bombPoint;
            }

            setNomalBomb();
        }
    }
    // 鼠标附托事件判定
    public virtual void OnDrag(PointerEventData data)
    {
        if (isTouch)
        {
            RectTransform bombRectTransform = this.gameObject.GetComponent<RectTransform>();
            // 获取 正在拖动中的 对象 的坐标
            Vector3 worldPosition;
            // Projects the screen pointer onto the element's plane; if that fails, the element
            // stays where it is and the mission is not told of a move.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(bombRectTransform, data.position, data.pressEventCamera, out worldPosition))
            {
                // 鼠标拖动过程
                bombRectTransform.position = worldPosition;

                if (mission)
                {
                    mission.itemPickMove(this);
                }
            }
        }
    }
    // 设置放大炸弹事件
    protected void setBigBomb()
    {
        RectTransform bombRectTransform = this.gameObject.GetComponent<RectTransform>();
        bombRectTransform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
    }
    // 设置缩小炸弹事件
    protected void setNomalBomb()
    {
        RectTransform bombRectTransform = this.gameObject.GetComponent<RectTransform>();
        bombRectTransform.localScale = new Vector3(1f, 1f, 1f);
    }
    // 鼠标悬停时放大炸弹
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isTouch)
        {
            setBigBomb();
        }
    }
    // 鼠标离开是啊复位炸弹
    public void OnPointerExit(PointerEventData eventData)
    {
        // Runs whatever isTouch is, so an element enlarged before touch was turned off still
        // shrinks back.
        setNomalBomb();
    }
}
