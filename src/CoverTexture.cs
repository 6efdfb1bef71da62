/*
 * Gives the renderer a random material from mats each time the object is enabled.
 */
using UnityEngine;

public class CoverTexture : MonoBehaviour
{
    public Material[] mats;
    public MeshRenderer renderer;
    int index;
    void OnEnable()
    {
        index = Random.Range(0, mats.Length);
        renderer.material = mats[index];
    }
}
