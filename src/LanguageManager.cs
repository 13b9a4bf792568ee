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
		var textas = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "LanguageText");
		var gamedata = JsonUtility.FromJson<GameDatas>(textas.text);
		for (int i = 0; i < gamedata.Infos.Length; i++)
		{
			m_TextDic.Add(gamedata.Infos[i].Texts[0], gamedata.Infos[i].Texts[GameDataManager.Language]);
		}
		//章節文本
		textas = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "ChatTexts");
		var gamedatas = JsonUtility.FromJson<GameDatas>(textas.text);
		Dictionary<string, int> dics = new Dictionary<string, int>();
		for (int i = 0; i < gamedatas.Infos.Length; i++)
		{
			m_TextDic.Add(gamedatas.Infos[i].Texts[0], gamedatas.Infos[i].Texts[GameDataManager.Language]);
			dics.Add(gamedatas.Infos[i].Texts[0], int.Parse(gamedatas.Infos[i].Texts[8]));
		}
	}

	public string GetText(string id)
	{
		string text = string.Empty;
		if (!m_TextDic.TryGetValue(id, out text)) { Debug.LogError(string.Format("ID = {0} Language Not Found", id)); }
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
			case SystemLanguage.German: return 2;
			case SystemLanguage.Russian: return 3;
			case SystemLanguage.French: return 2;
			case SystemLanguage.Japanese: return 4;
			case SystemLanguage.Korean: return 5;
			default: return 2;
		}
	}
}
