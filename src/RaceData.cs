/*
 * Describes one race: the cars taking part and the track. Slot 0 of carInfos is the player, and
 * slots from 1 up are opponents. Constructors that take an opponent count size the array and call
 * RandomizeOpponents, which picks rival cars matched to the player's model and then names every
 * car. EqualizeOpponents instead gives every opponent the player's model. The parameterless
 * constructor means three opponents.
 */
using UnityEngine;

public class RaceData {
	public bool single;

    public CarInfo[]    carInfos;
    public TrackInfo    trackInfo;

    public RaceData(CarInfo[] carInfos) {
        this.carInfos = carInfos;
    }

    /// <summary>
    /// Builds a single-car race; no opponent filling or naming happens.
    /// </summary>
    public RaceData(CarInfo carInfo) {
        carInfos = new CarInfo[1] { carInfo };
    }

    public RaceData() : this(3) {}

    /// <summary>
    /// The array has opponentCount + 1 entries to leave slot 0 for the player, who gets
    /// Porsche911GT3 with skin 0 here.
    /// </summary>
    public RaceData(int opponentCount) {
        carInfos = new CarInfo[opponentCount + 1];
       carInfos[0] = new CarInfo(CarModel.Porsche911GT3, 0);
        RandomizeOpponents();
    }

    public RaceData(CarInfo carInfo, int opponentCount) {
        carInfos = new CarInfo[opponentCount + 1];

        carInfos[0] = carInfo;
        RandomizeOpponents();
    }
    
    public RaceData(TrackInfo trackInfo) : this() {
        this.trackInfo = trackInfo;
    }

	public RaceData(int opponentCount, TrackInfo trackInfo) : this(opponentCount) {
		this.trackInfo = trackInfo;
	}

    /// <summary>
    /// Skin equals the slot index and CarInfo clamps it to 0..3, so with four opponents the skins
    /// are 1, 2, 3 and 3.
    /// </summary>
    void FillOpponentsWithCar(CarModel car) {
        for (int i = 1; i < carInfos.Length; ++i) {
            carInfos[i] = new CarInfo(car, i);
        }
    }

    /// <summary>
    /// Only the first three opponent slots are filled here, each chosen from the player's model.
    /// orders[0] and orders[1] get fixed rival IDs from CarInfo.GetCarWithID, and orders[2] gets a
    /// random car from the player's group of three via GetCarFromGroup.
    /// </summary>
    void FillOpponentsRandomly() {

        CarModel playerCarModel = carInfos[0].model;
        // orders holds opponent slot numbers 1..n-1, so slot 0 is never overwritten, and the order
        // Shuffle leaves decides which slot gets which rival.
        int[] orders = GetPlaceArray(carInfos.Length - 1);
        orders.Shuffle();
        // For example, a FordMustangGT player with three opponents and orders [3, 1, 2] gets ID 8
        // (ChevroletChevelleSS) in slot 3 and ID 9 (PlymouthCuda) in slot 1. Slot 2 gets one of
        // group 3: FordMustangGT, ChevroletChevelleSS or PlymouthCuda.
        if (carInfos.Length > 1){
        if(playerCarModel == CarModel.BMW328iE36){
            carInfos[orders[0]] = CarInfo.GetCarWithID(1);
        }
        if(playerCarModel == CarModel.FordFiesta){
            carInfos[orders[0]] = CarInfo.GetCarWithID(2);
        }
        if(playerCarModel == CarModel.Porsche911GT3){
            carInfos[orders[0]] = CarInfo.GetCarWithID(1);
        }
        if(playerCarModel == CarModel.NissanSkyline){
            carInfos[orders[0]] = CarInfo.GetCarWithID(4);
        }
        if(playerCarModel == CarModel.AstonMartinV12VantageGT3){
            carInfos[orders[0]] = CarInfo.GetCarWithID(5);
        }
        if(playerCarModel == CarModel.DodgeViper){
            carInfos[orders[0]] = CarInfo.GetCarWithID(4);
        }
        if(playerCarModel == CarModel.FordMustangGT){
            carInfos[orders[0]] = CarInfo.GetCarWithID(8);
        }
        if(playerCarModel == CarModel.ChevroletChevelleSS){
            carInfos[orders[0]] = CarInfo.GetCarWithID(7);
        }
        if(playerCarModel == CarModel.PlymouthCuda){
            carInfos[orders[0]] = CarInfo.GetCarWithID(7);
        }
        if(playerCarModel == CarModel.Blaze){
            carInfos[orders[0]] = CarInfo.GetCarWithID(11);
        }
        if(playerCarModel == CarModel.Vice){
            carInfos[orders[0]] = CarInfo.GetCarWithID(10);
        }
        if(playerCarModel == CarModel.Sunstorm){
            carInfos[orders[0]] = CarInfo.GetCarWithID(10);
        }
        if(playerCarModel == CarModel.AudiR10_1){
            carInfos[orders[0]] = CarInfo.GetCarWithID(14);
        }
        if(playerCarModel == CarModel.AudiR10_2){
            carInfos[orders[0]] = CarInfo.GetCarWithID(13);
        }
        if(playerCarModel == CarModel.R18){
            carInfos[orders[0]] = CarInfo.GetCarWithID(13);
        }
        }
        if (carInfos.Length > 2){    
        if(playerCarModel == CarModel.BMW328iE36){
            carInfos[orders[1]] = CarInfo.GetCarWithID(2);
        }
        if(playerCarModel == CarModel.FordFiesta){
            carInfos[orders[1]] = CarInfo.GetCarWithID(3);
        }
        if(playerCarModel == CarModel.Porsche911GT3){
            carInfos[orders[1]] = CarInfo.GetCarWithID(3);
        }
        if(playerCarModel == CarModel.NissanSkyline){
            carInfos[orders[1]] = CarInfo.GetCarWithID(5);
        }
        if(playerCarModel == CarModel.AstonMartinV12VantageGT3){
            carInfos[orders[1]] = CarInfo.GetCarWithID(6);
        }
        if(playerCarModel == CarModel.DodgeViper){
            carInfos[orders[1]] = CarInfo.GetCarWithID(6);
        }
        if(playerCarModel == CarModel.FordMustangGT){
            carInfos[orders[1]] = CarInfo.GetCarWithID(9);
        }
        if(playerCarModel == CarModel.ChevroletChevelleSS){
            carInfos[orders[1]] = CarInfo.GetCarWithID(9);
        }
        if(playerCarModel == CarModel.PlymouthCuda){
            carInfos[orders[1]] = CarInfo.GetCarWithID(8);
        }
        if(playerCarModel == CarModel.Blaze){
            carInfos[orders[1]] = CarInfo.GetCarWithID(12);
        }
        if(playerCarModel == CarModel.Vice){
            carInfos[orders[1]] = CarInfo.GetCarWithID(12);
        }
        if(playerCarModel == CarModel.Sunstorm){
            carInfos[orders[1]] = CarInfo.GetCarWithID(11);
        }
        if(playerCarModel == CarModel.AudiR10_1){
            carInfos[orders[1]] = CarInfo.GetCarWithID(15);
        }
        if(playerCarModel == CarModel.AudiR10_2){
            carInfos[orders[1]] = CarInfo.GetCarWithID(15);
        }
        if(playerCarModel == CarModel.R18){
            carInfos[orders[1]] = CarInfo.GetCarWithID(14);
        }
        }
        // These groups follow GetCarFromGroup's blocks of three IDs, so the third rival comes from
        // the same block as the player's car.
        if (carInfos.Length > 3){
        if(playerCarModel == CarModel.BMW328iE36 || playerCarModel == CarModel.FordFiesta || playerCarModel == CarModel.Porsche911GT3) {
            carInfos[orders[2]] = CarInfo.GetCarFromGroup(1);
        }
        if(playerCarModel == CarModel.AstonMartinV12VantageGT3 || playerCarModel == CarModel.DodgeViper || playerCarModel == CarModel.NissanSkyline){
            carInfos[orders[2]] = CarInfo.GetCarFromGroup(2);
        }
        if(playerCarModel == CarModel.FordMustangGT || playerCarModel == CarModel.ChevroletChevelleSS || playerCarModel == CarModel.PlymouthCuda){
            carInfos[orders[2]] = CarInfo.GetCarFromGroup(3);
        }
        if(playerCarModel == CarModel.Blaze || playerCarModel == CarModel.Vice || playerCarModel == CarModel.Sunstorm){
            carInfos[orders[2]] = CarInfo.GetCarFromGroup(4);
        }
        if(playerCarModel == CarModel.AudiR10_1 || playerCarModel == CarModel.AudiR10_2 || playerCarModel == CarModel.R18){
            carInfos[orders[2]] = CarInfo.GetCarFromGroup(5);
        }
        }

    }
    
    /// <summary>
    /// For length 3 this returns [1, 2, 3]; length 0 gives an empty array.
    /// </summary>
    int[] GetPlaceArray(int length) {
        int[] places = new int[length];
        for (int i = 0; i < length; ++i) {
            places[i] = i + 1;
        }
        return places;
    }

    /// <summary>
    /// Every opponent slot must already hold a CarInfo, since this writes a name into each one.
    /// </summary>
    void GenerateNames() {
        carInfos[0].name = PlayerData.name;

        for (int i = 1; i < carInfos.Length; ++i) {
            carInfos[i].name = NameManager.GetRandomName();
        }
    }
    
    /// <summary>
    /// Replaces every opponent, including any set by RandomizeOpponents, and draws new names.
    /// </summary>
    public void EqualizeOpponents() {
        FillOpponentsWithCar(carInfos[0].model);
        GenerateNames();
    }

    public void RandomizeOpponents() {
        FillOpponentsRandomly();
        GenerateNames();
    }
}
