/*
 * Activates the environment and, unless testingGame is set, the survival or VS level object picked
 * by the stored game mode. It then reports a level-start analytics event for story map 1 or 2,
 * carrying that story's current level index as a string.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelLoader : MonoBehaviour
{
    public int mapNumber;
    public GameObject environment;
    public GameObject survivalLevel;
    public GameObject vSLevel;
    public bool testingGame = false;
    // Start is called before the first frame update
    void Start()
    {
        environment.SetActive(true);

        if (testingGame == true)
        {
        }
        else
        {
            // Mode 0 picks survival, and any other stored value picks VS.
            if (PlayerPrefsManager.GetGameMode() == 0)
            {
                survivalLevel.SetActive(true);
            }
            else
            {
                vSLevel.SetActive(true);
            }
        }
        

        // Maps other than 1 and 2 send no event, and nothing is sent when no analytics instance
        // exists.
        if (PlayerPrefsManager.GetMap() == 1)
        {
            if (UnityAnalyticsScript.instance != null)
            {
                UnityAnalyticsScript.instance.AddUnityEvent("level_start_1", new Dictionary<string, object>() { { "level_index",PlayerPrefsManager.GetCurrentLevelOfStoryOne().ToString() } });
            }   
        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            if (UnityAnalyticsScript.instance != null)
            {
                UnityAnalyticsScript.instance.AddUnityEvent("level_start_2", new Dictionary<string, object>() { { "level_index", PlayerPrefsManager.GetCurrentLevelOfStoryTwo().ToString() } });
            }             
        }
        
    }
    
}
