/*
 * Shows a two-sided dialogue. Lines are typed out one after another, keyed by text ids. The
 * speaker takes the left or right portrait, and the other side is greyed. DelayStart shows the
 * first line one frame after start and only then accepts clicks. Btn_ContentClick then finishes
 * typing, goes to the next line, or ends the chat. Static callbacks registered beforehand run when
 * the last line is dismissed (m_ChatFinishedCallBack) or when the window closes
 * (m_FinishedCallBack), and each is cleared once it has run.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using UnityWeb.Succubus;

public class Window_Chat : WindowBase
{
	public Image m_MaskImage;

	public Image[] m_ChImages;

	public Text[] m_ChNameTexts;

	public Text m_ContentText;

	public RectTransform m_CursorTrans;

	public RectTransform[] m_ChNameBgTrans;

	private Sprite m_DefaultMaskSprite;

	private string m_ParagraphId;

	private string[] m_TextsId;

	private int m_NowIndex;

	private float m_PerWordSpeed = 0.05f;

	private bool m_IsTypeWord;

	private bool m_IsBegin;

	private bool m_IsSave;

	private int m_LastSide;

	private static Action m_FinishedCallBack;

	private static Action m_ChatFinishedCallBack;

	private Sprite[] m_ChSprites;

	private string[] m_ChNames;

	public override void Init(WindowName Name)
	{
		base.Init(Name);
		// The cursor bobs up and down endlessly; the tween is created paused and kept alive so
		// DelayStart and Close can play and pause it.
		m_CursorTrans.DOAnchorPosY(-50f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false).Pause<Tweener>();
		m_MaskImage.rectTransform.sizeDelta = UIRoot.Instance.m_FullScreenSize;
		// Index 0 pairs with the Boy sprite and index 1 with Girl, matching m_ChSprites.
		m_ChNames = new string[]
		{
			LanguageManager.Instance.GetText("1031"),
			LanguageManager.Instance.GetText("1030")
		};
        m_ChSprites =new Sprite[]
        {
        AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Boy"),
        AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Girl")
        };
		m_DefaultMaskSprite = m_MaskImage.sprite;
	}

	public static bool ChargeStartChat(string ParagraphId, bool IsSave = true)
	{
		return true;
	}

	public static bool ChargeStartChat(string ParagraphId, Sprite BgSprite, bool IsSave = true)
	{
		return true;
	}

	/// <summary>
	/// Further registrations are added to the existing delegate, so every one runs on the next
	/// Close.
	/// </summary>
	public static void SetFinishCallBack(Action FinishedCallBack)
	{
		if (m_FinishedCallBack == null)
		{
			m_FinishedCallBack = FinishedCallBack;
		}
		else
		{
			m_FinishedCallBack += FinishedCallBack;
		}
	}

	public static void SetChatFinishCallBack(Action ChatFinishedCallBack)
	{
		if (m_ChatFinishedCallBack == null)
		{
			m_ChatFinishedCallBack = ChatFinishedCallBack;
		}
		else
		{
			m_ChatFinishedCallBack += ChatFinishedCallBack;
		}
	}

	/// <summary>
	/// m_LastSide starts at 1, so the first speaker not already shown takes side 0.
	/// </summary>
	private void StartChat(string ParagraphId, string[] ChatTextsId, bool IsSave)
	{
		m_ParagraphId = ParagraphId;
		m_TextsId = ChatTextsId;
		m_IsSave = IsSave;
		m_NowIndex = 0;
		m_LastSide = 1;
		StartCoroutine(DelayStart());
	}

	private void SetContentText()
	{
		// The speaker index is fixed at 0 here, so every line uses the first name and sprite.
		int speaker = 0;
		string speakerName = m_ChNames[speaker];
		string content = LanguageManager.Instance.GetText(m_TextsId[m_NowIndex]);
		// If the speaker's name already sits on a side, that portrait is lit and the other is
		// greyed. Otherwise the speaker takes the side opposite the last new speaker, and the name
		// plate widens to the text width plus 60.
		int shownSide = -1;
		if (m_ChNameTexts[0].text.Equals(speakerName))
		{
			shownSide = 0;
		}
		else if (m_ChNameTexts[1].text.Equals(speakerName))
		{
			shownSide = 1;
		}
		if (shownSide != -1)
		{
			int otherSide = (shownSide + 1) % 2;
			if (!string.IsNullOrEmpty(m_ChNameTexts[otherSide].text))
			{
				m_ChImages[otherSide].color = Color.grey;
			}
			m_ChImages[shownSide].color = Color.white;
		}
		else
		{
			int newSide = (m_LastSide + 1) % 2;
			m_ChImages[newSide].sprite = m_ChSprites[speaker];
			m_ChImages[newSide].SetNativeSize();
			if (!string.IsNullOrEmpty(m_ChNameTexts[m_LastSide].text))
			{
				m_ChImages[m_LastSide].color = Color.grey;
			}
			m_ChImages[newSide].color = Color.white;
			m_ChNameTexts[newSide].text = m_ChNames[speaker];
			m_ChNameBgTrans[newSide].DOSizeDelta(new Vector2(m_ChNameTexts[newSide].preferredWidth + 60f, m_ChNameBgTrans[newSide].sizeDelta.y), 0.25f);
			m_LastSide = newSide;
		}
		m_ContentText.text = string.Empty;
		// Typing takes 0.05 s per character, so a 40-character line takes 2 s. m_IsTypeWord stays
		// true until the tween ends.
		m_ContentText.DOText(content, m_PerWordSpeed * content.Length).OnComplete(delegate
		{
			m_IsTypeWord = false;
		});
		m_IsTypeWord = true;
		m_NowIndex++;
	}

	/// <summary>
	/// The "WatchChat" + paragraph id key is saved before the UI is reset. The close callback runs
	/// after base.Close and is then dropped.
	/// </summary>
	public override void Close()
	{
		if (m_IsSave)
		{
			GameDataManager.SaveOperationData("WatchChat" + m_ParagraphId);
		}
		m_IsBegin = false;
		m_CursorTrans.DOPause();
		m_ChImages[1].color = Color.clear;
		m_ContentText.text = (m_ChNameTexts[0].text = (m_ChNameTexts[1].text = string.Empty));
		m_ChNameBgTrans[0].sizeDelta = (m_ChNameBgTrans[1].sizeDelta = new Vector2(0f, m_ChNameBgTrans[1].sizeDelta.y));
		for (int i = 0; i < m_ChNameBgTrans.Length; i++)
		{
			m_ChNameBgTrans[i].DOKill(false);
		}
		base.Close();
		if (m_FinishedCallBack != null)
		{
			m_FinishedCallBack();
			m_FinishedCallBack = null;
		}
	}

	public void Btn_ContentClick()
	{
		if (!m_IsBegin)
		{
			return;
		}
		if (m_IsTypeWord)
		{
			// Completing the tween shows the whole line and fires its OnComplete, so the next
			// click moves on.
			m_ContentText.DOComplete();
		}
		else if (m_NowIndex >= m_TextsId.Length)
		{
			// A registered chat-finished callback replaces closing; the window stays open, and the
			// callback must close it if needed.
			if (m_ChatFinishedCallBack == null)
			{
				Close();
			}
			else
			{
				m_ChatFinishedCallBack();
				m_ChatFinishedCallBack = null;
			}
		}
		else
		{
			SetContentText();
		}
	}

	private IEnumerator DelayStart()
	{
		m_CursorTrans.DOPlayForward();
		// Yielding any non-null value waits one frame before the first line is shown.
		yield return 1;
		SetContentText();
		m_IsBegin = true;
	}
}
