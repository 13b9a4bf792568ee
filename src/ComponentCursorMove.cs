/*
 * Bobs a UI element 15 units toward m_Direction and back every 0.5 seconds, without end. It
 * resumes the looping tween on enable and pauses it on disable.
 */
using UnityEngine;
using DG.Tweening;

public class ComponentCursorMove : MonoBehaviour
{
    public CursorDirection m_Direction;

    private RectTransform m_Trans;

    private void Awake()
    {
        m_Trans = GetComponent<RectTransform>();
        Vector2 targetPos = m_Trans.anchoredPosition;
        switch (m_Direction)
        {
            case CursorDirection.Down:
                targetPos.y -= 15;
                break;
            case CursorDirection.Up:
                targetPos.y += 15;
                break;
            case CursorDirection.Left:
                targetPos.x -= 15;
                break;
            case CursorDirection.Right:
                targetPos.x += 15;
                break;
            default:
                break;
        }
        // The tween is not auto-killed, so OnEnable and OnDisable can replay and pause it. A
        // direction outside the four cases gives a tween to the current position.
        m_Trans.DOAnchorPos(targetPos, 0.5f).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false);
    }

    private void OnEnable()
    {
        m_Trans.DOPlayForward();
    }

    private void OnDisable()
    {
        m_Trans.DOPause();
    }
}
