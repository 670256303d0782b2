/*
 * Classifies the screen shape once, lazily, and exposes a few device and network checks. Each
 * getter runs RefreshAspectRatio only while the ratio is still unset, and every path through it
 * sets a concrete ratio. So the values are computed on first access and kept for the session, even
 * if the screen later rotates or resizes.
 */
using System;
using UnityEngine;

public static class Device {

	static float screenAspectRaw;
	static ScreenRatio screenAspect = ScreenRatio.RatioUnset;
	public static ScreenRatio ScreenAspect {
		get {
			if (screenAspect == ScreenRatio.RatioUnset) {
				RefreshAspectRatio();
			}
			return screenAspect ;
		}
	}
	public static float ScreenAspectRaw {
		get {
			if (screenAspect == ScreenRatio.RatioUnset) {
				RefreshAspectRatio();
			}
			return screenAspectRaw ;
		}
	}

	static float uiRange;
	public static float UIRange {
		get {
			if (screenAspect == ScreenRatio.RatioUnset) {
				RefreshAspectRatio();
			}
			return uiRange ;
		}
	}

    static void RefreshAspectRatio() {

		// The raw ratio is always long side over short side, so it is at least 1. uiRange keeps
		// that value in landscape and inverts it in portrait. For example, 1920x1080 gives raw
		// 1.777 and uiRange 1.777, while 1080x1920 gives raw 1.777 and uiRange 0.5625.
		screenAspectRaw = Screen.width > Screen.height ? (float)Screen.width/Screen.height : (float)Screen.height/Screen.width;
		uiRange = Screen.width > Screen.height ? screenAspectRaw : 1/screenAspectRaw;

		screenAspect = ScreenRatio.RatioUnset;

		if (screenAspectRaw >= 1.32f && screenAspectRaw <= 1.49f) {
			screenAspect = ScreenRatio.Ratio43;
			return ;
		}
		if (screenAspectRaw > 1.49f && screenAspectRaw <= 1.59f) {
			screenAspect = ScreenRatio.Ratio32;
			return ;
		}
		if (screenAspectRaw > 1.59f && screenAspectRaw <= 1.74f) {
	        screenAspect = ScreenRatio.Ratio1610;
			return ;
        }
		// 1.777 falls here as Ratio169. Anything below 1.32 falls through to the 4:3 default,
		// including a square screen with a ratio of 1.
		if (screenAspectRaw > 1.74f) {
			screenAspect = ScreenRatio.Ratio169;
			return ;
		}
		// default
		screenAspect = ScreenRatio.Ratio43;
    }	

    public static bool IsConnected() {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool SupportsShadows() {
        return SystemInfo.supportsShadows;
    }

	public static bool IsHardwareDecent() {
		// The device model is treated as weak when its name contains either of two model
		// substrings.
		return !SystemInfo.deviceModel.Contains("iPhone2") && !SystemInfo.deviceModel.Contains("iPhone3");
	}
}
