/*
 * Supplies the AI skill percentage that AICar turns into a multiplier on every speed limit. The
 * switch groups player car models and game modes, and each branch shown sets 70.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class AISkillModifierController : MonoBehaviour
{
    public AISkillModifierController()
    {
    }

    // Contains gameplay modifications 
    public static int GetAiSkillModifier()
    {
        // Default used for player car models not named in the switch.
        int aiSkillModifier = 70;

        // Chooses the value from the player's car model, and for some models from the game mode as
        // well.
        switch (Global.playerCarModel)
        {

            case CarModel.Blaze:
            case CarModel.BMW328iE36:
            case CarModel.NissanSkyline:
            case CarModel.FordMustangGT:
            case CarModel.AudiR10_1:
                aiSkillModifier = 70;
                if (Global.gameMode == GameModeController.GameMode.Survival || Global.gameMode == GameModeController.GameMode.Findings || Global.gameMode == GameModeController.GameMode.BestTime)
                {
                    aiSkillModifier = 70;
                }
                if (Global.gameMode == GameModeController.GameMode.Overtake || 
                    Global.gameMode == GameModeController.GameMode.KingOfTheHill ||
                    Global.gameMode == GameModeController.GameMode.LapRace3x  )
                {
                    aiSkillModifier = 70;
                }

                break;

			case CarModel.Vice:
			case CarModel.FordFiesta:
			case CarModel.AstonMartinV12VantageGT3:
			case CarModel.ChevroletChevelleSS:
			case CarModel.AudiR10_2:
				
				aiSkillModifier = 70;
				if (Global.gameMode == GameModeController.GameMode.Overtake ||
				    Global.gameMode == GameModeController.GameMode.KingOfTheHill ||
				    Global.gameMode == GameModeController.GameMode.LapRace3x) {
					aiSkillModifier = 70;
				}

				break;

            case CarModel.R18:
            case CarModel.Sunstorm:
            	
            case CarModel.Porsche911GT3:
            case CarModel.DodgeViper:
            case CarModel.PlymouthCuda:
                aiSkillModifier = 70;
                break;

        }


        return aiSkillModifier;
    }

}
