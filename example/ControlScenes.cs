using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary>
		/// The race's touch controls, seen by their own orthographic camera (screen height 2 units): the
		/// steering slider on the left, the brake and throttle pedals on the right (CarController takes the
		/// leftmost pedal as the brake); the camera hands each finger to the control under it.
		/// </summary>
		static partial void TrackControls(Transform root) {
			Camera hud = Add<Camera>("ControlsCamera", root);
			hud.orthographicSize = 1f;
			hud.transform.position = new Vector3(0f, -500f, 0f);
			hud.gameObject.AddComponent<MTouchSCamController>();
			Transform parent = hud.transform;

			// behind the pedals: in tilt mode the brake's collider covers it
			SteeringSlider slider = Control<SteeringSlider>("SteeringSlider", parent, new Vector3(-1.1f, -0.7f, 2f), new Vector3(1.2f, 0.5f, 1f));
			slider.startX = -0.5f;
			slider.endX = 0.5f;
			slider.mainCam = hud;
			slider.indicator = Object("Indicator", slider.transform).transform;
			slider.wheel = Object("Wheel", parent).transform;

			// in tilt mode SetSteeringPos widens their boxes: the brake's, nearer the camera, takes the screen's left half and
			// the throttle's, reaching left from its pedal, the rest
			BoolButton throttle = Pedal("Throttle", parent, new Vector3(1.45f, -0.75f, 1.5f), hud);
			BoolButton brake = Pedal("Brake", parent, new Vector3(0.9f, -0.75f, 1f), hud);
			brake.gameObject.AddComponent<SetSteeringPos>().throttleCol = (BoxCollider)throttle.collider;
		}

		// a pedal at half scale, as SetSteeringPos's boxes fit it
		static BoolButton Pedal(string name, Transform parent, Vector3 localPosition, Camera hud) {
			BoolButton pedal = Control<BoolButton>(name, parent, localPosition, Vector3.one);
			pedal.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			UIFloatingElement floating = pedal.gameObject.AddComponent<UIFloatingElement>();
			floating.cam = hud;
			floating.side = UIFloatingElement.UIFloatSide.Right;
			return pedal;
		}

		// a control a finger can press: the script on an object with a box collider to be touched
		static T Control<T>(string name, Transform parent, Vector3 localPosition, Vector3 size) where T : Component {
			T control = Add<T>(name, parent);
			control.transform.localPosition = localPosition;
			control.gameObject.AddComponent<BoxCollider>().size = size;
			return control;
		}
	}
}
