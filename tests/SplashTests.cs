/*
 * Tests drive the game from its first scene through the shared GameTest helpers: StartGame boots
 * it, Tap presses a named button or waits with "wait N", and Shown and TextOf read the screen.
 * Engine.Reset followed by StartGame acts as a restart, and the stored player data outlives it,
 * which is how several tests check what a later start keeps. Scenes and Store switches are set
 * before StartGame so the next start picks them up.
 */
using System.Collections.Generic;
using Billing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SplashTests : GameTest
{
    [Fact]
    public void FirstStartStoresTheDefaultsOnceAndLaterStartsKeepTheData()
    {
        StartGame();
        Assert.Equal(3, PlayerPrefsManager.GetFirstRun());
        Assert.Equal(100, PlayerPrefsManager.GetCash());
        Assert.Equal("Agent", PlayerPrefsManager.GetPlayerName());
        Assert.Equal(1, PlayerPrefsManager.GetGameDifficulty());
        Assert.Equal(3, PlayerPrefsManager.GetUnlockGun(0));
        Assert.Equal(3, PlayerPrefsManager.GetUnlockMap(0));
        Assert.Equal(1, PlayerPrefsManager.GetLevelsOfStory_One());
        Assert.Equal(1, PlayerPrefsManager.GetLevelsOfStory_Two());
        Assert.Equal(10, PlayerPrefsManager.GetEnergy());
        Assert.Equal(3, PlayerPrefsManager.GetAmbientSound());
        Assert.Equal(3, PlayerPrefsManager.GetSensitivity());
        Assert.NotEqual("0", PlayerPrefsManager.GetLastChestOpen());

        // The 120 expected after the restart means SetCash(20) adds to the stored 100 rather than
        // replacing it, and that the second start does not store the defaults again.
        PlayerPrefsManager.SetCash(20);
        Engine.Reset();
        StartGame();
        Assert.Equal(120, PlayerPrefsManager.GetCash());

        Engine.Reset();
        // With this switch set, the start wipes the stored data first, so the defaults come back
        // and cash returns to 100.
        Scenes.deleteAllWhenStart = true;
        StartGame();
        Assert.Equal(100, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void ConsentIsAskedOnTheFirstStartOnlyAndEveryAdRequestCarriesIt()
    {
        StartGame();
        // On a first start the consent panel blocks the splash, and loading only begins once a
        // choice is tapped.
        Assert.True(Shown("GDPR Panel"));
        Assert.False(Shown("Loading Screen"));

        Tap("Splash.SeeLessReleventAds");
        Assert.Equal(1, PlayerPrefsManager.GetGDPRValue());
        Assert.False(Shown("GDPR Panel"));
        Assert.True(Shown("Loading Screen"));
        // Checking both strings proves every ad request printed after the choice carries the
        // stored value and none fall back to the other one.
        Assert.Contains("npa=1", printed.ToString());
        Assert.DoesNotContain("npa=0", printed.ToString());

        Engine.Reset();
        StartGame();
        Assert.False(Shown("GDPR Panel"));
        Assert.True(Shown("Loading Screen"));
    }

    [Fact]
    public void LoadingClimbsToAHundredPercentAndOpensTheMainMenuAfterTheDelay()
    {
        StartGame();
        Tap("Splash.SeeReleventAds");
        // At 2.9 seconds the loading text must still be empty, so the climb starts only after that
        // delay.
        Tap("wait 2.9");
        Assert.Equal("", TextOf("Loading Text"));
        var shown = new List<string>();
        // Each frame's text is collected until the build index leaves the splash, so the last
        // entry is the text shown just before the menu opens.
        while (SceneManager.GetActiveScene().buildIndex == 0)
        {
            shown.Add(TextOf("Loading Text"));
            Engine.Frame();
        }
        Assert.Contains("30 %", shown);
        Assert.Equal("100 %", shown[^1]);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find<AdsManager>());
    }

    [Fact]
    public void InAppOnShowsTheNoAdsButtonsAndOffHidesThemAll()
    {
        ToMainMenu();
        Assert.Equal(3, PlayerPrefsManager.GetHaveIAP());
        Assert.NotNull(Find<PurchingProduct>());
        Assert.True(Shown("Top Bar No Ads Button"));
        Assert.True(Shown("Level Select No Ads Button"));
        Tap("LevelSelect.CharacterSelection");
        Assert.True(Shown("Gear Select No Ads Button"));

        Engine.Reset();
        // With in-app purchases switched off, the no-ads button is hidden on the splash itself,
        // and after loading the stored flag reads 0.
        Scenes.iap = Splash.IAP.WithoutIAP;
        StartGame();
        Assert.False(Shown("No Ads Button"));
        Tap("wait 4");
        Assert.Equal(0, PlayerPrefsManager.GetHaveIAP());
        Assert.False(Shown("Top Bar No Ads Button"));
        Assert.False(Shown("Level Select No Ads Button"));
        Assert.False(Shown("Unlock All Levels Button"));
    }

    [Fact]
    public void BuyingNoAdsUnpaidFailsAndOnTheSplashClosingTheMessageGoesOnLoading()
    {
        StartGame();
        Assert.True(Shown("No Ads Button"));
        Tap("Splash.PurchaseNoAdsBtn");
        Assert.Equal("Store", TextOf("Store Title"));
        Assert.Equal("Are you want to remove ads from your game in 1.99$ ?", TextOf("Store Message"));
        // The store answers unpaid by default, so buying fails.
        Tap("PurchasingPanel.BuyButton");
        Assert.Equal("Sorry! In App failed", TextOf("Info Text"));
        Assert.False(Shown("Loading Screen"));
        // Dismissing the failure message on the splash is what lets loading continue.
        Tap("InfoDialoge.HideDialoges");
        Assert.True(Shown("Loading Screen"));
        Tap("wait 4");

        Tap("TopBarScript.PurchaseNoAdsBtn");
        Tap("PurchasingPanel.BuyButton");
        Assert.Equal("Sorry! In App failed", TextOf("Info Text"));
        Assert.Equal(0, PlayerPrefsManager.GetAdsPurchased());
        Assert.True(Shown("Top Bar No Ads Button"));
    }

    [Fact]
    public void BuyingNoAdsPaidRemovesAdsOnTheSplashAndInTheMenus()
    {
        // Set before StartGame so every purchase in this test succeeds.
        Store.AnswerPaidForTests(true);
        StartGame();
        Tap("Splash.PurchaseNoAdsBtn");
        Tap("PurchasingPanel.BuyButton");
        Assert.Equal(3, PlayerPrefsManager.GetAdsPurchased());
        Assert.Equal("Congratulation! You removed ads", TextOf("Info Text"));
        Assert.False(Shown("No Ads Button"));
        Tap("InfoDialoge.HideDialoges");
        Tap("wait 4");
        Assert.False(Shown("Top Bar No Ads Button"));

        // Clearing the flag shows the top-bar button again, so the second purchase can be made
        // from the menus.
        PlayerPrefsManager.SetAdsPurchased(0);
        Tap("LevelSelect.CharacterSelection");
        Tap("TopBarScript.PurchaseNoAdsBtn");
        Tap("PurchasingPanel.BuyButton");
        Assert.Equal(3, PlayerPrefsManager.GetAdsPurchased());
        Assert.Equal("Congratulation! You removed ads", TextOf("Info Text"));
    }
}
