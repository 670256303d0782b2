/*
 * Fills the car select pane with the season chosen in SeasonSelectPane. For each background slot
 * it sets CarDetails, the stat bars, the names, the class and the sprite from the parallel
 * per-season arrays, assigns car models and then reinitialises every CarLock. Choosing a car
 * writes the choice to Global and PlayerData, saves it and stops the video checks. It then slides
 * the panes out while fading in the loader spinner, the labels and the prize condition. After
 * that, GoToGame shows the loading planes and hands control to MenuController. SlideIn and
 * SlideOut move the panels back to, or away from, the positions stored in Awake.
 */
using UnityEngine;

public class CarSelectPaneNew : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so that other panes can reach the live pane.
	/// </summary>
	public static CarSelectPaneNew instance;

	public Sprite[] season01cars;

	public Sprite[] season02cars;

	public Sprite[] season03cars;

	public Sprite[] season04cars;

	public Sprite[] season05cars;

	public Material[] season01materials;

	public Material[] season02materials;

	public Material[] season03materials;

	public Material[] season04materials;

	public Material[] season05materials;

	public Texture2D[] season01textures;

	public Texture2D[] season02textures;

	public Texture2D[] season03textures;

	public Texture2D[] season04textures;

	public Texture2D[] season05textures;

	public string[] season01carNames;

	public string[] season02carNames;

	public string[] season03carNames;

	public string[] season04carNames;

	public string[] season05carNames;

	public string[] allSeasonsCarClasses;

	public SpriteRenderer[] backgroundSprites;

	private int selectedSeasonNum;

	public CarDetails[] carDetails;

	public Car[] car;

	public TextMesh[] carNameDisplayUpBar;

	public TextMesh[] carNameDisplayBox;

	public TextMesh[] carClass;

	public TextMesh[] carPrice;

	public MeshRenderer[] statAccel;

	public MeshRenderer[] statSpeed;

	public MeshRenderer[] statHandling;

	public PaneSwipeNew paneSwipe;

	public GameObject carBoxes;

	public GameObject upBar;

	public GameObject gameUpBar;

	private Vector3 carBoxesInitPos;

	private Vector3 upBarInitPos;

	public CarLock[] carLocks;

	private GameObject loadingPlanes;

	public GameObject popupNoCash;

	/// <summary>
	/// Stores the on-screen positions of both panels before anything moves them. SlideIn tweens
	/// back to these values, so Awake must run before MoveOutsideScreen or any slide.
	/// </summary>
	private void Awake()
	{
		instance = this;
		carBoxesInitPos = carBoxes.transform.localPosition;
		upBarInitPos = upBar.transform.localPosition;
	}

	/// <summary>
	/// Each CarLock reads the season from SeasonSelectPane on its own, so calling this again after
	/// a season change refreshes every lock.
	/// </summary>
	public void CheckCarLocks()
	{
		for (int i = 0; i < carLocks.Length; i++)
		{
			carLocks[i].Init();
		}
	}

	public void CloseNoCash()
	{
		popupNoCash.SetActive(false);
	}

    

    /// <summary>
    /// SeasonSelectPane.instance must exist here. Each slot i is filled from the arrays of the
    /// chosen season, so those arrays, carDetails and the stat and label arrays need at least
    /// backgroundSprites.Length entries.
    /// </summary>
    public void Init()
    {
        paneSwipe.Init();
        selectedSeasonNum = SeasonSelectPane.instance.selectedSeasonNum;
        Sprite[] carSprites;
        switch (selectedSeasonNum)
        {
            // Any season number other than 2 to 5 falls through to the data of season 1.
            case 1:
                default:
                    carSprites = season01cars;
                    for (int  i = 0; i < backgroundSprites.Length; i++)
                    {
                        // The stats rise with the slot. In season 1, slot 2 gets speed 0.45, accel
                        // 0.5 + 0.16 = 0.66 and handling 0.75 + 0.08 = 0.83. Every car in a season
                        // has the same price.
                        InitCarDetails(i, carDetails[i], backgroundSprites[i].gameObject, season01materials[i], season01textures[i], season01carNames[i], 0.45f, 0.5f + 0.08f * i, 0.75f + 0.04f * i, 100);
                        InitCarDisplayName(i, season01carNames[i]);
                        InitCarClassDisplayName(i, allSeasonsCarClasses[selectedSeasonNum - 1]);
                    }
                    // Only car[0] to car[2] get a model, each with an empty player name.
                    InitCar(car[0], CarModel.BMW328iE36, string.Empty);
                    InitCar(car[1], CarModel.FordFiesta, string.Empty);
                    InitCar(car[2], CarModel.Porsche911GT3, string.Empty);
                    break;
            case 2:
                carSprites = season02cars;
                for (int  i = 0; i < backgroundSprites.Length; i++)
                {
                    InitCarDetails(i, carDetails[i], backgroundSprites[i].gameObject, season02materials[i], season02textures[i], season02carNames[i], 0.58f, 0.69f + 0.08f * i, 0.68f + 0.04f * i, 150);
                    InitCarDisplayName(i, season02carNames[i]);
                    InitCarClassDisplayName(i, allSeasonsCarClasses[selectedSeasonNum - 1]);
                }
                InitCar(car[0], CarModel.NissanSkyline, string.Empty);
                InitCar(car[1], CarModel.AstonMartinV12VantageGT3, string.Empty);
                InitCar(car[2], CarModel.DodgeViper, string.Empty);
                break;
            case 3:
                carSprites = season03cars;
                for (int  i = 0; i < backgroundSprites.Length; i++)
                {
                    InitCarDetails(i, carDetails[i], backgroundSprites[i].gameObject, season03materials[i], season03textures[i], season03carNames[i], 0.72f, 0.64f + 0.08f * i, 0.58f + 0.04f * i, 200);
                    InitCarDisplayName(i, season03carNames[i]);
                    InitCarClassDisplayName(i, allSeasonsCarClasses[selectedSeasonNum - 1]);
                }
                InitCar(car[0], CarModel.FordMustangGT, string.Empty);
                InitCar(car[1], CarModel.ChevroletChevelleSS, string.Empty);
                InitCar(car[2], CarModel.PlymouthCuda, string.Empty);
                break;
            case 4:
                carSprites = season04cars;
                for (int  i = 0; i < backgroundSprites.Length; i++)
                {
                    InitCarDetails(i, carDetails[i], backgroundSprites[i].gameObject, season04materials[i], season04textures[i], season04carNames[i], 0.87f, 0.73f + 0.08f * i, 0.9f + 0.04f * i, 250);
                    InitCarDisplayName(i, season04carNames[i]);
                    InitCarClassDisplayName(i, allSeasonsCarClasses[selectedSeasonNum - 1]);
                }
                InitCar(car[0], CarModel.Blaze, string.Empty);
                InitCar(car[1], CarModel.Vice, string.Empty);
                InitCar(car[2], CarModel.Sunstorm, string.Empty);
                break;
            case 5:
                carSprites = season05cars;
                for (int  i = 0; i < backgroundSprites.Length; i++)
                {
                    InitCarDetails(i, carDetails[i], backgroundSprites[i].gameObject, season05materials[i], season05textures[i], season05carNames[i], 0.95f, 0.9f + 0.08f * i, 0.8f + 0.04f * i, 300);
                    InitCarDisplayName(i, season05carNames[i]);
                    InitCarClassDisplayName(i, allSeasonsCarClasses[selectedSeasonNum - 1]);
                }
                InitCar(car[0], CarModel.AudiR10_2, string.Empty);
                InitCar(car[1], CarModel.AudiR10_1, string.Empty);
                InitCar(car[2], CarModel.R18, string.Empty);
                break;
        }
        // The sprites are set after the switch, from whichever array the chosen case picked.
        for (int  i = 0; i < backgroundSprites.Length; i++)
        {
            backgroundSprites[i].sprite = carSprites[i];
        }
        // The lock state is reapplied only after every slot has been filled.
        CheckCarLocks();
    }
    

    /// <summary>
    /// Overwrites only the type and the player name on an existing Car component.
    /// </summary>
    private void InitCar(Car car,  CarModel type, string playerName)
    {
       car.type = type;
       car.playerName = playerName;
    }

	/// <summary>
	/// Each slot gets four skin entries, and all four point to the same texture.
	/// </summary>
	private void InitCarDetails(int index, CarDetails carDetails, GameObject model, Material mat, Texture2D skin, string carName, float speedStat, float accelStat, float handlingStat, int price)
	{
		carDetails.model = model;
		carDetails.mat = mat;
		Texture2D[] skins = new Texture2D[4];
		for (int i = 0; i < 4; i++)
		{
			skins[i] = skin;
		}
		carDetails.skins = skins;
		carDetails.carName = carName;
		carDetails.speedStat = speedStat;
		carDetails.accelStat = accelStat;
		carDetails.handlingStat = handlingStat;
		carDetails.price = price;
		// Each stat bar uses its value as the material's "_Cutoff". Reading .material gives each
		// renderer its own material instance, so the slots do not share these values.
		statAccel[index].material.SetFloat("_Cutoff", accelStat);
		statSpeed[index].material.SetFloat("_Cutoff", speedStat);
		statHandling[index].material.SetFloat("_Cutoff", handlingStat);
	}

	private void InitCarDisplayName(int index, string carName)
	{
		// A single chained assignment writes the same name to the up bar label and the box label.
		carNameDisplayUpBar[index].text = (carNameDisplayBox[index].text = carName);
	}

	private void InitCarClassDisplayName(int index, string carClassStr)
	{
		carClass[index].text = carClassStr;
	}

	private void InitCarPrice(int index)
	{
		carPrice[index].text = "PR " + carDetails[index].price;
	}

	/// <summary>
	/// currentCarNum is a 0-based slot index into carDetails and PlayerData.lastPlayerCarSkinNums.
	/// The model is read from the Car component on that slot's CarDetails object.
	/// </summary>
	public void CarSelected(int currentCarNum)
	{
		Global.playerCarModel = carDetails[currentCarNum].GetComponent<Car>().type;

		Global.raceData = new RaceData(new CarInfo(carDetails[currentCarNum].GetComponent<Car>().type, PlayerData.lastPlayerCarSkinNums[currentCarNum]), 3);

		// The stage pane is set up and the choice is saved before the slide-out starts.
		StageSelectPane.instance.AfterCarSelectSetup();
		PlayerData.lastPlayedCarNum = currentCarNum;
		PlayerData.Save();
		// Stops the repeating "CheckVideo" invoke and blocks video ads before the race loads.
		AdColonyInstantVideo.instance.CancelInvoke("CheckVideo");
		AdColonyInstantVideo.instance.SetCanShow(false);
		SlideOutToGame();
	}

	/// <summary>
	/// Slides both panels off to the left over moveTime and deactivates this pane once they are
	/// gone.
	/// </summary>
	public void SlideOutPanes()
	{
		iTween.MoveTo(carBoxes, iTween.Hash("position", new Vector3(-2700f, carBoxes.transform.localPosition.y, carBoxes.transform.localPosition.z), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		iTween.MoveTo(upBar, iTween.Hash("position", new Vector3(-1800f, upBar.transform.localPosition.y, upBar.transform.localPosition.z), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		Invoke("Deactive", SeasonSelectPane.moveTime);
	}

	private void Deactive()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Timeline, with t = moveTime: the panes and the game up bar slide out over t, and the spinner
	/// slides from x 925 to its place over t. Every fade waits t/2 and lasts t, so the fades end at
	/// 1.5t. GoToGame runs at 2t, after all of it.
	/// </summary>
	private void SlideOutToGame()
	{
		SlideOutPanes();
		iTween.MoveTo(gameUpBar, iTween.Hash("position", new Vector3(gameUpBar.transform.localPosition.x, 470f, gameUpBar.transform.localPosition.z), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		Loader.instance.gameObject.SetActive(true);
		loadingPlanes = Loader.instance.loadingPlanes;
		GameObject spinner = Loader.instance.spinner;
		spinner.transform.localPosition = new Vector3(925f, spinner.transform.localPosition.y, spinner.transform.localPosition.z);
		Renderer[] spinnerRenderers = spinner.GetComponentsInChildren<Renderer>();
		float x_pos = 413f;
		// On 4:3 screens the spinner stops further left, at 345 instead of 413.
		if (Device.ScreenAspect == ScreenRatio.Ratio43)
		{
			x_pos = 345f;
		}
		iTween.MoveTo(spinner, iTween.Hash("position", new Vector3(x_pos, spinner.transform.localPosition.y, spinner.transform.localPosition.z), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		for (int i = 0; i < spinnerRenderers.Length; i++)
		{
			iTween.FadeTo(spinnerRenderers[i].gameObject, iTween.Hash("alpha", 1f, "time", SeasonSelectPane.moveTime, "delay", SeasonSelectPane.moveTime / 2f));
		}
		GameObject gameLoadingLabelsParent = Loader.instance.gameLoadingLabelsParent;
		GameObject[] gameLoadingLabels = Loader.instance.gameLoadingLabels;
		gameLoadingLabelsParent.SetActive(true);
		for (int j = 0; j < gameLoadingLabels.Length; j++)
		{
			// The labels start fully transparent so that the delayed fade rises from zero.
			gameLoadingLabels[j].renderer.material.color = new Color(1f, 1f, 1f, 0f);
		}
		for (int k = 0; k < gameLoadingLabels.Length; k++)
		{
			iTween.FadeTo(gameLoadingLabels[k], iTween.Hash("alpha", 1f, "time", SeasonSelectPane.moveTime, "delay", SeasonSelectPane.moveTime / 2f));
		}
		GameObject prizeCondition = PrizeCondition.instance.gameObject;
		prizeCondition.SetActive(true);
		Renderer[] prizeConditionRenderers = prizeCondition.GetComponentsInChildren<Renderer>();
		for (int l = 0; l < prizeConditionRenderers.Length; l++)
		{
			// Only the alpha is cleared; each renderer keeps its colour.
			prizeConditionRenderers[l].material.color = new Color(prizeConditionRenderers[l].material.color.r, prizeConditionRenderers[l].material.color.g, prizeConditionRenderers[l].material.color.b, 0f);
		}
		for (int m = 0; m < prizeConditionRenderers.Length; m++)
		{
			// Renderers tagged "Overlay" fade only to a partial alpha; the rest fade to full
			// alpha.
			if (prizeConditionRenderers[m].gameObject.tag.Equals("Overlay"))
			{
				iTween.FadeTo(prizeConditionRenderers[m].gameObject, iTween.Hash("alpha", 0.4509804f, "time", SeasonSelectPane.moveTime, "delay", SeasonSelectPane.moveTime / 2f));
			}
			else
			{
				iTween.FadeTo(prizeConditionRenderers[m].gameObject, iTween.Hash("alpha", 1f, "time", SeasonSelectPane.moveTime, "delay", SeasonSelectPane.moveTime / 2f));
			}
		}
		Invoke("GoToGame", SeasonSelectPane.moveTime * 2f);
	}

	/// <summary>
	/// Uses the loadingPlanes stored by SlideOutToGame, so it only works after that method has run.
	/// It shows the planes at once, with the overlays partly transparent, and then hands over to
	/// MenuController.
	/// </summary>
	private void GoToGame()
	{
		loadingPlanes.SetActive(true);
		Renderer[] planeRenderers = loadingPlanes.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < planeRenderers.Length; i++)
		{
			if (planeRenderers[i].gameObject.tag.Equals("Overlay"))
			{
				planeRenderers[i].material.color = new Color(planeRenderers[i].material.color.r, planeRenderers[i].material.color.g, planeRenderers[i].material.color.b, 0.7490196f);
			}
			else
			{
				planeRenderers[i].material.color = new Color(planeRenderers[i].material.color.r, planeRenderers[i].material.color.g, planeRenderers[i].material.color.b, 1f);
			}
		}
		MenuController.instance.ContinueFromTrackSelect();
	}

	/// <summary>
	/// Parks both panels at x 1400, to the right of the screen, so that the next SlideIn enters
	/// from the right.
	/// </summary>
	public void MoveOutsideScreen()
	{
		carBoxes.transform.localPosition = new Vector3(1400f, carBoxes.transform.localPosition.y, carBoxes.transform.localPosition.z);
		upBar.transform.localPosition = new Vector3(1400f, upBar.transform.localPosition.y, upBar.transform.localPosition.z);
	}

	/// <summary>
	/// Init runs first, so the slots and locks are current before the pane appears.
	/// </summary>
	public void SlideIn()
	{
		Init();
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		iTween.MoveTo(carBoxes, iTween.Hash("position", carBoxesInitPos, "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveTo(upBar, iTween.Hash("position", upBarInitPos, "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeOutCubic));
	}

	/// <summary>
	/// Leaves to the right, the opposite direction to SlideOutPanes, and deactivates the pane after
	/// moveTime.
	/// </summary>
	public void SlideOut()
	{
		iTween.MoveTo(carBoxes, iTween.Hash("position", new Vector3(2700f, carBoxes.transform.localPosition.y, carBoxes.transform.localPosition.z), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		iTween.MoveTo(upBar, iTween.Hash("position", new Vector3(1400f, upBar.transform.localPosition.y, upBar.transform.localPosition.z), "time", SeasonSelectPane.moveTime, "isLocal", true, "easetype", iTween.EaseType.easeInCubic));
		Invoke("UnlockWithDeactive", SeasonSelectPane.moveTime);
	}

	/// <summary>
	/// Deactivates the pane first and then releases the TouchLock input block.
	/// </summary>
	private void UnlockWithDeactive()
	{
		base.gameObject.SetActive(false);
		TouchLock.instance.ToggleLock(false);
	}
}
