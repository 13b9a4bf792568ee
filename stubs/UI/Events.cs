// Stand-in for Unity's UnityEvents: runtime listeners plus the persistent calls that prefab data sets
// (target object, method and an optional fixed argument; see PrefabLoader).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// Invoke runs the persistent calls, as delegates given the invocation's arguments in an object
	/// array, before a snapshot of the runtime listeners taken when Invoke starts.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Action<object[]>> m_Persistent = new List<Action<object[]>>();
		public int GetPersistentEventCount() => m_Persistent.Count;
		protected void InvokePersistent(object[] args)
		{
			foreach (var call in m_Persistent.ToArray()) call(args);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Listeners.Add(call);
		public void RemoveListener(UnityAction call) => m_Listeners.Remove(call);
		public void RemoveAllListeners() => m_Listeners.Clear();
		public void Invoke()
		{
			InvokePersistent(new object[0]);
			foreach (var l in m_Listeners.ToArray()) l();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => m_Listeners.Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_Listeners.Remove(call);
		public void RemoveAllListeners() => m_Listeners.Clear();
		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (var l in m_Listeners.ToArray()) l(arg0);
		}
	}
}
