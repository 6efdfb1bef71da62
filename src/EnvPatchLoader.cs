/*
 * Switches scene patches on and off by index; LoadPatch only activates its patch, so calling
 * HideAllPatches first leaves a single patch showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EnvPatchLoader : MonoBehaviour {

	public GameObject[] patches;

	public void HideAllPatches()
	{
		for(int i = 0; i < patches.Length; i++)
		{
			patches[i].SetActive(false);
		}
	}

	public void LoadPatch(int index)
	{
		patches [index].SetActive (true);
	}
}
