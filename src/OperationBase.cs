/*
 * Abstract base for operations. Each constructed instance adds itself to MissionManagerEx's
 * m_Operations, and subclasses supply Init.
 */
using UnityEngine;

public abstract class OperationBase : MonoBehaviour 
{
    public string m_OperationName;
    public string m_NeedItemName;
    public string m_FloatingTextId;
    public bool m_ItemDestroy;
    public int m_Value;

    public OperationBase()
    {
        MissionManagerEx.Instance.m_Operations.Add(this);
    }

    public abstract void Init();
}

[System.Serializable]
public class ChapterOperationDatas
{
    /// <summary>
    /// Wraps an operation array so it serializes as a single field.
    /// </summary>
    public OperationBase[] m_ChapterOperationDatas;
}
