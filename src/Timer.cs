/*
 * Keeps one race clock in static fields and shows it on UIControl's time display. Run, Stop and
 * Reset switch the component's enabled flag, so Update, and with it the counting, only happens
 * between Run and Stop; Awake leaves it disabled at zero. With inverseCount set, timeLeft counts
 * down instead of time counting up.
 */
using UnityEngine;
using Beebyte.Obfuscator;
using TipsSystem;
using System.Text;

public class Timer : MonoBehaviour {
	public static Timer instance = null;
	public static bool isRunning = false;
	public static float time = 0;

	private TextMesh display = null;
	public static bool inverseCount;

	public static float timeLimit = 0;
	public static float timeLeft = 0;

	public static bool stop = false;
	static StringBuilder builder = new StringBuilder(10);

	void Awake () {
		instance = this;
		// UIControl.instance must already be assigned when this Awake runs.
		display = UIControl.instance.timeDisplay;
		time = 0;
		
		UpdateDisplay();
		this.enabled = false;
		isRunning = false;
	}

	void OnDestroy () {
		instance = null;
	}

	public void Run() {
		this.enabled = true;
		isRunning = true;
	}		

	public void Stop() {
		this.enabled = false;
	
		isRunning = false;
	}

	public void Reset() {
		this.enabled = false;
		isRunning = false;
		time = 0;
	}


	void Update () {
		if (stop) return;

		// The clock runs at 1.3 / 1.5 of real time, about 0.87: 1.5 real seconds add 1.3.
		if (!inverseCount)
			time += Time.deltaTime *1.3f / 1.5f;
		else
			timeLeft -= Time.deltaTime *1.3f / 1.5f;

		// timeLeft is clamped at zero; in Endurance mode each frame that finds it below zero calls
		// EnduranceStop.
		if (timeLeft < 0) {
			timeLeft = 0;
			if (Global.gameMode == GameModeController.GameMode.Endurance)
			{
				GameModeController.instance.EnduranceStop();
			}
		}
		UpdateDisplay();
	}

	public void UpdateDisplay () {
		if (!inverseCount)
			display.text = FormatTime(time); 
		else
			display.text = FormatTime(timeLeft); 
	
	}

	public static string FormatTime(float timeToFomat) {
		// Works in whole hundredths, truncated: 75.5 s gives 7550, which splits into 1 min, 15 s
		// and 50 hundredths and prints as 01:15:50; from one hour on, the hours are added in
		// front.
		int intTime = (int)(timeToFomat * 100.0f);
		
		builder.Clear();
		
		// less then one hours
		if (intTime < 60 * 100 * 60) {
			// get the minutes
			int min = intTime / (60*100);
			intTime -= min * (60*100);
			
			// get the seconds
			int sec = intTime / 100;
			intTime -= sec * 100;								

			if(min > 9)
				builder.Append(min);
			else
				builder.Append(0).Append(min);
			
			builder.Append(':');
			
			if(sec > 9)
				builder.Append(sec);
			else
				builder.Append(0).Append(sec);
			
			builder.Append(':');
			
			if(intTime > 9)
				builder.Append(intTime);
			else
				builder.Append(0).Append(intTime);
			
			return builder.ToString();
		}
		
		// get the hours
		int hrs = intTime / (60*100*60);
		intTime -= hrs * (60*100*60);
		
		// get the minutes
		int min1 = intTime / (60*100);
		intTime -= min1 * (60*100);
		
		// get the seconds
		int sec1 = intTime / 100;
		intTime -= sec1 * 100;
		
		return builder.AppendFormat("{0:00}:{1:00}:{2:00}:{3:00}", hrs, min1, sec1, intTime).ToString();
	}
}
