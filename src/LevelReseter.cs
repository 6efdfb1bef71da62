/*
 * Saves the stored map in a static field on disable, for comparison with the map on the next
 * enable.
 */
using UnityEngine;

public class LevelReseter : MonoBehaviour
{
    public LevelSelect levelSel;
    public static int mapCheckerStatic;
    private void OnEnable()
    {
        if (PlayerPrefsManager.GetMap() != mapCheckerStatic)
        {           
        }
    }
    private void OnDisable()
    {
        mapCheckerStatic = PlayerPrefsManager.GetMap();
    }
}
