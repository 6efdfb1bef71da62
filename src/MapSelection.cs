using UnityEngine;

/// <summary>
/// Map selection's answers to its rewarded video; the level select screen pays or apologises.
/// </summary>
public class MapSelection : MonoBehaviour
{
    public LevelSelect levelSelect;

    public void YesCharacterSelectionReward()
    {
        levelSelect.YesLevelSelectReward();
    }

    public void NoCharacterSelectionReward()
    {
        levelSelect.NoLevelSelectReward();
    }
}
