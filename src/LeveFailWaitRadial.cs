/*
 * Drains a radial image over about five seconds once enabled, then raises the static Radial event
 * once unless Stop was called first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeveFailWaitRadial : MonoBehaviour
{
    private bool stop;
    public delegate void WaitRadial();
    public static event WaitRadial Radial;
    public Image radial;
    void OnEnable()
    {
        stop = false;
        radial.gameObject.SetActive(true);
        radial.fillAmount = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (stop)
        {
            return;
        }
        if (radial.fillAmount == 0f)
        {
            return;
        }
        // At 60 fps each frame removes about 0.0033. Unity clamps fillAmount to 0..1, so the value
        // lands exactly on zero.
        radial.fillAmount -= Time.deltaTime / 5f;
        if (radial.fillAmount == 0f)
        {
            Radial();
        }
    }

    public void Stop()
    {
        stop = true;
        radial.gameObject.SetActive(false);
        radial.fillAmount = 1f;
    }
}
