/*
 * Holds per-model car prefabs, skin textures and shared materials, and builds ready cars from
 * them. Create spawns the manager prefab and runs Init. SpawnCar picks the model's pack and
 * instantiates its drivable prefab. It then gives the renderers body and wheel materials chosen by
 * model, skin and track, adds skidmarks on capable hardware, and attaches AI components to cars
 * that are not the player's.
 */
using UnityEngine;

[System.Serializable]
public class CarResourcePack
{
	public Object drivablePrefab;
	public Object ghostPrefab;
	
	public Texture2D[] skins;
}

public class CarResourceManager : MonoBehaviour
{
	public CarResourcePack blaze;
	public CarResourcePack bullet;
	public CarResourcePack r18;
	public CarResourcePack sunstorm;
	public CarResourcePack tsunami;
	public CarResourcePack vice;
	public CarResourcePack fordFiesta;
	public CarResourcePack porsche911Gt3;
	public CarResourcePack bmw328iE36;
	public CarResourcePack astonMartinV12VantageGt3;
	public CarResourcePack dodgeViper;
	public CarResourcePack nissanSkyline;
	public CarResourcePack fordMustangGT;
	public CarResourcePack chevroletChevelleSS;
	public CarResourcePack plymouthCuda;
	public CarResourcePack audiR10_1;
	public CarResourcePack audiR10_2;
	
	public Shader defaultCarShader;
	
	public Cubemap monzaCubemap;
	public Cubemap canyonCubemap;
	
	public GameObject basicSkidmarks;
	
	public Material baseBodyMat;
	public Material bmwBaseBody;
	public Material porscheBaseBody;
	public Material baseWheelMat;
	public Material fordMustangMat;
	
	public static CarResourceManager Create(Transform parent)
	{
		CarResourceManager manager = CreationHelper.SpawnLocal<CarResourceManager>("Cars/Prefabs/CarResourceManager", parent, Vector3.zero);
		manager.Init();
		return manager;
	}
	
	public void Init()
	{
		// Falls back to a built-in mobile shader when none is assigned.
		if(defaultCarShader == null)
			defaultCarShader = Shader.Find("Mobile/Diffuse");
	}

	public Car SpawnCar(int carID, CarInfo carInfo, bool playerCar)
	{
		// A model with no case in the switch gets the bullet pack.
		CarResourcePack pack = GetResourcePackForModel(carInfo.model);

		Car car = (Instantiate(pack.drivablePrefab) as GameObject).GetComponent<Car>();
		car.Init(carID, carInfo.name);

		// Each car gets its own copy of the body material. The BMW copies its own base material
		// instead, and the Porsche uses the shared porscheBaseBody itself with no skin texture
		// set.
		Material bodyMat = Instantiate(baseBodyMat) as Material;
		if(carInfo.model == CarModel.BMW328iE36)
			bodyMat = Instantiate(bmwBaseBody) as Material;

		if(carInfo.model == CarModel.Porsche911GT3)
			bodyMat = porscheBaseBody;
		else
			bodyMat.mainTexture = pack.skins[carInfo.skin];

		// On the Canyon track every body except the Mustang's gets the canyon reflection cube. For
		// the Porsche this is set on the shared material.
		if(Global.raceData.trackInfo.track == TrackInfo.Track.Canyon &&  carInfo.model != CarModel.FordMustangGT)
		{
			bodyMat.SetTexture("_Cube", canyonCubemap);
		}

		Material wheelMat = Instantiate(baseWheelMat) as Material;
		// Wheels reuse the skin index, so carInfo.skin must be a valid index into pack.skins for
		// every model, the Porsche included.
		wheelMat.mainTexture = pack.skins[carInfo.skin];

		foreach(Renderer mr in car.GetComponentsInChildren<MeshRenderer>())
		{
			// Shadow meshes keep their prefab material. Other meshes that are not body meshes get
			// the wheel material only for the Old setup type.
			if(mr.name.Contains("Body") && !mr.name.Contains("Shadow"))
			{
				mr.material = bodyMat;
			}
			else if(carInfo.SetupType(carInfo.model) == CarSetupType.Old && !mr.name.Contains("Shadow"))
			{
				mr.material = wheelMat;
			}
		}

		CarDynamics dynamics = car.GetComponent<CarDynamics>();
		// An existing skidmarks reference is kept. A new one is spawned only on hardware that
		// Device rates as decent.
		if(dynamics && dynamics.skidmarks == null && Device.IsHardwareDecent())
		{
			dynamics.skidmarks = CreationHelper.SpawnLocal<Skidmarks>(basicSkidmarks, null, Vector3.zero);
		}

		if(!playerCar)
		{
			// AI cars get the AICar and speed-limit selector components, and the controller is
			// flagged as AI and linked to that AICar.
			car.gameObject.AddComponent<AICar>();
			car.gameObject.AddComponent<AISpeedLimitsSelector>();
			car.gameObject.GetComponent<CarController>().aiCar = true;
			car.gameObject.GetComponent<CarController>().aiCarScr = car.gameObject.GetComponent<AICar>();
		}
		else
		{
			car.gameObject.GetComponent<CarController>().aiCar = false;
		}

		return car;
	}
	
	CarResourcePack GetResourcePackForModel(CarModel model)
	{
		switch(model)
		{
		case CarModel.Blaze:
			return blaze;
		case CarModel.Bullet:
			return bullet;
		case CarModel.R18:
			return r18;
		case CarModel.Sunstorm:
			return sunstorm;
		case CarModel.Tsunami:
			return tsunami;
		case CarModel.Vice:
			return vice;
		case CarModel.FordFiesta:
			return fordFiesta;
		case CarModel.Porsche911GT3:
			return porsche911Gt3;
		case CarModel.BMW328iE36:
			return bmw328iE36;
		case CarModel.AstonMartinV12VantageGT3:
			return astonMartinV12VantageGt3;
		case CarModel.DodgeViper:
			return dodgeViper;
		case CarModel.NissanSkyline:
			return nissanSkyline;
		case CarModel.FordMustangGT:
			return fordMustangGT;
		case CarModel.ChevroletChevelleSS:
			return chevroletChevelleSS;
		case CarModel.PlymouthCuda:
			return plymouthCuda;
		case CarModel.AudiR10_1:
			return audiR10_1;
		case CarModel.AudiR10_2:
			return audiR10_2;
		default:
			return bullet;
		}
	}
}
