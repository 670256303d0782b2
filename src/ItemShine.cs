/*
 * Animates float parameters of this object's renderer material with coroutines. "_Progress" drives
 * a repeating shine sweep, "_Grayscale" fades between colour and gray, and "_Amp" drives a select
 * pulse. The pulse rises and falls, and then either starts again or raises afterShineEvent and
 * notifies the parent's SelectMode. The sweep schedules its next pass with Invoke unless stop is
 * set. Coroutines are started by name so that StopShining can stop them by name.
 */
using UnityEngine;
using System;
using System.Collections;

public class ItemShine : MonoBehaviour
{
	public float shineTime;

	public bool stop;

	public float selectShineTime = 0.15f;

	public bool selectShineLooped;

	public GameObject parentObj;

	public bool loopSelectShineOnAwake;

	private float shineValue;

	private float fadeValue;

    public event Action afterShineEvent;

    
    private void Awake()
	{
		if (loopSelectShineOnAwake)
		{
			SelectShineStart();
		}
	}

	/// <summary>
	/// Starts only while parentObj is active in the hierarchy, so a hidden item does not begin a
	/// shine loop.
	/// </summary>
	public void StartShining()
	{
		if (parentObj.activeInHierarchy)
		{
			StartCoroutine("StartShiningCoroutine");
		}
	}

	/// <summary>
	/// Both stops are needed: between passes only the Invoke is pending, and during a pass only the
	/// coroutine is running.
	/// </summary>
	public void StopShining()
	{
		CancelInvoke("StartShining");
		StopCoroutine("StartShiningCoroutine");
	}

	/// <summary>
	/// Raises afterShineEvent, then calls StopEvents on the parent's SelectMode when the parent has
	/// one.
	/// </summary>
	public void AfterShine()
	{
		if (this.afterShineEvent != null)
		{
			this.afterShineEvent();
		}

		if (base.gameObject.transform.parent.gameObject == null)
        {
            base.gameObject.transform.parent.gameObject.transform.parent.gameObject.GetComponent<SelectMode>().StopEvents();
			
		}
		else if (base.gameObject.transform.parent.gameObject.GetComponent<SelectMode>() != null)
		{
			base.gameObject.transform.parent.gameObject.GetComponent<SelectMode>().StopEvents();
		}
	}

	public void SelectShineStart()
	{
		StartCoroutine("StartSelectShine");
	}

	public void SelectShineStop()
	{
		StartCoroutine("StopSelectShine");
	}

	public void SetColorSmooth()
	{
		StartCoroutine("StartColor");
	}

	public void SetGraySmooth()
	{
		StartCoroutine("StartGray");
	}

	/// <summary>
	/// A value of 0 shows full colour and 1 shows full gray; CarLock uses exactly these two values.
	/// </summary>
	public void SetColor(float grayscale)
	{
		base.renderer.material.SetFloat("_Grayscale", grayscale);
	}

	private IEnumerator StartShiningCoroutine()
	{
		float timePassed = 0f;
		while (timePassed < shineTime)
		{
			// Sweeps "_Progress" from 0 up to just under 1.4. With shineTime 2, one second in
			// gives 0.7.
			shineValue = timePassed / shineTime * 1.4f;
			base.renderer.material.SetFloat("_Progress", shineValue);
			timePassed += Time.deltaTime;
			yield return null;
		}
		// Parks the sweep at -0.4. The next pass starts shineTime later, so one cycle lasts about
		// twice shineTime.
		base.renderer.material.SetFloat("_Progress", -0.4f);
		if (!stop)
		{
			Invoke("StartShining", shineTime);
		}
	}

	/// <summary>
	/// Ramps "_Grayscale" from 0 to 1 over one second. StartColor runs the same ramp in reverse.
	/// </summary>
	private IEnumerator StartGray()
	{
		float timePassed = 0f;
		while (timePassed < 1f)
		{
			base.renderer.material.SetFloat("_Grayscale", timePassed);
			timePassed += Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Grayscale", 1f);
	}

	private IEnumerator StartColor()
	{
		float timeLeft = 0f;
		timeLeft = 1f;
		fadeValue = 0f;
		while (timeLeft >= 0f)
		{
			fadeValue = timeLeft;
			base.renderer.material.SetFloat("_Grayscale", fadeValue);
			timeLeft -= Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Grayscale", 0f);
	}

	private IEnumerator StartSelectShine()
	{
		float timePassed = 0f;
		// The time is copied to a local, so changing the field mid-pulse does not bend the running
		// curve.
		float selectShineTime = this.selectShineTime;
		while (timePassed < selectShineTime)
		{
			// "_Amp" rises from 1 to 2 over selectShineTime. StopSelectShine then brings it back
			// to 1 over the same time.
			shineValue = 1f + timePassed / selectShineTime;
			base.renderer.material.SetFloat("_Amp", shineValue);
			timePassed += Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Amp", 2f);
		SelectShineStop();
	}

	private IEnumerator StopSelectShine()
	{
		float timeLeft = 0f;
		float selectShineTime = this.selectShineTime;
		timeLeft = selectShineTime;
		fadeValue = 0f;
		while (timeLeft >= 0f)
		{
			fadeValue = 1f + timeLeft / selectShineTime;
			base.renderer.material.SetFloat("_Amp", fadeValue);
			timeLeft -= Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Amp", 1f);
		// Looped pulses start again at once instead of calling AfterShine.
		if (!selectShineLooped)
		{
			AfterShine();
		}
		else
		{
			SelectShineStart();
		}
	}
}
