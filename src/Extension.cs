/*
 * Extension helpers for UI graphics: localised text by TextID, and fades of a Graphic's alpha. Show
 * and Hide return their fade tween so that callers can append it to a sequence; Visiable and
 * InVisiable set the alpha at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Extension
{
	/// <summary>
	/// 默认渐变时间
	/// </summary>
	private const float DefaultFadeTime = 0.5f;

	/// <summary>
	/// 设置多语言文本，TextID的数值即文本ID
	/// </summary>
	public static void SetText(this Text text, TextID id)
	{
		text.text = LanguageManager.Instance.GetText(((int)id).ToString());
	}

	/// <summary>
	/// 渐显
	/// </summary>
	public static Tween Show(this Graphic graphic, float duration = DefaultFadeTime)
	{
		return graphic.DOFade(1f, duration);
	}

	/// <summary>
	/// 渐隐
	/// </summary>
	public static Tween Hide(this Graphic graphic, float duration = DefaultFadeTime)
	{
		return graphic.DOFade(0f, duration);
	}

	/// <summary>
	/// 立即显示
	/// </summary>
	public static void Visiable(this Graphic graphic)
	{
		graphic.SetColorAlpha(1f);
	}

	/// <summary>
	/// 立即隐藏
	/// </summary>
	public static void InVisiable(this Graphic graphic)
	{
		graphic.SetColorAlpha(0f);
	}

	/// <summary>
	/// 设置颜色
	/// </summary>
	public static void SetColorAlpha(this Graphic graphic, Color color)
	{
		graphic.color = color;
	}

	/// <summary>
	/// 设置透明度
	/// </summary>
	public static void SetColorAlpha(this Graphic graphic, float alpha)
	{
		Color color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}
}
