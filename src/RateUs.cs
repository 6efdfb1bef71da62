/*
 * Rating prompt that opens on the like screen; the rate button stores 3 via SetRateGame, opens the
 * app's Play Store page by its identifier and hides itself.
 */
using UnityEngine;

public class RateUs: MonoBehaviour
{
    public GameObject likeScreen;
    public GameObject rateScreen;

    void OnEnable()
    {
        likeScreen.SetActive(true);
        rateScreen.SetActive(false);
    }

    public void RateUsButton()
    {
        SetRatePref();
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
        gameObject.SetActive(false);
    }

    public void SetRatePref()
    {
        PlayerPrefsManager.SetRateGame(3);
    }
}
