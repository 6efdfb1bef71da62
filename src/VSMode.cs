/*
 * Shows the level's VS player when SpawnPlayer runs.
 */
using UnityEngine;

public class VSMode : MonoBehaviour
{
    public GameObject player;

    public void SpawnPlayer()
    {
        player.SetActive(true);
    }
}
