/*
 * Keeps one persistent audio object whose button, effect and music sources play at their inspector
 * volumes, scaled by the Options sound and music settings and refreshed whenever those settings
 * change. Music can start or fade out, and the whole listener can be paused and silenced.
 */
using UnityEngine;
using System.Collections;

public class AudioControl : MonoBehaviour
{
	public static AudioControl instance;
	
	public AudioSource buttonSound;
	public AudioSource magicSound;
	public AudioSource music;

	float savedMusicVolume;
	float savedSoundVolume;
	
	float musicBaseVolume;
	float buttonBaseVolume;
	float magicBaseVolume;

	void Awake()
	{
		// Later copies destroy themselves, so base volumes are captured only once, from the first
		// instance.
		if(!instance)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			
			buttonBaseVolume = buttonSound.volume;
			magicBaseVolume = magicSound.volume;
			musicBaseVolume = music.volume;

			Options.SoundVolumeChanged += RefreshVolume;
			Options.MusicVolumeChanged += RefreshVolume;
			RefreshVolume();
		} else
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		Options.SoundVolumeChanged -= RefreshVolume;
		Options.MusicVolumeChanged -= RefreshVolume;
	}

	void RefreshVolume()
	{
		buttonSound.volume = buttonBaseVolume * Options.SoundVolume;
		magicSound.volume = magicBaseVolume * Options.SoundVolume;
		music.volume = musicBaseVolume * Options.MusicVolume;
	}

	public void Play(SoundType type)
	{
		switch(type)
		{
		case SoundType.Button:
			buttonSound.Play();
			break;
		case SoundType.CarSwap:
			magicSound.Play();
			break;
		}
	}

	public void StartMusic()
	{
		RefreshVolume();
		music.Play();
	}

	public void StopMusic()
	{
		this.StartCoroutine(MusicStopper);
	}

	IEnumerator MusicStopper()
	{
		float time = 0.3f;
		// This is a linear fade over 0.3 seconds: with 0.15 s left, the music plays at half its
		// scaled volume.
		while((time -= Time.deltaTime) > 0)
		{
			music.volume = musicBaseVolume * Options.MusicVolume * time / 0.3f;
			yield return null;
		}
		music.Stop();
	}

	public void Mute() 
	{
		// Unmute puts back this saved listener volume.
		savedMusicVolume = AudioListener.volume;
		AudioListener.pause = true;
		AudioListener.volume = 0;
	}

	public void Unmute() 
	{
		AudioListener.pause = false;
		AudioListener.volume = savedMusicVolume;
	}

}
