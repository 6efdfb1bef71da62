using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// Gun browsing screen: shows one gun and its info panel at a time, buys locked guns with cash and
/// stores the chosen gun. guns, gunsInfo and gameData.gunPrice are indexed together, so they must
/// share order and length.
/// </summary>
public class GearSelection : MonoBehaviour
{
    private int currentGunIndex;
    // For Character Selection
    public GameObject[] guns;
    // For Details Of the Characters
    public GameObject[] gunsInfo;
    // For Game Data 
    public GameData gameData;
    // Have Info That The Chosen Character was locked or not
    public GameObject lockImageOfChar;
    // Button for Selecting  the character To Play with
    public GameObject selectCharacterButton;
    // Button for Purchasing The Locked Character
    public GameObject purchaseCharacterButton;
    // For Having Damage Image of Gun 
    public Image damageImg;
    // For Having Accuracy Image Of the Gun
    public Image accuracyImg;
    // For Having FireRate Image Of the Gun
    public Image fireRateImg;
    public TopBarScript topBar;
    // For Having a Price Text That Current Having The price of The Gun that you Tapped
    public Text gunPriceText;
    public AudioSource buttonAudioSource;
    private GameObject previousScreen;
    private GameObject gunSelectionScreen;
    [Space(2)]
    [Header("Rewarded Video")]
    public GameObject needCashDialoge;
    public GameObject unockAllPanel;
    public GameObject noAdsPanel;
    public GameObject unlockAllGunsButton;
    public InfoDialoge infoDialoge;
    public PurchasingPanel purchaingDia;
    // Initializing The Script at the OnEnbling Event 
    void OnEnable()
    {
        // Order matters: everything is hidden first so only the stored gun shows, and
        // currentGunIndex is set before the price and lock checks read it.
        HideAllCharacters();
        CharacterInitialization();
        topBar.Initialization();
        UpdatePrices();
        CheckForLocks();
        CheckForIAPButton();
    }
    void OnDisable()
    {
        // Hiding on disable means the next enable starts with no gun left active.
        HideAllCharacters();
    }
    void Start()
    {
        // GoToPreviousScreen relies on this reference, so it only works after Start has run.
        gunSelectionScreen = gameObject;
    }
    // Hiding All The Guns
    void HideAllCharacters()
    {
        // Hiding All The Characters
        foreach (GameObject g in guns)
            g.SetActive(false);
        // Hiding All The Details About Characters
        foreach (GameObject g in gunsInfo)
            g.SetActive(false);
    }
    // Function That Makes The First Character to be appeared with all its info
    void CharacterInitialization()
    {
        // The stored index is used as is for guns, gunsInfo and prices, so it must lie within
        // those arrays.
        currentGunIndex = PlayerPrefsManager.GetCurrentlySelectedGun();

        SetCharacterStats(currentGunIndex);
        guns[currentGunIndex].SetActive(true);
        gunsInfo[currentGunIndex].SetActive(true);
    }
    void UpdatePrices()
    {
        // update Gun Price
        gunPriceText.text = gameData.gunPrice[currentGunIndex].ToString();
    }
    void Update()
    {
        // The ad callback raises this flag. Clearing it before paying out grants one reward per
        // raised flag.
        if (AdsManager.instance != null && AdsManager.instance.gunSelectionReward == true)
        {
            AdsManager.instance.gunSelectionReward = false;
            GoogleRewardPlayer();
        }
    }
    // Function for Button Pressing on >
    public void NextCharacter()
    {
        buttonAudioSource.Play();
        // The current gun is hidden before the index moves so the old model and info don't stay
        // visible.
        guns[currentGunIndex].SetActive(false);
        gunsInfo[currentGunIndex].SetActive(false);

        // Stops at the last gun instead of wrapping. With 5 guns, pressing > at index 4 keeps
        // index 4.
        if (currentGunIndex < guns.Length - 1)
        {
            currentGunIndex++;
        }
        guns[currentGunIndex].SetActive(true);
        gunsInfo[currentGunIndex].SetActive(true);
        SetCharacterStats(currentGunIndex);
        CheckForLocks();
        // Update Gun Price
        gunPriceText.text = gameData.gunPrice[currentGunIndex].ToString();

    }

    // Function for Button Pressing On <
    public void PreviousCharacter()
    {
        buttonAudioSource.Play();
        guns[currentGunIndex].SetActive(false);
        gunsInfo[currentGunIndex].SetActive(false);
        // Stops at the first gun. Pressing < at index 0 keeps index 0.
        if (currentGunIndex > 0)
        {
            currentGunIndex--;
        }
        guns[currentGunIndex].SetActive(true);
        gunsInfo[currentGunIndex].SetActive(true);
        SetCharacterStats(currentGunIndex);
        CheckForLocks();
        // Update Gun Price
        gunPriceText.text = gameData.gunPrice[currentGunIndex].ToString();
    }
    public void SelectCharacterByIndex(int i)
    {
        buttonAudioSource.Play();
        guns[currentGunIndex].SetActive(false);
        gunsInfo[currentGunIndex].SetActive(false);
        // i is not range checked and must be a valid gun index.
        currentGunIndex = i;
        guns[currentGunIndex].SetActive(true);
        gunsInfo[currentGunIndex].SetActive(true);
        SetCharacterStats(currentGunIndex);
        CheckForLocks();
        // Update Gun Price
        gunPriceText.text = gameData.gunPrice[currentGunIndex].ToString();
    }
   
    public void UnLockAllGuns()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            // 3 is the value this code stores and checks to mean a gun is unlocked.
            PlayerPrefsManager.SetUnlockGun(i, 3);            
        }
        CheckForLocks();
        // Update Gun Price
        gunPriceText.text = gameData.gunPrice[currentGunIndex].ToString();
    }
    // For Checking clock of the character 
    public void CheckForLocks()
    {
        // Unlocked guns hide the lock, the purchase button and the price, and only then can they
        // be selected.
        if (PlayerPrefsManager.GetUnlockGun(currentGunIndex) == 3)
        {
            // Not Show The Locked Image And Show The SelectCharacter Button
            lockImageOfChar.SetActive(false);
            purchaseCharacterButton.SetActive(false);
            gunPriceText.transform.parent.gameObject.SetActive(false);
            selectCharacterButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            // Show The Locked Image and Hide the selectCharacterButton
            lockImageOfChar.SetActive(true);
            purchaseCharacterButton.SetActive(true);
            gunPriceText.transform.parent.gameObject.SetActive(true);
            selectCharacterButton.GetComponent<Button>().interactable = false;

        }

    }
    // For Setting Character Specs
    //Gun Index 0 = Sniper Acc 50% Firerate 70% Damage 70%
    //Gun Index 1 = Sniper Acc 65% Firerate 80% Damage 70%
    //Gun Index 2 = Sniper Acc 70% Firerate 50% Damage 100%
    //Gun Index 3 = Sniper Acc 70% Firerate 70% Damage 70%
    //Gun Index 4 = Sniper Acc 90% Firerate 30% Damage 100%
    public void SetCharacterStats(int gunID)
    {
        // Fill amounts are 0 to 1 fractions of the stat bars. Any index other than 0 to 4 leaves
        // the bars showing the previous gun's stats.
        if (gunID == 0)
        {
            damageImg.fillAmount = 0.7f;
            accuracyImg.fillAmount = 0.5f;
            fireRateImg.fillAmount = 0.7f;
        }
        else if (gunID == 1)
        {
            damageImg.fillAmount = 0.7f;
            accuracyImg.fillAmount = 0.65f;
            fireRateImg.fillAmount = 0.8f;
        }
        else if (gunID == 2)
        {
            damageImg.fillAmount = 1f;
            accuracyImg.fillAmount = 0.7f;
            fireRateImg.fillAmount = 0.5f;
        }
        else if (gunID == 3)
        {
            damageImg.fillAmount = 0.7f;
            accuracyImg.fillAmount = 0.7f;
            fireRateImg.fillAmount = 0.7f;
        }
        else if (gunID == 4)
        {
            damageImg.fillAmount = 1f;
            accuracyImg.fillAmount = 0.9f;
            fireRateImg.fillAmount = 0.3f;
        }
    }
    // For Selecting The Character To Play with
    public void SelectCharacter()
    {
        buttonAudioSource.Play();
        // Only the index is saved. The select button is interactable only for unlocked guns.
        PlayerPrefsManager.SetCurrentlySelectedGun(currentGunIndex);
    }
    public void SelectSkin(int j)
    {
        HideAllCharacters();
        guns[currentGunIndex].SetActive(true);
    }
    // For Buying a Locked Character
    public void BuyCharacter()
    {
        buttonAudioSource.Play();
        // Uses <=, so a player with exactly the price can buy. For example, price 500 with 500
        // cash succeeds.
        if(gameData.gunPrice[currentGunIndex] <= PlayerPrefsManager.GetCash())
        {
            // The unlock is written before the cash is deducted, then the lock view and top bar
            // are refreshed.
            PlayerPrefsManager.SetUnlockGun(currentGunIndex, 3);
            PlayerPrefsManager.DeductCash(gameData.gunPrice[currentGunIndex]);
            CheckForLocks();
            topBar.Initialization();
        }
        else
        {
            needCashDialoge.SetActive(true);
            Handheld.Vibrate();
        }
    }
    public void GetFreeCoins()
    {
        buttonAudioSource.Play();
        // Ad sources are tried in a fixed order. The first ready one is shown, and if none is
        // ready the no-video message appears.
        if (AdsManager.instance.IsFacebookRewardedVideoAvailable())
        {
            AdsManager.instance.ShowFacebookRewardedVideo(7);
        }
        else if (Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForGunSelectCoins();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(7);
        }
        else
        {
            NoGunSelectionReward();
        }
    }
    void GoogleRewardPlayer()
    {
        PlayerPrefsManager.SetCash(50);
        infoDialoge.ShowInformation("You received coins 50 cash");
        needCashDialoge.SetActive(false);
        topBar.Initialization();
    }
    public void YesGunSelectionReward()
    {
        PlayerPrefsManager.SetCash(50);
        infoDialoge.ShowInformation("You received coins 50 cash");
        needCashDialoge.SetActive(false);
        topBar.Initialization();
    }
    public void NoGunSelectionReward()
    {
        needCashDialoge.SetActive(false);
        infoDialoge.ShowInformation("No video found! Try again later.");
    }
    public void PurchaseCharactersBtn()
    {
        purchaingDia.InitProduct("Store", "Are you want to purchase all the Snipers and their skins in 1.99$ ?", PurchingProduct.WhatProduct.Weapons);
    }
    public void GunsPurchased()
    {
        // The all-guns flag is stored first so CheckForIAPButton below hides the unlock-all
        // button.
        PlayerPrefsManager.SetUnlockAllGun(3);
        UnLockAllGuns();
        CheckForIAPButton();
    }
    public void YesNoAdsPurchased()
    {
        PlayerPrefsManager.SetAdsPurchased(3);
        CheckForIAPButton();
        infoDialoge.ShowInformation("Congratulation! You removed ads", noAdsPanel);
    }
    public void InappFailedAdsButton()
    {
        CheckForIAPButton();
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }
    public void InappFailedCharacterButton()
    {
        CheckForIAPButton();
        infoDialoge.ShowInformation("Sorry! In App failed", unockAllPanel);
    }
    void CheckForIAPButton()
    {
        // The unlock-all button shows only when IAP is enabled (3) and all guns haven't been
        // bought yet.
        if(PlayerPrefsManager.GetHaveIAP() == 3)
        {
            if (PlayerPrefsManager.GetUnlockAllGuns() == 3)
            {
                unlockAllGunsButton.SetActive(false);
            }
            else
            {
                unlockAllGunsButton.SetActive(true);
                
            }
        }
        else
        {
            unlockAllGunsButton.SetActive(false);
        }
    }
    public void TakeMyReference(GameObject reference)
    {
        previousScreen = reference;
    }
    public void GoToPreviousScreen()
    {
        // TakeMyReference must have been called first, or previousScreen is null.
        gunSelectionScreen.SetActive(false);
        previousScreen.SetActive(true);
    }
}
