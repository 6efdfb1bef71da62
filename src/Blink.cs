/*
 * Holds blink settings and a clip, but OnEnable is empty and FlickerCoroutine only waits
 * delayBeforeStart seconds before it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Blink : MonoBehaviour
{
    private float interval = 1;
    public bool defaultState = true;
    private MaskableGraphic imageToToggle;
    float BeforeStart;
     public AudioClip clip;
    void OnEnable()
    {
       
    }

      public IEnumerator FlickerCoroutine(float delayBeforeStart)
    {
     
        yield return new WaitForSeconds(delayBeforeStart);
      
    }

}
