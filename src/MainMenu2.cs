/*
 * On Awake, turns on one random environment. For the first two environments it also puts the
 * splineMove camera on a random path of that environment and moves the camera to the path's first
 * point.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SWS;

public class MainMenu2 : MonoBehaviour {

    public splineMove cam;
	public GameObject[] environments;
	public PathManager[] pathsEnvironment_1;
	public PathManager[] pathsEnvironment_2;

    void Awake () {

		InitEnvironment();

    }

	private void InitEnvironment()
	{	
		int rnd = Random.Range(0, environments.Length);
		environments[rnd].SetActive (true);	
		// Environments past index 1 are shown, but the camera's path and position are left as they
		// were.
		if(rnd == 0)
		{
			cam.SetPathContainer(pathsEnvironment_1[Random.Range(0, pathsEnvironment_1.Length)]);
			cam.transform.position = cam.GetFirstPosition ();
		}
		else if(rnd == 1)
		{
			cam.SetPathContainer(pathsEnvironment_2[Random.Range(0, pathsEnvironment_2.Length)]);
			cam.transform.position = cam.GetFirstPosition ();
		}
	}

}
