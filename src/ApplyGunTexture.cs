/*
 * On enable, sets the material at the saved skin index in mats on this object's MeshRenderer, or
 * else on its SkinnedMeshRenderer.
 */
using UnityEngine;

public class ApplyGunTexture : MonoBehaviour
{
    public Material[] mats;
    void OnEnable()
    {
        int index = PlayerPrefsManager.GetCurrentlySelectedSkin();
        if(GetComponent<MeshRenderer>())
        {
            GetComponent<MeshRenderer>().material = mats[index];
        }
        else
            GetComponent<SkinnedMeshRenderer>().material = mats[index];
 
    }
    
}
