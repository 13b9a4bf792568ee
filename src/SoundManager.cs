/*
 * Plays music and effects through two AudioSources added to the GameManager object, caching clips
 * from the sounds bundle by SoundName. Init must run before any play call, since it creates the
 * sources. Music loops, effects play as overlapping one-shots, and the saved sound setting decides
 * what starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager m_Instance;

    public AudioListener m_AudioListener;

    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioSource m_ASBGM;
    /// <summary>
    /// 特效音乐
    /// </summary>
    public AudioSource m_ASEffect;

	public static SoundManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
			}
			return m_Instance;
		}
	}

    Dictionary<SoundName, AudioClip> m_ACDic = new Dictionary<SoundName, AudioClip>();

    public void Init()
    {
        m_AudioListener = gameObject.AddComponent<AudioListener>();
        m_ASBGM = gameObject.AddComponent<AudioSource>();
        m_ASEffect = gameObject.AddComponent<AudioSource>();

        m_ASBGM.loop = true;

        m_ASEffect.playOnAwake = m_ASBGM.playOnAwake = false;
    }

    public void PlayBGM(SoundName SoundName)
    {
        AudioClip AC;
        // Each clip is loaded once and reused for both music and effects.
        if (!m_ACDic.TryGetValue(SoundName, out AC))
        {
            AC = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_ACDic.Add(SoundName, AC);
        }

        if (m_ASBGM.isPlaying)
        {
            // If the same clip is already playing it is left running, so a repeat call does not
            // restart the track.
            if (m_ASBGM.clip == AC)
            {
                return;
            }
            else
            {
                // The sound setting is only checked when nothing is playing; a running track is
                // swapped and keeps playing.
                m_ASBGM.clip = AC;
                m_ASBGM.Play();
            }
        }
        else
        {
            // The clip is assigned even when sound is off, so a later PlayBGM() resumes the right
            // track.
            m_ASBGM.clip = AC;
            if (!GameDataManager.IsOpenSound) return;
            m_ASBGM.Play();
        }
    }

    public void PlayEffect(SoundName SoundName)
    {
        if (!GameDataManager.IsOpenSound) return;
        AudioClip AC;
        if (!m_ACDic.TryGetValue(SoundName, out AC))
        {
            AC = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
            m_ACDic.Add(SoundName, AC);
        }
        // PlayOneShot layers over effects already sounding; StopEffect cuts them all.
        m_ASEffect.PlayOneShot(AC);
    }

    public void PlayBGM()
    {
        if (!GameDataManager.IsOpenSound) return;
        m_ASBGM.Play();
    }

    public void PauseBGM()
    {
        m_ASBGM.Pause();
    }

    /// <summary>
    /// 成功音效
    /// </summary>
    public void PlaySuccess()
    {
        PlayEffect(SoundName.succeed);
    }

    /// <summary>
    /// 失败音效
    /// </summary>
    public void PlayFailed()
    {
        PlayEffect(SoundName.failure);
    }
    public void StopEffect()
    {
        m_ASEffect.Stop();
    }
}
