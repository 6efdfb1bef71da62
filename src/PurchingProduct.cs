/*
 * Keeps one store object across scene loads and routes each purchase's result to whichever screen
 * is open. BuyProduct asks Store.Purchase by the product's enum name, then calls the success or
 * failure handler of the active GearSelection or LevelSelect; no-ads answers go to an active
 * Splash first, then GearSelection, then LevelSelect.
 */
using UnityEngine;
using Billing;

/// <summary>
/// The in-app store object, made by the splash when IAP is on and kept across scenes. It asks the
/// store for a product and hands the answer to the open screen's own handlers.
/// </summary>
public class PurchingProduct : MonoBehaviour
{
    public static PurchingProduct instance;

    public enum WhatProduct
    {
        NoAds,
        Weapons,
        Levels
    }

    void Awake()
    {
        // The first instance survives loads; any later copy destroys itself, so instance keeps the
        // first.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void BuyProduct(WhatProduct product)
    {
        // The product is named by its enum text, such as "NoAds".
        bool paid = Store.Purchase(product.ToString());
        if (product == WhatProduct.NoAds)
        {
            NoAdsAnswered(paid);
        }
        else if (product == WhatProduct.Weapons)
        {
            // Expects an active GearSelection in the open scene.
            GearSelection gear = FindObjectOfType<GearSelection>();
            if (paid)
            {
                gear.GunsPurchased();
            }
            else
            {
                gear.InappFailedCharacterButton();
            }
        }
        else
        {
            LevelSelect levels = FindObjectOfType<LevelSelect>();
            if (paid)
            {
                levels.LevelPurchased();
            }
            else
            {
                levels.InappFailedButtonUnlockPanal();
            }
        }
    }

    void NoAdsAnswered(bool paid)
    {
        Splash splash = FindObjectOfType<Splash>();
        GearSelection gear = FindObjectOfType<GearSelection>();
        // The splash is checked first, so while it is active it gets the answer even if other
        // screens exist.
        if (splash)
        {
            if (!paid)
            {
                splash.InappFailedButton();
                return;
            }
            PlayerPrefsManager.SetAdsPurchased(3);
            splash.YesNoAdsPurchased();
            splash.noAdsButton.SetActive(false);
            splash.infoDialoge.ShowInformation("Congratulation! You removed ads", splash.noAdsPanel);
        }
        else if (gear)
        {
            if (paid)
            {
                gear.YesNoAdsPurchased();
            }
            else
            {
                gear.InappFailedAdsButton();
            }
        }
        else
        {
            LevelSelect levels = FindObjectOfType<LevelSelect>();
            if (paid)
            {
                levels.YesNoAdsPurchased();
            }
            else
            {
                levels.InappFailedButton();
            }
        }
    }
}
