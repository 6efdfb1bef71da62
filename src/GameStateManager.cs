using UnityEngine;

/// <summary>
/// The level scene's state: shows the objective of the stored level, pays the doubled reward and
/// opens the level-failed panel when the fail radial runs out.
/// </summary>
public class GameStateManager : MonoBehaviour
{
    public static GameStateManager instance;
    public GameData gameData;
    public LevelObjective levelObjective;
    public InfoDialoge infoDialoge;
    public GameObject levelFailedPanel;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        LeveFailWaitRadial.Radial += LevelFailed;
    }

    void OnDisable()
    {
        LeveFailWaitRadial.Radial -= LevelFailed;
    }

    public void SetCurrentLevelObjective(LevelManager level)
    {
        levelObjective.SetObjectiveIndex(CurrentLevelIndex());
    }

    // Story two's level when it is the stored story, story one's otherwise.
    int CurrentLevelIndex()
    {
        if (PlayerPrefsManager.GetMap() == 2)
        {
            return PlayerPrefsManager.GetCurrentLevelOfStoryTwo();
        }
        return PlayerPrefsManager.GetCurrentLevelOfStoryOne();
    }

    public void DoubleTheReward()
    {
        int[] levelCash = PlayerPrefsManager.GetMap() == 2 ? gameData.levelCash_StoryTwo : gameData.levelCash_StoryOne;
        int cash = levelCash[CurrentLevelIndex()];
        PlayerPrefsManager.SetCash(cash);
        infoDialoge.ShowInformation("Reward doubled! You received " + cash + " cash");
    }

    public void RewardedVideoFailed()
    {
        infoDialoge.ShowInformation("No video found! Try again later.");
    }

    void LevelFailed()
    {
        levelFailedPanel.SetActive(true);
    }
}
