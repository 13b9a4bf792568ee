/*
 * Provides the in-game overlay with its global controls. Each mouse press over empty space (no UI
 * graphic hit) replays a spinning, shrinking click effect at the pointer. Buttons open the
 * setting, ad-removal and start windows, and restart, close the current panel or pop-up, or toggle
 * background music. A skip button can be shown with a callback and a count. UpdateAdButton hides
 * the ad-removal button once it is bought and moves restart into its place.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityWeb.Succubus;

public class Window_Common : WindowBase
{
	private enum SettingType
	{
		Show,
		Hide
	}

	public Image m_SkipImage;

	public Text m_MissionNameText;

	public Text m_SkipText;

	public RectTransform m_ClickEffectTrans;

	private Sequence m_ClickTweener;

	private string m_MissionNameID;

	private Action m_SkipCallBack;

	private int m_SkipNum;

	public Sprite[] m_SoundBtnSprites;

	public Image m_SoundBtnImage;

	public Image m_windowBg;

	private SettingType settingType = SettingType.Hide;

	public GameObject m_settingViewObject;

	public Button m_restartButton;
	public Button m_removeAdButton;

	public override void Init(WindowName Name)
	{
		base.Init(Name);
		// Rotates a full turn in 0.5 s. From 0.1 s it also shrinks to zero and fades out over 0.4
		// s. Auto-kill is off so Restart can replay it.
		this.m_ClickTweener = DOTween.Sequence().Append(this.m_ClickEffectTrans.DORotate(new Vector3(0f, 0f, -360f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear)).Insert(0.1f, this.m_ClickEffectTrans.DOScale(Vector3.zero, 0.4f)).Insert(0.1f, this.m_ClickEffectTrans.GetComponent<Image>().DOFade(0f, 0.4f)).SetAutoKill(false);
		// Completing it at once leaves the effect in its end state, hidden until the first click.
		this.m_ClickTweener.Complete();
		this.m_SkipText.SetText(TextID.BtnSkip);
		this.UpdateAdButton();
        // On 16:9 layouts the background is moved down by 95 units.
        if (UIRoot.Instance.m_is16Or9)
        {
            m_windowBg.rectTransform.anchoredPosition=new Vector2(0,0-95);
        }
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ShowClickEffect();
		}
	}

	public void ShowClickEffect()
	{
		PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
		pointerEventData.position = Input.mousePosition;
		List<RaycastResult> graphicResults = new List<RaycastResult>();
		// Without a UIRoot no graphic is hit, so the effect is always shown.
		if (UIRoot.Instance)
		{
			UIRoot.Instance.m_GraphicRaycast.Raycast(pointerEventData, graphicResults);
		}
		if (graphicResults.Count > 0)
		{
			return;
		}
		this.m_ClickEffectTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		this.m_ClickTweener.Restart(true, -1f);
	}

	public void RefreshName(MissionBase Mission)
	{
	}

	public void RefreshLanguageText()
	{
	}

	/// <summary>
	/// Stores the callback and count for later use; HideSkipBtn clears the callback.
	/// </summary>
	public void ShowSkipBtn(int SkipNum, Action SkipCallBack)
	{
		this.m_SkipImage.enabled = this.m_SkipText.enabled = true;
		this.m_SkipCallBack = SkipCallBack;
		this.m_SkipNum = SkipNum;
	}

	public void HideSkipBtn()
	{
		this.m_SkipImage.enabled = this.m_SkipText.enabled = false;
		this.m_SkipCallBack = null;
	}

	public void Btn_Help()
	{
	}

	public void Btn_Skip()
	{
	}

	public void Btn_BackToStart()
	{
		SoundManager.Instance.PlayEffect(SoundName.button);
		WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting).m_HorizontalGo.SetActive(true);
	}

	public void Btn_PanelClose()
	{
		SoundManager.Instance.PlayEffect(SoundName.button);
		MissionManager.Instance.ClosePanel();
	}

	public void Btn_PopClose()
	{
		SoundManager.Instance.PlayEffect(SoundName.button);
		MissionManager.Instance.ClosePop();
	}

	public void Btn_GoHome()
	{
        // Opens the setting window, empties the bag, ends the current mission and opens the start
        // window.
        OnSettingButtonClick();
		WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag).ResetBagInfo();
		MissionManager.Instance.CloseMissionNow();
		WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
	}

	public void OnSettingButtonClick()
	{
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
	}

	public void Btn_OtherClose()
	{
		this.m_settingViewObject.transform.DOScale(Vector3.zero, 0.1f);

		settingType = SettingType.Hide;

	}

	public void Btn_SoundClick()
	{
		SoundManager.Instance.PlayEffect(SoundName.button);
		GameDataManager.IsOpenSound = !GameDataManager.IsOpenSound;
		this.SetSound(GameDataManager.IsOpenSound, true);
	}

	/// <summary>
	/// Sprite 0 means sound on and sprite 1 means off. With isPlay false only the icon changes, and
	/// the music is left alone.
	/// </summary>
	public void SetSound(bool isOpenSound, bool isPlay)
	{
		if (isOpenSound)
		{
			this.m_SoundBtnImage.sprite = this.m_SoundBtnSprites[0];
			if (isPlay)
			{
				SoundManager.Instance.PlayBGM();
			}
		}
		else
		{
			this.m_SoundBtnImage.sprite = this.m_SoundBtnSprites[1];
			if (isPlay)
			{
				SoundManager.Instance.PauseBGM();
			}
		}
	}

	public void Btn_RemoveAd()
	{
		SoundManager.Instance.PlayEffect(SoundName.button);
		WindowManager.Instance.OpenWindow<WindowBase>(WindowName.Window_AdRemove);
		SoundManager.Instance.PlayEffect(SoundName.button);

	}

	public void Btn_MoreGame()
	{
	}

	/// <summary>
	/// Reloads the current mission by its name.
	/// </summary>
	public void Btn_RestartGame()
	{
        OnSettingButtonClick();
		SoundManager.Instance.PlayEffect(SoundName.button);
		GameManager.Instance.GoTo(MissionManager.Instance.m_MissionNow.m_MissionName);
	}

	/// <summary>
	/// Nothing changes when the ad has not been bought; the restart button keeps its position.
	/// </summary>
	public void UpdateAdButton()
	{
		if (GameDataManager.IsBuyAd)
		{
			m_removeAdButton.gameObject.SetActive(false);
			m_restartButton.transform.localPosition = m_removeAdButton.transform.localPosition;
		}
	}
}
