using UnityEngine;

/// <summary>
/// Main menu's answers to its rewarded video; the level select screen pays or apologises.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public LevelSelect levelSelect;

    public void YesMainMenuReward()
    {
        levelSelect.YesLevelSelectReward();
    }

    public void NoMainMenuReward()
    {
        levelSelect.NoLevelSelectReward();
    }
}
