/*
 * Exposes the scope, noise and slider references through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUIManager : MonoBehaviour {

	public static PlayerUIManager instance;
    	public GameObject scope, noise;   
	public Slider slider;

    void Awake()
    {
        // Each Awake overwrites instance, so if there are several copies the last one to wake is
        // the one reached.
        instance = this;
    }
}
