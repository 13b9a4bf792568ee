/*
 * Frame animation for a UI Image: play() shows SpriteFrames in turn at FPS frames a second of
 * scaled time. LoopTime is the number of passes through the frames (-1 loops without end). The end
 * callback (setEndCallBack) and the serialized end event fire once per play: after the last pass,
 * or after the first pass when the animation loops without end (it keeps looping).
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UGUISpriteAnimation : MonoBehaviour
{
	/// <summary>
	/// 序列帧
	/// </summary>
	public Sprite[] SpriteFrames;
	/// <summary>
	/// 每秒帧数
	/// </summary>
	public float FPS = 10f;
	/// <summary>
	/// 播放次数，-1为无限循环（0按1次算）
	/// </summary>
	public int LoopTime = 1;
	/// <summary>
	/// 播放结束事件
	/// </summary>
	public UnityEvent m_EndEvent = new UnityEvent();

	private Image m_Image;
	private Action m_EndCallBack;
	private bool m_IsPlaying;
	private bool m_IsEndCalled;
	private float m_DelayTime;
	private float m_Timer;
	private int m_FrameIndex;
	private int m_PassCount;
	// 每次play/Stop递增，回调里重新播放时旧的循环就此结束
	private int m_PlayVersion;

	private int FrameCount
	{
		get { return (SpriteFrames == null || SpriteFrames.Length == 0) ? 1 : SpriteFrames.Length; }
	}

	public void setEndCallBack(Action callBack)
	{
		m_EndCallBack = callBack;
	}

	public void play()
	{
		playByDelayTime(0f);
	}

	public void playByDelayTime(float delayTime)
	{
		m_PlayVersion++;
		m_IsPlaying = true;
		m_IsEndCalled = false;
		m_DelayTime = delayTime;
		m_Timer = 0f;
		m_FrameIndex = 0;
		m_PassCount = 0;
		if (m_DelayTime <= 0f)
		{
			ShowFrame(0);
		}
	}

	public void Stop()
	{
		m_PlayVersion++;
		m_IsPlaying = false;
	}

	void Update()
	{
		if (!m_IsPlaying)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		if (m_DelayTime > 0f)
		{
			m_DelayTime -= deltaTime;
			if (m_DelayTime > 0f)
			{
				return;
			}
			deltaTime = -m_DelayTime;
			m_DelayTime = 0f;
			ShowFrame(0);
		}
		if (FPS <= 0f)
		{
			return;
		}
		float frameTime = 1f / FPS;
		int version = m_PlayVersion;
		m_Timer += deltaTime;
		// 容差避免浮点误差让一帧多停一次Update
		while (m_Timer + 0.0001f >= frameTime)
		{
			m_Timer -= frameTime;
			m_FrameIndex++;
			if (m_FrameIndex >= FrameCount)
			{
				m_FrameIndex = 0;
				m_PassCount++;
				if (LoopTime >= 0 && m_PassCount >= Mathf.Max(1, LoopTime))
				{
					// 播放完毕，停在最后一帧
					m_IsPlaying = false;
					PlayEnd();
					return;
				}
				if (LoopTime < 0 && !m_IsEndCalled)
				{
					// 无限循环时第一遍结束也回调一次
					PlayEnd();
					if (version != m_PlayVersion || !m_IsPlaying)
					{
						return;
					}
				}
			}
			ShowFrame(m_FrameIndex);
		}
	}

	void ShowFrame(int index)
	{
		if (SpriteFrames == null || index >= SpriteFrames.Length)
		{
			return;
		}
		if (m_Image == null)
		{
			m_Image = GetComponent<Image>();
		}
		if (m_Image != null)
		{
			m_Image.sprite = SpriteFrames[index];
		}
	}

	void PlayEnd()
	{
		m_IsEndCalled = true;
		if (m_EndCallBack != null)
		{
			m_EndCallBack();
		}
		if (m_EndEvent != null)
		{
			m_EndEvent.Invoke();
		}
	}
}
