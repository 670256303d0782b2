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

	private float val;

	private float tempVal;

    public event Action afterShineEvent;

    
    private void Awake()
	{
		if (loopSelectShineOnAwake)
		{
			SelectShineStart();
		}
	}

	public void StartShining()
	{
		if (parentObj.activeInHierarchy)
		{
			StartCoroutine("StartShiningCoroutine");
		}
	}

	public void StopShining()
	{
		CancelInvoke("StartShining");
		StopCoroutine("StartShiningCoroutine");
	}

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

	public void SetColor(float val)
	{
		base.renderer.material.SetFloat("_Grayscale", val);
	}

	private IEnumerator StartShiningCoroutine()
	{
		float timePassed = 0f;
		while (timePassed < shineTime)
		{
			val = timePassed / shineTime * 1.4f;
			base.renderer.material.SetFloat("_Progress", val);
			timePassed += Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Progress", -0.4f);
		if (!stop)
		{
			Invoke("StartShining", shineTime);
		}
	}

	private IEnumerator StartGray()
	{
		float timePassed = 0f;
		float tmpVal = 0f;
		while (timePassed < 1f)
		{
			tmpVal = timePassed;
			base.renderer.material.SetFloat("_Grayscale", tmpVal);
			timePassed += Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Grayscale", 1f);
	}

	private IEnumerator StartColor()
	{
		float timeLeft = 0f;
		timeLeft = 1f;
		tempVal = 0f;
		while (timeLeft >= 0f)
		{
			tempVal = timeLeft;
			base.renderer.material.SetFloat("_Grayscale", tempVal);
			timeLeft -= Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Grayscale", 0f);
	}

	private IEnumerator StartSelectShine()
	{
		float timePassed = 0f;
		float selectShineTime = this.selectShineTime;
		while (timePassed < selectShineTime)
		{
			val = 1f + timePassed / selectShineTime;
			base.renderer.material.SetFloat("_Amp", val);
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
		tempVal = 0f;
		while (timeLeft >= 0f)
		{
			tempVal = 1f + timeLeft / selectShineTime;
			base.renderer.material.SetFloat("_Amp", tempVal);
			timeLeft -= Time.deltaTime;
			yield return null;
		}
		base.renderer.material.SetFloat("_Amp", 1f);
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
