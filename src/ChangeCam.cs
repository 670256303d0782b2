// The number (AICar.carNo, in spawn order from 0) of the AI car the camera watches; only that car
// steers back towards its path point when it drifts wide (AICar.GetSteer). Nothing switches it here.
public static class ChangeCam {
	public static int cnt;
}
