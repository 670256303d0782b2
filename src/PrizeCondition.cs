/*
 * Fills and fades in a panel that lists a stage's prize tiers, one condition text and one gold
 * reward per row. Awake hides the panel and publishes it as instance; InitLabels writes the rows
 * for the selected season and track, and Show fades every coloured renderer in. Condition values
 * come from LocksPriceConfig.stageConditions and rewards from LocksPriceConfig.goldPrize, both
 * indexed by season (selectedSeasonNum - 1, so that number is 1-based), then track, then tier. In
 * most modes the last row restates the previous tier's value with an inverted wording.
 */
using UnityEngine;

public class PrizeCondition : MonoBehaviour {

	public static PrizeCondition instance;
	public TextMesh[] prizeConditionLabels;
	public TextMesh[] prizeConditionValuesLabels;

	void Awake()
	{
		instance = this;
		// Starts hidden; instance is set first so other code can still reach the panel.
		gameObject.SetActive(false);
	}

	public void Show()
	{
		// GetComponentsInChildren without includeInactive skips inactive objects, and Show does
		// not activate the panel, so it has to be active before this runs.
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) {
			
			// Only materials with a _Color property are faded; the rest are left as they are.
			if (renderers[i].sharedMaterial.HasProperty("_Color"))
			{
				// Objects tagged Overlay fade to a fixed partial alpha and everything else to
				// fully opaque, each over half of SeasonSelectPane.moveTime.
				if (renderers[i].gameObject.tag.Equals("Overlay")) {
					iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 0.4509804f, "time", SeasonSelectPane.moveTime / 2));
				} else {
					iTween.FadeTo(renderers[i].gameObject, iTween.Hash("alpha", 1f, "time", SeasonSelectPane.moveTime / 2));
				}
				
			}
		}
	}

	public void InitLabels(TrackSelectInfo.GameMode gameMode)
	{
		// Modes not listed leave the condition texts unchanged; the gold values below are written
		// in every case.
		switch (gameMode) {
		case TrackSelectInfo.GameMode.Duel:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				// The second-to-last row uses the singular wording, and the last row is fixed at 0
				// without reading the table.
				if (i == prizeConditionLabels.Length - 2) {
				    prizeConditionLabels[i].text = "Pass " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " times checkpoint as first.";
				} else if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Pass 0 times checkpoint as first.";
				} else {
					prizeConditionLabels[i].text = "Pass " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " times checkpoints as first.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.Endurance:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				// The last row reads tier i - 1: with four rows, row 3 shows "less than" the value
				// of tier 2.
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Drive less than " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i - 1] + " meters.";
				} else {
					prizeConditionLabels[i].text = "Drive " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " meters.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.Domination:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Finish with less than + " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i - 1] + " sec.";
				} else {
					prizeConditionLabels[i].text = "Finish with + " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " sec.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.BestSpeed:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Pass checkpoint at less than " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i - 1] + "km/h.";
				} else {
					prizeConditionLabels[i].text = "Pass checkpoint at " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " km/h.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.Survival:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				// Survival mirrors Duel: a fixed zero row last, with singular wording on the row
				// before it.
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Eliminate 0 oponents.";
				} else if (i == prizeConditionLabels.Length - 2) {
					prizeConditionLabels[i].text = "Eliminate " +  LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " oponent.";
				} else {
					prizeConditionLabels[i].text = "Eliminate " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " oponents.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.Findings:
			// Findings writes exactly four rows, so prizeConditionLabels needs at least four
			// entries; the fourth reuses tier 2's value as its "less than" bound.
			prizeConditionLabels[0].text = "Collect minimum " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 0] + " findings.";
			prizeConditionLabels[1].text = "Collect minimum " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 1] + " findings.";
			prizeConditionLabels[2].text = "Collect minimum " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2] + " findings.";
			prizeConditionLabels[3].text = "Collect less than " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, 2] + " findings.";
			break;
		case TrackSelectInfo.GameMode.BestTime:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Finish in more than " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i - 1] + " sec.";
				} else {
					prizeConditionLabels[i].text = "Finish in " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " sec.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.Overtake:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Become the leader in +" + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i - 1] + " sec.";
				} else {
					prizeConditionLabels[i].text = "Become the leader in " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " sec.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.KingOfTheHill:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Collect less than " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i - 1] + " points.";
				} else {
					prizeConditionLabels[i].text = "Collect " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " points.";
				}
			}
			break;
		case TrackSelectInfo.GameMode.LapRace3x:
			for (int i = 0; i < prizeConditionLabels.Length; i++) {
				// The last row is fixed text; the other rows show the placing from the table.
				if (i == prizeConditionLabels.Length - 1) {
					prizeConditionLabels[i].text = "Finish in last place.";
				} else {
					prizeConditionLabels[i].text = "Finish in " + LocksPriceConfig.stageConditions[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, i] + " place.";
				}
			}
			break;
		default:
			break;
		}
		// Writes four reward labels, mapping row 3 back to tier 2: for goldPrize tiers a, b and c
		// the rows show +a, +b, +c, +c, so prizeConditionValuesLabels needs at least four entries.
		for (int i = 0; i < 4; i++) {
			int index = i;
			if (i == 3)
				index--;
			prizeConditionValuesLabels[i].text = "+" + LocksPriceConfig.goldPrize[SeasonSelectPane.instance.selectedSeasonNum - 1, StageSelectPane.instance.selectedTrackNum, index];
		}
		
	}
}
