/*
 * Loads localized strings for one language column. Init takes the saved language, or maps the
 * system language to a column and saves it. RefreshTexts then fills one id-to-text map from the
 * LanguageText and ChatTexts tables, using column 0 as the id and the language number as the
 * column. GetText looks ids up in that map.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
	private static LanguageManager m_Instance;

	public static LanguageManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new LanguageManager();
			}
			return m_Instance;
		}
	}

	private int m_LanguageNow;

	Dictionary<string, string> m_TextDic = new Dictionary<string, string>();

	public void Init()
	{
		m_LanguageNow = GameDataManager.Language;
		if (m_LanguageNow == -1)
		{
			m_LanguageNow = GameDataManager.Language = GetNowLanguage();
		}
		RefreshTexts();
	}

	public void RefreshTexts()
	{
		m_TextDic.Clear();
		var textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "LanguageText");
		var languageTexts = JsonUtility.FromJson<GameDatas>(textAsset.text);
		for (int i = 0; i < languageTexts.Infos.Length; i++)
		{
			// For example, Japanese maps to 4, so each row's Texts[4] is stored. Ids must be
			// unique across both tables, or Add throws.
			m_TextDic.Add(languageTexts.Infos[i].Texts[0], languageTexts.Infos[i].Texts[GameDataManager.Language]);
		}
		//章節文本
		textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "ChatTexts");
		var chatTexts = JsonUtility.FromJson<GameDatas>(textAsset.text);
		Dictionary<string, int> dics = new Dictionary<string, int>();
		for (int i = 0; i < chatTexts.Infos.Length; i++)
		{
			m_TextDic.Add(chatTexts.Infos[i].Texts[0], chatTexts.Infos[i].Texts[GameDataManager.Language]);
			dics.Add(chatTexts.Infos[i].Texts[0], int.Parse(chatTexts.Infos[i].Texts[8]));
		}
	}

	public string GetText(string id)
	{
		string text = string.Empty;
		if (!m_TextDic.TryGetValue(id, out text)) { Debug.LogError(string.Format("ID = {0} Language Not Found", id)); }
		// A missing id is logged and returns null, because TryGetValue overwrites text with null.
		return text;
	}

	int GetNowLanguage()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese: return 1;
			case SystemLanguage.English: return 2;
			// German and French share column 2 with English, as does any language not listed.
			case SystemLanguage.German: return 2;
			case SystemLanguage.Russian: return 3;
			case SystemLanguage.French: return 2;
			case SystemLanguage.Japanese: return 4;
			case SystemLanguage.Korean: return 5;
			default: return 2;
		}
	}
}
