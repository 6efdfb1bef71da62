/*
 * Shows the level's survival player when SpawnPlayer runs.
 */
using UnityEngine;

public class SurvivalMode : MonoBehaviour
{
    public GameObject player;

    public void SpawnPlayer()
    {
        player.SetActive(true);
    }
}
