/*
 * Fills the mission briefing for a level index from the GameData tables of the current story map
 * and starts the typed objective text, which StopTexting halts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObjective : MonoBehaviour
{
    public Text missionCounterText;
    public TextTyper objectiveText;
    public Text expText;
    public Text levelCashText;
    public Text energyCost;
    public GameData gameData;
    private int counter;

    public void SetObjectiveIndex(int index)
    {
       
        counter = index;
        // The index is zero-based, so index 0 shows "Mission No. 1".
        missionCounterText.text = "Mission No. "+(index+1);

        // Maps other than 1 and 2 update only the counter and the mission number.
        if (PlayerPrefsManager.GetMap() == 1)
        {
            objectiveText.StartTexting(gameData.levelObjectives_StoryOne[index], 0.1f);
            expText.text = "Exp +"+ gameData.levelExperience_StoryOne[index];
            levelCashText.text = "Reward "+gameData.levelCash_StoryOne[index];
            energyCost.text = gameData.energyCostOfLevel_StoryOne[index] + "";
        }
        else if(PlayerPrefsManager.GetMap() == 2)
        {
            objectiveText.StartTexting(gameData.levelObjectives_StoryTwo[index], 0.1f);
            expText.text = "Exp +" + gameData.levelExperience_StoryTwo[index];
            levelCashText.text = "Reward " + gameData.levelCash_StoryTwo[index];
            energyCost.text = gameData.energyCostOfLevel_StoryTwo[index] + "";
        }
    }

    public void StopTexting()
    {
        objectiveText.Stop();
    }
}
