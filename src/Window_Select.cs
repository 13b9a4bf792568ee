/*
 * An empty window type with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Select : WindowBase
{
}
