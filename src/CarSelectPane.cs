/*
 * Drives the car selection menu. It shows one car model at a time, with its name, stat bars,
 * chosen skin, lock state and a row of position dots. Opening the pane restores the last played
 * car, and the left and right actions cycle through cars with wrap-around. Skin buttons change and
 * record the skin for the current car. Selecting stores the choice in the shared race setup and
 * saves player data before handing control back to the menu controller.
 */
using UnityEngine;

public class CarSelectPane : Pane, IEscapeBackable {
	public CarDetails[] carDetails;
	public TextMesh carNameDisplay;
	public CarStatsDisplay carStatsDisplay;
	public GameObject unlockButton;
	public GameObject selectButton;
	
	/// <summary>
	/// Index into carDetails of the car on show. SelectCar reads it to hide the old model before
	/// overwriting it.
	/// </summary>
	int currentCarNum;
	int currentSkinNum;
	public Renderer[] skinButtonRenderers;
	public Renderer currentSkinButtonRenderer;
	public Material skinButtonSelectedMat;
	public Material skinButtonUnselectedMat;
	
	public MeshRenderer[] dots;
	public Material dotGray, dotGreen;

	public void Init () {}

	/// <summary>
	/// Subscribes while active so that a premium unlock refreshes the lock buttons at once.
	/// OnDisable removes the handler and the escape registration again.
	/// </summary>
	void OnEnable () {
		PlayerData.PremiumUnlockedEvent += RefreshLock;
		EscapeButtonHandler.Register(this);
	}

	void OnDisable () {
		PlayerData.PremiumUnlockedEvent -= RefreshLock;
		EscapeButtonHandler.Deregister(this);
	}

	public override void Toggle (bool enable) {
		base.Toggle(enable);
		if (enable) {
			SelectCar (PlayerData.lastPlayedCarNum);
		}
	}
	
	void SelectCar (int carNum) {
		carDetails[currentCarNum].model.SetActive(false);
		CarDetails details = carDetails[carNum];
		details.model.SetActive(true);
		
		carNameDisplay.text = details.carName;
		carStatsDisplay.SetStats(details.speedStat, details.accelStat, details.handlingStat);
		
		// Must be set before SetSkin and RefreshLock, because both read currentCarNum instead of
		// taking an index.
		currentCarNum = carNum;
		
		SetSkin(PlayerData.lastPlayerCarSkinNums[carNum]);

		RefreshLock();

		// Every dot turns gray, then the dot at the car's index turns green, so dots needs at
		// least as many entries as carDetails.
		for (int i = 0; i < dots.Length; i++) {
			dots[i].material = dotGray;
		}
		dots[currentCarNum].material = dotGreen;
	}

	void RefreshLock () {
		if (PlayerData.IsCarUnlocked(currentCarNum)) {
			unlockButton.SetActive(false);
			selectButton.SetActive(true);
		}
		else {
			unlockButton.SetActive(true);
			selectButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Replaces the main texture on the car's material and moves the selected-button material from
	/// the previous skin button to the one at skinNum. It does not store the choice.
	/// </summary>
	public void SetSkin (int skinNum) {
		CarDetails details = carDetails[currentCarNum];
		details.mat.mainTexture = details.skins[skinNum];
		if (currentSkinButtonRenderer)
			currentSkinButtonRenderer.material = skinButtonUnselectedMat;
		currentSkinButtonRenderer = skinButtonRenderers[skinNum];
		currentSkinButtonRenderer.material = skinButtonSelectedMat;
	}
	
	public void ChangeSkinAction (int skinNum) {
		SetSkin(skinNum);
		// Remembered per car. It reaches storage only when SelectAction or BackAction calls
		// PlayerData.Save.
		PlayerData.lastPlayerCarSkinNums[currentCarNum] = skinNum;
	}
	
	void CarLeftAction () {
		// Wraps around: with three cars, going left from index 0 selects index 2.
		if (currentCarNum <= 0) {
			SelectCar(carDetails.Length - 1);
			dots[carDetails.Length - 1].material = dotGreen;
			dots[0].material = dotGray;
		}
		else {
			SelectCar(currentCarNum - 1);
			dots[currentCarNum].material = dotGreen;
			dots[currentCarNum + 1].material = dotGray;
		}
	}
	
	void CarRightAction () {
		// Wraps forward: from the last index, it returns to index 0.
		if (currentCarNum >= carDetails.Length - 1) {
			SelectCar(0);
			dots[0].material = dotGreen;
			dots[carDetails.Length - 1].material = dotGray;
		}
		else {
			SelectCar(currentCarNum + 1);
			dots[currentCarNum].material = dotGreen;
			dots[currentCarNum - 1].material = dotGray;
		}
	}
	
	void SelectAction () {
		Global.playerCarModel = carDetails[currentCarNum].GetComponent<Car>().type;
		// Builds the race setup from the Car component's type on the selected entry and that car's
		// remembered skin.
		Global.raceData = new RaceData( new CarInfo(carDetails[currentCarNum].GetComponent<Car>().type, PlayerData.lastPlayerCarSkinNums[currentCarNum]), 3);
		PlayerData.lastPlayedCarNum = currentCarNum;
		PlayerData.Save();

		MenuController.instance.ContinueFromCarSelect();
	}

	void UnlockAction () {
		MenuController.instance.ShowStore();
	}
	
	void BackAction () {
		MenuController.instance.BackFromCarSelect();
		PlayerData.Save();
	}

	public void EscapeButtonAction () {
		BackAction();
	}
}
