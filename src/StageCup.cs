/*
 * Shows one cup object per cup saved for this stage, read from keys such as "Season2Stage4Cup" for
 * season 2, stage 4. The up bar appears only when that count is 3.
 */
using UnityEngine;

public class StageCup : MonoBehaviour 
{
    public int stageNum;
    public GameObject upBar;
    public GameObject[] stageCups;
    public void Init(int seasonNum) {
        upBar.SetActive(false);
        for (int i = 0; i < stageCups.Length; i++) {
            stageCups[i].SetActive(false);            
        }
        int cupCount = GetCupStatus(seasonNum);
        // All cups were hidden first, so a lower saved count leaves the extra cups off.
        for (int i = 0; i < cupCount; i++) {
            stageCups[i].SetActive(true);
        }
        if (cupCount == 3) {
            upBar.SetActive(true);
        }
    }
    int GetCupStatus(int seasonNum) {
        return PlayerPrefs.GetInt("Season" + seasonNum + "Stage" + stageNum + "Cup");
    }
}
