/*
 * Describes one race car by model, skin index and driver name, and picks models for opponents. The
 * constructors fill in model and skin and randomize whatever they are not given. The static
 * helpers map an integer (a random roll, a fixed ID or a group number) through a switch to a model
 * and pass it to the one-argument constructor, so their skin is always random in 0..3.
 * GetCarWithID and GetCarFromGroup share one numbering from 1 to 15, and each group covers three
 * consecutive IDs. SetupType sorts models into two setup kinds.
 */
using UnityEngine;

public class CarInfo {
    public CarModel model;
    public int skin;
    public string name;
	
	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so the model comes from enum values
	/// 2..16 and the skin from 0..3.
	/// </summary>
	public CarInfo() {
		model = (CarModel)Random.Range(2, 17);
		skin = Random.Range(0, 4);
	}
	
	public CarInfo(CarModel model) {
		this.model = model;
		skin = Random.Range(0, 4);
	}
     
	/// <summary>
	/// Out-of-range skins are clamped rather than rejected, so -1 becomes 0 and 7 becomes 3.
	/// </summary>
	public CarInfo(CarModel model, int skin) {
		this.model = model;
		this.skin = Mathf.Clamp(skin, 0, 3);
	}
    
    /// <summary>
    /// Draws 0..12 with equal odds, and each of the 13 cases names one model. The Tsunami initial
    /// value is only a default that the switch always overwrites.
    /// </summary>
    public static CarInfo GetRandomUpToMidTier(){
        CarModel carModelToAssign = CarModel.Tsunami;
            int randomResult = Random.Range(0, 13);
            switch (randomResult){ 
            case 0:
                 carModelToAssign = CarModel.Bullet;                        
            break;
            case 1:
                carModelToAssign = CarModel.Blaze;
            break;
            case 2:
                carModelToAssign = CarModel.Sunstorm;
            break;
            case 3:
                carModelToAssign = CarModel.Vice;
            break;
            case 4:
                carModelToAssign = CarModel.FordFiesta;
            break;
            case 5:
                carModelToAssign = CarModel.Porsche911GT3;
            break;
            case 6:
                carModelToAssign = CarModel.BMW328iE36;
            break;
            case 7:
                carModelToAssign = CarModel.AstonMartinV12VantageGT3;
            break;
            case 8:
                carModelToAssign = CarModel.DodgeViper;
            break;
            case 9:
                carModelToAssign = CarModel.NissanSkyline;
            break;
            case 10:
                carModelToAssign = CarModel.FordMustangGT;
            break;
            case 11:
                carModelToAssign = CarModel.ChevroletChevelleSS;
            break;
            case 12:
                carModelToAssign = CarModel.PlymouthCuda;
            break;
            }
        return new CarInfo(carModelToAssign);
       }
       
    /// <summary>
    /// Maps IDs 1..15 to models. Any other ID, such as 0 or 16, keeps the BMW328iE36 default, which
    /// is the same car as ID 3.
    /// </summary>
    public static CarInfo GetCarWithID(int carModelID){
        CarModel carModelToAssign = CarModel.BMW328iE36;
              switch (carModelID){ 
            case 1:
                carModelToAssign = CarModel.FordFiesta;
            break;
            case 2:
                carModelToAssign = CarModel.Porsche911GT3;
            break;
            case 3:
                carModelToAssign = CarModel.BMW328iE36;
            break;
            case 4:
                carModelToAssign = CarModel.AstonMartinV12VantageGT3;
            break;
            case 5:
                carModelToAssign = CarModel.DodgeViper;
            break;
            case 6:
                carModelToAssign = CarModel.NissanSkyline;
            break;
            case 7:
                carModelToAssign = CarModel.FordMustangGT;
            break;
            case 8:
                carModelToAssign = CarModel.ChevroletChevelleSS;
            break;
            case 9:
                carModelToAssign = CarModel.PlymouthCuda;
            break;
            case 10:
                 carModelToAssign = CarModel.Blaze;
            break;
            case 11:
                carModelToAssign = CarModel.Vice;
            break;
            case 12:
                carModelToAssign = CarModel.Sunstorm;
            break;
            case 13:
                carModelToAssign = CarModel.AudiR10_1;
            break;
            case 14:
                carModelToAssign = CarModel.AudiR10_2;
            break;
            case 15:
                carModelToAssign = CarModel.R18;
            break;
            }
        return new CarInfo(carModelToAssign);
       }
    
    /// <summary>
    /// Picks a random model from a block of three IDs. Group 1 rolls 1..3 (FordFiesta,
    /// Porsche911GT3, BMW328iE36) and group 5 rolls 13..15 (the two AudiR10 models and R18). An
    /// unknown group keeps the full range 1..15.
    /// </summary>
    public static CarInfo GetCarFromGroup(int groupID){
        CarModel carModelToAssign = CarModel.BMW328iE36;
        int minIndex = 1;
        int maxIndex = 16;
         switch (groupID){ 
            case 1:
                minIndex = 1;
                maxIndex = 4;
            break;
            case 2:
                minIndex = 4;
                maxIndex = 7;
            break;
            case 3:
                minIndex = 7;
                maxIndex = 10;
            break;
            case 4:
                minIndex = 10;
                maxIndex = 13;
            break;
            case 5:
                minIndex = 13;
                maxIndex = 16;
            break;
         }
             // maxIndex is exclusive, so each group's upper bound can equal the next group's lower
             // bound without the groups overlapping.
             int randomResult = Random.Range(minIndex, maxIndex);
             // This table uses the same ID-to-model numbering as GetCarWithID, so the two must
             // stay in step.
             switch (randomResult){ 
            case 1:
                carModelToAssign = CarModel.FordFiesta;
            break;
            case 2:
                carModelToAssign = CarModel.Porsche911GT3;
            break;
            case 3:
                carModelToAssign = CarModel.BMW328iE36;
            break;
            case 4:
                carModelToAssign = CarModel.AstonMartinV12VantageGT3;
            break;
            case 5:
                carModelToAssign = CarModel.DodgeViper;
            break;
            case 6:
                carModelToAssign = CarModel.NissanSkyline;
            break;
            case 7:
                carModelToAssign = CarModel.FordMustangGT;
            break;
            case 8:
                carModelToAssign = CarModel.ChevroletChevelleSS;
            break;
            case 9:
                carModelToAssign = CarModel.PlymouthCuda;
            break;
            case 10:
                 carModelToAssign = CarModel.Blaze;
            break;
            case 11:
                carModelToAssign = CarModel.Vice;
            break;
            case 12:
                carModelToAssign = CarModel.Sunstorm;
            break;
            case 13:
                carModelToAssign = CarModel.AudiR10_1;
            break;
            case 14:
                carModelToAssign = CarModel.AudiR10_2;
            break;
            case 15:
                carModelToAssign = CarModel.R18;
            break;
            }
        return new CarInfo(carModelToAssign);
    }
    /// <summary>
    /// Reads only its argument, not this instance's model. Models missing from both lists fall to
    /// the default and get Old.
    /// </summary>
    public CarSetupType SetupType(CarModel carModel) {
        switch (carModel) {
        case CarModel.Blaze:
        case CarModel.Bullet:
        case CarModel.R18:
        case CarModel.Sunstorm:
        case CarModel.Tsunami:
        case CarModel.Vice:
            return CarSetupType.Old;      
        case CarModel.FordFiesta:
        case CarModel.Porsche911GT3:
        case CarModel.BMW328iE36:
        case CarModel.AstonMartinV12VantageGT3:
        case CarModel.DodgeViper:
        case CarModel.NissanSkyline:
        case CarModel.FordMustangGT:
        case CarModel.ChevroletChevelleSS:
        case CarModel.PlymouthCuda:
        case CarModel.AudiR10_1:
        case CarModel.AudiR10_2:
            return CarSetupType.New;
        default:
            return CarSetupType.Old;
        }
    }
}
