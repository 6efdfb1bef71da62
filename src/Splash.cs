/*
 * Boot scene controller: Awake seeds default preferences on first run, records whether in-app
 * purchases are offered, then either shows the GDPR consent panel or goes straight to GDPRDone.
 * The consent buttons store a GDPR value and mark consent as set. GDPRDone creates the ads manager
 * and starts a coroutine chain that waits startDelay seconds, then asynchronously loads the next
 * scene in build order while updating a radial bar and percentage text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class Splash : MonoBehaviour {

    [Header("Game Info")]
    [Space(2)]
    public bool deleteAllWhenStart;

    public enum IAP
    {
        WithoutIAP,
        HaveIAP
    }
    public IAP iap;

    [Header("Ads")]
    [Space(2)]
    public GameObject adsManager;

    [Header("InApp")]
    [Space(2)]
    public GameObject inApp;
    public PurchasingPanel purchaingDia;

    [Header("Panels")]
    [Space(2)]
    public GameObject noAdsButton;
    public GameObject gdprPanel;
    public InfoDialoge infoDialoge;
    public GameObject noAdsPanel;

    [Header("Loading")]
    [Space(2)]
    private AsyncOperation ao;
    public GameObject loadingScreen;
    public Image loadingRadial;
    public Text loadingText;

    [Header("Splash")]
    [Space(2)]
    public int startDelay = 3;
    public int startingScore = 100;

    void Awake()
    {
        // WaitForSeconds in LoadNextSceneAfterDelay is scaled by this, so the splash delay lasts
        // startDelay real seconds only at scale 1.
        Time.timeScale = 1;
        if(deleteAllWhenStart)
        {
            PlayerPrefsManager.DeleteAllData();
        }
        // Keeps the screen on while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // A stored value of 0 marks the first launch: data is wiped, the defaults below are
        // written, and first-run is set to 3 so later launches skip this block.
        if (PlayerPrefsManager.GetFirstRun() == 0)
        {
            PlayerPrefsManager.DeleteAllData();
            PlayerPrefsManager.SetFirstRun(3);

            PlayerPrefsManager.SetIsGDPRSet(0);

            PlayerPrefsManager.SetAmbientSound(3);

            PlayerPrefsManager.SetAmbientMusic(3);

            PlayerPrefsManager.SetGameDifficulty(1);

            // Graphics
            PlayerPrefsManager.SetQuality(0);
            QualitySettings.SetQualityLevel(0, false);

            PlayerPrefsManager.SetTotalEnemyKilled(0);

            PlayerPrefsManager.SetPlayerName("Agent");
            PlayerPrefsManager.SetIsPlayerNameSet(3);

            PlayerPrefsManager.SetLevelsOfStory_One(1);
            PlayerPrefsManager.SetLevelsOfStory_Two(1);

            PlayerPrefsManager.SetTutorials(0);

            PlayerPrefsManager.SetUnlockGun(0, 3);
            PlayerPrefsManager.SetUnlockMap(0, 3);

            PlayerPrefsManager.SetCurrentlySelectedGun(0);
            PlayerPrefsManager.SetCurrentlySelectedMap(0);

            PlayerPrefsManager.SetSensitivity(3);

            PlayerPrefsManager.SetEnergy(10);

            PlayerPrefsManager.SetLastChestOpen(System.DateTime.Now.Ticks.ToString());

            // New players start with startingScore as their cash, 100 unless changed in the
            // inspector.
            PlayerPrefsManager.SetCash(startingScore);
        }

        if(iap == IAP.HaveIAP)
        {
            Instantiate(inApp);
            PlayerPrefsManager.SetHaveIAP(3);
            noAdsButton.SetActive(true);
        }
        else
        {
            PlayerPrefsManager.SetHaveIAP(0);
            noAdsButton.SetActive(false);
        }

        // Consent already recorded as 3 skips the panel; otherwise loading stays hidden until a
        // consent button calls GDPRDone.
        if(PlayerPrefsManager.GetIsGDPRSet() == 3)
        {
            GDPRDone();
        }
        else
        {
            gdprPanel.SetActive(true);
            loadingScreen.SetActive(false);
        }

        PlayerPrefsManager.SetNext(0);
    }

    public void PurchaseNoAdsBtn()
    {
        // Clears the consent flag, so if the app restarts before consent is given again, Awake
        // shows the GDPR panel.
        PlayerPrefsManager.SetGDPRValue(0);
        PlayerPrefsManager.SetIsGDPRSet(0);
        purchaingDia.InitProduct("Store", "Are you want to remove ads from your game in 1.99$ ?", PurchingProduct.WhatProduct.NoAds);
    }

    public void SeeReleventAds()
    {
        PlayerPrefsManager.SetGDPRValue(0);
        PlayerPrefsManager.SetIsGDPRSet(3);
        GDPRDone();
    }

    public void SeeLessReleventAds()
    {
        PlayerPrefsManager.SetGDPRValue(1);
        PlayerPrefsManager.SetIsGDPRSet(3);
        GDPRDone();
    }

    public void YesNoAdsPurchased()
    {
        // Marks consent set with value 1 and creates the ads manager without showing the loading
        // screen or starting the scene load.
        PlayerPrefsManager.SetIsGDPRSet(3);
        PlayerPrefsManager.SetGDPRValue(1);
        gdprPanel.SetActive(false);
        Instantiate(adsManager);
    }

    public void InappFailedButton()
    {
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }

    public void GDPRDone()
    {
        gdprPanel.SetActive(false);
        Instantiate(adsManager);
        loadingScreen.SetActive(true);
        StartCoroutine(LoadNextSceneAfterDelay());
    }

    IEnumerator LoadNextSceneAfterDelay()
    {
        loadingRadial.fillAmount = 0;
        loadingText.text = "";
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(startDelay);
        // Loads the scene after the current one in build order, e.g. index 0 loads index 1.
        StartCoroutine(LoadTheLevel(SceneManager.GetActiveScene().buildIndex + 1));
    }

    IEnumerator LoadTheLevel(int buildIndex)
    {
        ao = SceneManager.LoadSceneAsync(buildIndex);
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            // Progress of 0.45 is shown as 45 %, with the fraction truncated by the int cast.
            loadingText.text = (int)(ao.progress * 100f) + " %";
            // At exactly 0.9 the bar is filled and scene activation is allowed, letting the load
            // finish.
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1f;
                loadingText.text = 100 + " %";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
