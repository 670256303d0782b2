using UnityEngine;

namespace Example {
	public static partial class Scenes {
		/// <summary> The first scene: the loader with its bar, camera, labels and the privacy policy window. </summary>
		static void Loader() {
			global::Loader loader = Add<global::Loader>("Loader");
			Transform root = loader.transform;
			loader.cam = Object("LoaderCamera", root);
			loader.cam.AddComponent<Camera>();
			loader.cam.AddComponent<AudioListener>();
			loader.spinner = Object("Spinner", root);
			loader.loadingPlanes = Object("LoadingPlanes", root);
			loader.loaderObjects = new[] { loader.spinner };
			loader.tapToContinue = Object("TapToContinue", root);
			loader.tutorial = Object("Tutorial", root);
			loader.tutorial.SetActive(false);
			loader.beforeTutorialLabel = Object("BeforeTutorialLabel", loader.tutorial.transform);
			loader.beforeTutorialLabel.SetActive(false);
			loader.afterTutorialLabel = Object("AfterTutorialLabel", loader.tutorial.transform);
			loader.afterTutorialLabel.SetActive(false);
			loader.bar = Add<LoadingBar>("LoadingBar", root);
			loader.bar.tf = Object("BarFill", loader.bar.transform).transform;
			loader.bar.tf.gameObject.AddComponent<MeshRenderer>();
			loader.boxCollider = loader.tapToContinue.AddComponent<BoxCollider>();
			loader.privacyPolicy = Add<PrivacyPolicy>("PrivacyPolicy");
			loader.privacyPolicy.gameObject.SetActive(false);
		}

		static void MainMenu() {
		}
	}
}
