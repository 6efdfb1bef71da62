/*
 * Top bar that refreshes the player's cash and name from stored preferences whenever it is
 * enabled, decides whether the remove-ads button is shown, opens the purchase dialog for it, and
 * shows an interstitial ad when the back button handler is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
public class TopBarScript : MonoBehaviour
{
    public Text nameText;
    public Text cashText;
    public GameObject noAdButton;
    public InfoDialoge infoDia;
    public PurchasingPanel purchaingDia;

    private List<GameObject> childs = new List<GameObject>();

    void OnEnable ()
    {
        Initialization();
    }

    public void Initialization()
    {
        cashText.text = PlayerPrefsManager.GetCash ().ToString ();
        nameText.text = PlayerPrefsManager.GetPlayerName ();

        CheckForIAPButton();
    }

    public void PurchaseNoAdsBtn()
    {
        purchaingDia.InitProduct("Store", "Are you want to remove ads from your game in 1.99$ ?", PurchingProduct.WhatProduct.NoAds);
    }

    void CheckForIAPButton()
    {
        // The button is shown only when in-app purchases are offered (3) and ads have not been
        // bought (anything other than 3).
        if(PlayerPrefsManager.GetHaveIAP() == 3)
        {
            if(PlayerPrefsManager.GetAdsPurchased() == 3)
            {
                noAdButton.SetActive (false);
            }
            else
            {
                noAdButton.SetActive (true);
            }
        }
        else
        {
            noAdButton.SetActive (false);
        }
    }

	// When Press Back Button call this funtion to controll Ads
	public void ShowAdsOnBackButton()
	{
		AdsOnBackButton();
	}

	// Funtion to controll Ads
	void AdsOnBackButton()
   	{
	   // Skipped when no ads manager exists or ads were bought; a Facebook interstitial is
	   // preferred, with AdMob as the fallback.
	   if (AdsManager.instance != null && PlayerPrefsManager.GetAdsPurchased () != 3)
	   {
        if (AdsManager.instance.IsFacebookInterstitialAvailable ())
           AdsManager.instance.ShowFacebookInterstitial ();
        else
            AdsManager.instance.ShowAdmobInterstitial();
	   }
	}


}
