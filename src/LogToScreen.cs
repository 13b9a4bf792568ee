/*
 * On-screen console: keeps the latest log lines it receives and, while m_DrawWindow is set, draws
 * them with OnGUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogToScreen : MonoBehaviour
{
	/// <summary>
	/// 是否显示日志窗口
	/// </summary>
	public bool m_DrawWindow;

	private const int MaxLines = 50;
	private List<string> m_Lines = new List<string>();
	private Vector2 m_ScrollPosition;

	void OnEnable()
	{
		Application.logMessageReceived += HandleLog;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= HandleLog;
	}

	void HandleLog(string condition, string stackTrace, LogType type)
	{
		m_Lines.Add("[" + type + "] " + condition);
		if (m_Lines.Count > MaxLines)
		{
			m_Lines.RemoveAt(0);
		}
	}

	void OnGUI()
	{
		if (!m_DrawWindow)
		{
			return;
		}
		m_ScrollPosition = GUILayout.BeginScrollView(m_ScrollPosition);
		for (int i = 0; i < m_Lines.Count; i++)
		{
			GUILayout.Label(m_Lines[i]);
		}
		GUILayout.EndScrollView();
	}
}
