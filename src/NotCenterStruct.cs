/*
 * Pairs a registered target with the callback to run for it.
 */
using System;
using Norvario.SDK;

public struct NotCenterStruct
{
    public object regTaget;
    public Action<object> action;
}
