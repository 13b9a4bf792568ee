/*
 * Global event hub. Callbacks are stored per event name together with the object that registered
 * them. They run in registration order when the event fires and are removed by owner.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	private static NotificationCenter m_Instance;

	Dictionary<string, List<NotCenterStruct>> notifyDic = new Dictionary<string, List<NotCenterStruct>>();

	public static NotificationCenter Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new NotificationCenter();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// 注册obj参与全局事件
	/// </summary>
	/// <param name="action"></param>
	/// <param name="regTaget"></param>
	public void addObserver(System.Action<object> action, object regTaget, NotificationName enumName)
	{
		string name = enumName.ToString();
		NotCenterStruct notStruct;
		notStruct.regTaget = regTaget;
		notStruct.action = action;
		// The same target and action can be added more than once and will then run once per entry.
		if (notifyDic.ContainsKey(name))
		{
			notifyDic[name].Add(notStruct);
		}
		else
		{
			List<NotCenterStruct> list = new List<NotCenterStruct>();
			list.Add(notStruct);
			notifyDic.Add(name, list);
		}
	}

	/// <summary>
	/// 取消参与某一事件
	/// </summary>
	/// <param name="regTaget"></param>
	public void RemoveObserver(object regTaget)
	{
		foreach (var keyPair in notifyDic)
		{
			var valueList = keyPair.Value;
			for (int index = valueList.Count - 1; index >= 0; index--)
			{
				// Compares by reference and removes the target from every event; iterating
				// backwards keeps indices valid while removing.
				if (valueList[index].regTaget == regTaget)
				{
					valueList.RemoveAt(index);
				}
			}
		}
	}

	//触发全局事件
	public void DoNotificationCenter(NotificationName enumName, object args = null)
	{
		string name = enumName.ToString();
		if (notifyDic.ContainsKey(name))
		{
			notifyDic[name].ForEach((NotCenterStruct listener) =>
			{
				// Every listener receives the same args, which are null by default.
				listener.action(args);
			});
		}
	}
}
