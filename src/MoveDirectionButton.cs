/*
 * Turns horizontal drags into a three-state direction (none, left, right) and reports each change
 * to the mission through MoveDirection. A drag must pass 150 units beyond the reference point set
 * at drag start. Each change moves the state one step and makes the current point the new
 * reference, so going from left to right takes two such moves, passing through none.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveDirectionButton : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public MissionBase mission;

    private Vector2 lastPos;

    public enum MoveDirectionVector
    {
        nullVector, // 无方向
        left,       // 左
        right       // 右
    }
    public MoveDirectionVector currentVector;

    //初始化定义为true
    public bool isTouch = true;
    //滑动检测
    private float interval = 150f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        // Clears the reference point; the direction state is kept for the next drag.
        lastPos = Vector2.zero;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        lastPos = eventData.position;
    }

    public virtual void OnDrag(PointerEventData data)
    {
        bool isChange = false;
        if (isTouch)
        {
            // Example: a drag starting at x 500 goes from none to left at 340, and the reference
            // becomes 340. Dragging back past 490 returns the state to none, while dragging
            // further left changes nothing.
            if (data.position.x + interval < lastPos.x)
            {
                if (currentVector == MoveDirectionVector.nullVector)
                {
                    currentVector = MoveDirectionVector.left;
                    isChange = true;
                }
                else if (currentVector == MoveDirectionVector.right)
                {
                    currentVector = MoveDirectionVector.nullVector;
                    isChange = true;
                }
            }
            else if (lastPos.x + interval < data.position.x)
            {
                if (currentVector == MoveDirectionVector.nullVector)
                {
                    currentVector = MoveDirectionVector.right;
                    isChange = true;
                }
                else if (currentVector == MoveDirectionVector.left)
                {
                    currentVector = MoveDirectionVector.nullVector;
                    isChange = true;
                }

            }
            // Without a mission, the state still changes but the reference point stays where it
            // was.
            if (isChange && mission)
            {
                lastPos = data.position;
                mission.MoveDirection(this);
            }
        }
    }

}
