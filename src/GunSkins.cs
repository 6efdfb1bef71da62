using UnityEngine;


[System.Serializable]
public class GunSkin {
	public MeshRenderer[] mesh;
	public Texture[] mat;
}

public class GunSkins : MonoBehaviour {

	public GameObject[] guns; 
    	public int counter = 0; 

	/// <summary>
	/// Every enable shows the skin the player last chose, the first one until a choice is saved.
	/// </summary>
	void OnEnable(){
		counter = PlayerPrefsManager.GetCurrentlySelectedSkin();
		ActiveGun (counter);
	}

	public void ActiveGun(int index)
	{
		HideAll ();
		// Saves the index as the skin choice before showing it; index must be within guns.
		PlayerPrefsManager.SetCurrentlySelectedSkin (index);
		guns [index].SetActive (true);
	}

	private void HideAll()
	{
		for(int i = 0; i < guns.Length; i++)
		{
			guns [i].SetActive (false);
		}
	}
}
