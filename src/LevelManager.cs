/*
 * Starts a level with one randomly chosen camera. When the cut-scene ends, that camera is switched
 * off and the mode matching the stored game mode spawns the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [Header("MiniMap")]
    public bool useMinimap;
    [Header("Camera")]
    public GameObject[] cameras;
    private GameObject cam;
    [Header("Game Manager")]
    public SurvivalMode survivalMode;
    public VSMode vsMode;

    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so any index from 0 to Length-1
        // can be picked.
        cam = cameras[Random.Range(0,cameras.Length)];
        cam.SetActive(true);        
        GameStateManager.instance.SetCurrentLevelObjective(this);
    }
    public void CutSceneCompleted()
    {
        cam.SetActive(false);
        if (PlayerPrefsManager.GetGameMode() == (int)GameMode.Survival)
        {
            survivalMode.SpawnPlayer();
        }
        else if (PlayerPrefsManager.GetGameMode() == (int)GameMode.VS)
        {
            vsMode.SpawnPlayer();
        }                
    }
}
