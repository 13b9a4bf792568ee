/*
 * Forwards pointer down and up on this UI element to the assigned mission's handlers; without a
 * mission, only the log line prints.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public MissionBase mission;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        print("按下！！！！");
        if (mission)
        {
            mission.OnPointerDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        print("抬起！！！！");
        if (mission)
        {
            mission.OnPointerUp();
        }
    }

}
