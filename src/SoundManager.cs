/*
 * Plays background music and sound effects through three AudioSources on the GameManager object: a
 * looping one for music, one for one-shot effects, and a looping one for repeated effects. Clips
 * are loaded from the sounds asset bundle by SoundName on first use and cached in m_ACDic for all
 * play methods. Init must run before any play or volume call, because it creates the sources and
 * applies the saved volumes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour 
{
	static SoundManager m_Instance;
	Dictionary<SoundName, AudioClip> m_ACDic = new Dictionary<SoundName, AudioClip>();
	public AudioListener m_AudioListener;
	public AudioSource m_ASBGM;
	public AudioSource m_ASEffect;
	public AudioSource m_ASEffectLoop;

	public static SoundManager Instance {
		get {
			if(m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
			}
			return m_Instance;
		}
	}

	public void Init()
	{
		m_AudioListener = this.gameObject.AddComponent<AudioListener>();
		m_ASBGM = this.gameObject.AddComponent<AudioSource>();
		m_ASEffect = this.gameObject.AddComponent<AudioSource>();
		m_ASEffectLoop = this.gameObject.AddComponent<AudioSource>();
		m_ASBGM.loop = m_ASEffectLoop.loop = true;
		m_ASBGM.playOnAwake = m_ASEffect.playOnAwake = m_ASEffectLoop.playOnAwake = false;

		// Saved volumes default to "1"; an unparsable value becomes 0 through ToFloat.
		m_ASBGM.volume = GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundBGM, "1").ToFloat();
		m_ASEffect.volume = m_ASEffectLoop.volume =  GameDataManager.GetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundEffect, "1").ToFloat();
	}

	public void SetVolumeBGM(float value)
	{
		m_ASBGM.volume = value;
		GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundBGM, value.ToString());
	}

	public void SetVolumeEffect(float value)
	{
		m_ASEffect.volume = m_ASEffectLoop.volume = value;
		GameDataManager.SetSerializeData(AppConst.GameGlobalFile, AppConst.KeySoundEffect, value.ToString());
	}

	public void PlayBGM(SoundName soundName)
	{
		AudioClip clip = null;
		if(!m_ACDic.TryGetValue(soundName, out clip))
		{
			clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
			m_ACDic.Add(soundName, clip);
		}

		// Asking for the clip that is already playing does nothing, so the music does not restart
		// when a screen requests it again.
		if(m_ASBGM.isPlaying)
		{
			if(m_ASBGM.clip == clip) return;
			m_ASBGM.clip = clip;
			m_ASBGM.Play();
		}
		else
		{
			m_ASBGM.clip = clip;
			m_ASBGM.Play();
		}
	}

	public void PlayEffect(SoundName soundName, float volumeScale = 1f, bool interrupt = false)
	{
		AudioClip clip = null;
		if(!m_ACDic.TryGetValue(soundName, out clip))
		{
			clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
			m_ACDic.Add(soundName, clip);
		}
		// Interrupting replaces what m_ASEffect is playing and sets its volume to volumeScale,
		// which stays until SetVolumeEffect or Init sets it again. Otherwise PlayOneShot layers
		// the clip over what is playing, scaled by volumeScale against the source volume.
		if(interrupt)
		{
			m_ASEffect.loop = false;
			m_ASEffect.clip = clip;
			m_ASEffect.volume = volumeScale;
			m_ASEffect.Play();
		}
		else
		{
			m_ASEffect.PlayOneShot(clip, volumeScale);
		}
	}

	public void PlayEffectDelay(SoundName soundName, float delay = 1f)
	{
		AudioClip ac = null;
		if(!m_ACDic.TryGetValue(soundName, out ac))
		{
			ac = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
			m_ACDic.Add(soundName, ac);
		}
		// The clip is loaded now and played after delay seconds by CoroutineManager, at whatever
		// the effect source's volume is at that time.
		CoroutineManager.Instance.DelayTime(delay, ()=>
		{
			m_ASEffect.PlayOneShot(ac);
		});
	}

	public void PlayEffect(SoundName soundName, bool loop)
	{
		AudioClip clip = null;
		if(!m_ACDic.TryGetValue(soundName, out clip))
		{
			clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
			m_ACDic.Add(soundName, clip);
		}
		m_ASEffectLoop.clip = clip;
		m_ASEffectLoop.Play();
	}

	public void StopEffectLoop()
	{
		m_ASEffectLoop.Stop();
	}

	public void StopEffect()
	{
		m_ASEffect.Stop();
	}

	public void StopBGM()
	{
		m_ASBGM.Stop();
	}

	public void Mute(bool IsMute)
	{
		// Mutes without touching volumes or saved settings, so unmuting restores the previous
		// levels.
		m_ASEffectLoop.mute = m_ASEffect.mute = m_ASBGM.mute = IsMute;
	}
}
