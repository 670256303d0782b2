/*
 * Shows a 3, 2, 1, GO! countdown on a TextMesh. Init caches components and must run before Play,
 * which activates the object so that OnEnable restarts PlayRoutine. Each one-second step fades and
 * scales the text in, fades it out again and plays a clip. At the end the object deactivates
 * itself, and Reset hides it and stops its tweens.
 */
using UnityEngine;
using System.Collections;

public class Countdown : MonoBehaviour 
{
	Transform tf;
	GameObject go;
	
	Vector3 initialScale;
	Material mat;
	TextMesh display;
	
	public AudioClip[] soundClips;
	
	AudioSource audioSource;
	
	Hashtable fadeFromParams = iTween.Hash(
		"amount", 0f,
		"time", 0.15f
		);
	
	Hashtable scaleParams = iTween.Hash(
		"scale", new Vector3(0.5f, 0.5f, 0.5f),
		"time", 0.3f,
		"islocal", true
		);
	
	Hashtable fadeToParams = iTween.Hash(
		"amount", 0f,
		"time", 0.15f,
		"delay", 0.20f
		);

	public void Init()
	{
		tf = transform;
		go = gameObject;
		
		display = GetComponent<TextMesh>();
		
		mat = renderer.material;
		initialScale = tf.localScale;
		
		audioSource = audio;
	}
	
	/// <summary>
	/// SetActive runs OnEnable at once, but the first sound comes a second later, so the volume set
	/// after it still applies.
	/// </summary>
	public void Play()
	{
		//reactivate gameobject
		go.SetActive(true);
		
		//look ma, now we get sound going
		audioSource.volume = Options.SoundVolume;
		
	}
	
	void OnEnable()
	{
		this.RestartCoroutine(PlayRoutine);
	}
	
	IEnumerator PlayRoutine()
	{		
		
		mat.SetAlpha(0);

		yield return new WaitForSeconds(1);
		
		for(int i = 3; i >= 0; i --)
		{
			tf.localScale = initialScale;
			
			if(i != 0) display.text = i.ToString();
			else display.text = "GO!";
			
			mat.SetAlpha(1);
			
			//fade and enlarge
			iTween.FadeFrom(go, fadeFromParams);
			iTween.ScaleFrom(go, scaleParams);		

			iTween.FadeTo(go, fadeToParams);				
	
			//play corresponding sound
			audioSource.clip = soundClips[(i == 0) ? 1 : 0];
			// Clip 0 plays on 3, 2 and 1 and clip 1 on GO!, so soundClips needs two entries.
			audioSource.Play();
			
			yield return new WaitForSeconds(1);
		}
		
		//deactivate gameobject, we have no need for it any more
		go.SetActive(false);
	}
	
	public void Reset()
	{
		go.SetActive(false);
		iTween.Stop(go);
	}
}
