/*
 * The logo shown over the whole UI while the game starts. OpenLogoTransition builds a full-screen
 * Image over UIRoot; StartWindow keeps it up for a moment, then, once IsGoStartWindow is set, calls
 * the action (which opens the first window), fades the logo out and removes it.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LogoTransition : MonoBehaviour
{
	/// <summary>
	/// 是否可以进入开始界面
	/// </summary>
	public bool IsGoStartWindow;

	/// <summary>
	/// Logo停留时间
	/// </summary>
	private const float ShowTime = 1.5f;
	/// <summary>
	/// Logo渐隐时间
	/// </summary>
	private const float FadeTime = 0.5f;

	private Image m_LogoImage;

	public static LogoTransition OpenLogoTransition()
	{
		GameObject go = new GameObject("LogoTransition");
		go.transform.SetParent(UIRoot.Instance.transform, false);
		go.transform.SetAsLastSibling();
		Image image = go.AddComponent<Image>();
		image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, "Logo");
		image.rectTransform.sizeDelta = UIRoot.Instance.m_FullScreenSize;
		LogoTransition logoTransition = go.AddComponent<LogoTransition>();
		logoTransition.m_LogoImage = image;
		return logoTransition;
	}

	public void StartWindow(Action callBack)
	{
		StartCoroutine(PlayLogo(callBack));
	}

	IEnumerator PlayLogo(Action callBack)
	{
		yield return new WaitForSeconds(ShowTime);
		while (!IsGoStartWindow)
		{
			yield return null;
		}
		if (callBack != null)
		{
			callBack();
		}
		m_LogoImage.raycastTarget = false;
		m_LogoImage.Hide(FadeTime).OnComplete(() =>
		{
			Destroy(gameObject);
		});
	}
}
