/*
 * Identifiers for every UI window, numbered in declaration order starting from zero at
 * Window_Start.
 */
using UnityEngine;


public enum WindowName
{
    Window_Start,
    Window_Bag,
    Window_Select,
    Window_Chat,
    Window_CW,
    Window_Common,
    Window_Setting,
    Window_Store,
    Window_Pause,
    Window_Aprise,
    Window_Hint,
    Window_BackUI,
    Window_AdRemove,
    Window_AlreadyBuyTip,
    Window_Share
}
