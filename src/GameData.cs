using UnityEngine;

/// <summary>
/// The game's data asset: gun prices (indexed like GearSelection's guns) and, per story, each
/// level's objective, experience, cash reward and energy cost (indexed by level).
/// </summary>
public class GameData : ScriptableObject
{
    public int[] gunPrice = { 0, 500, 1000, 1500, 2000 };

    [Header("Story One")]
    public string[] levelObjectives_StoryOne = { "Eliminate the target on the roof.", "Take out the two guards at the gate.", "Stop the getaway car.", "Protect the witness.", "Eliminate the boss." };
    public int[] levelExperience_StoryOne = { 100, 150, 200, 250, 300 };
    public int[] levelCash_StoryOne = { 100, 150, 200, 250, 300 };
    public int[] energyCostOfLevel_StoryOne = { 1, 1, 2, 2, 3 };

    [Header("Story Two")]
    public string[] levelObjectives_StoryTwo = { "Clear the harbour of snipers.", "Eliminate the smuggler.", "Cover your team.", "Destroy the fuel tanks.", "Eliminate the general." };
    public int[] levelExperience_StoryTwo = { 120, 170, 220, 270, 320 };
    public int[] levelCash_StoryTwo = { 120, 170, 220, 270, 320 };
    public int[] energyCostOfLevel_StoryTwo = { 1, 2, 2, 3, 3 };
}
