/*
 * Sets the Text it sits on from LanguageManager by the text id m_TextId, when it starts and again
 * on UpdateText (after a language change).
 */
using UnityEngine;
using UnityEngine.UI;

public class TextForLanguage : MonoBehaviour
{
	/// <summary>
	/// 多语言文本ID
	/// </summary>
	public string m_TextId;

	void Start()
	{
		UpdateText();
	}

	public void UpdateText()
	{
		if (string.IsNullOrEmpty(m_TextId))
		{
			return;
		}
		Text text = GetComponent<Text>();
		if (text != null)
		{
			text.text = LanguageManager.Instance.GetText(m_TextId);
		}
	}
}
