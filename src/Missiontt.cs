/*
 * A MissionBase subclass that exposes three Image fields and an array of RectTransforms for the
 * inspector; its Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class Missiontt : MissionBase
{


    public Image m_NextMissionCursor;
    public Image m_SetDoorHandImage;
    public Image m_ShovelImage;

    public RectTransform[] m_BoomTrans;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
