/*
 * Enemies flagged isPolice fire on a timer; each shot spawns a two-second effect at the muzzle,
 * lowers the opponent slider and plays a one-shot sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyShoot : MonoBehaviour {

	public Transform MuzzlePoint;
	public GameObject ShootFX;
	public AudioClip SoundShoot;
	public AudioSource Audio;
	public bool isPolice;
	public Slider opponent;     
	public float damageToPolice = 0.2f;  //Damage to Slider


	// Use this for initialization
	void Start () {
		if(isPolice){
	            // The repeat interval is drawn once here, between 1 and 2 seconds, and stays fixed
	            // for the life of this object.
	            InvokeRepeating ("Shoot", 1.5f, Random.Range (1f, 2f));
		}
	}

	public void Shoot () {  
	    if (ShootFX){  
		    GameObject projectileInstance = Instantiate(ShootFX, MuzzlePoint.position, Quaternion.identity);   
		    Destroy(projectileInstance, 2f);  
		    if(opponent){ 
			// Slider damage is applied only when ShootFX is set; the sound below plays either way.
			opponent.value -=damageToPolice; 
		    }
	    }   
	    if (Audio && SoundShoot){
		    Audio.PlayOneShot (SoundShoot);
	    }
	}
}   
