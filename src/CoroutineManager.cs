/*
 * Runs coroutines for objects that are not MonoBehaviours or that may be deactivated. DelayStart
 * calls an action after a number of real seconds (it runs on under Time.timeScale 0, as the hint
 * window's rating unlock needs); AddCoroutine keeps one coroutine per key and
 * stops the earlier one when a new one starts under the same key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
	private static CoroutineManager m_Instance;

	public static CoroutineManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
			}
			return m_Instance;
		}
	}

	private Dictionary<string, Coroutine> m_CoroutineDic = new Dictionary<string, Coroutine>();

	/// <summary>
	/// 延时执行
	/// </summary>
	public void DelayStart(float delayTime, Action action)
	{
		StartCoroutine(DelayCoroutine(delayTime, action));
	}

	IEnumerator DelayCoroutine(float delayTime, Action action)
	{
		float end = Time.realtimeSinceStartup + delayTime;
		while (Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// 按Key启动协程，同Key的旧协程会被停止
	/// </summary>
	public void AddCoroutine(string key, IEnumerator routine)
	{
		Coroutine coroutine;
		if (m_CoroutineDic.TryGetValue(key, out coroutine))
		{
			StopCoroutine(coroutine);
		}
		m_CoroutineDic[key] = StartCoroutine(routine);
	}
}
