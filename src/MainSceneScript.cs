/*
 * Defines an empty callback-marker attribute, and a behaviour whose stageButton loads the scene at
 * the given build index.
 */
#pragma warning disable 1591

using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

public class MainSceneScript : MonoBehaviour
{

    public void StartButton(int index)
    {
    }

    public void stageButton(int index)
    {
        Application.LoadLevel(index);
    }

}
