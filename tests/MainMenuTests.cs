/*
 * Checks the main menu scene: background, top bar, story and difficulty pages, level locks, gun
 * browsing and buying, settings, skins, rate-us and the info dialog. Each test reaches the menu
 * through ToMainMenu. It then calls menu methods by name, opens or toggles objects by name, or
 * writes stored values through PlayerPrefsManager and asks the menu to read them again. Results
 * are read from shown objects, component state, stored values and the captured console text.
 * Store.AnswerPaidForTests switches in-app purchases between failing and succeeding partway
 * through a test.
 */
using System.Collections.Generic;
using System.Linq;
using Billing;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// A level button counts as open when its first child is hidden and the button is both
    /// interactable and drawn. All three conditions are needed, since any one of them would leave
    /// the level unreachable.
    /// </summary>
    static bool Open(GameObject levelButton) =>
        !levelButton.transform.GetChild(0).gameObject.activeSelf && levelButton.GetComponent<Button>().interactable && levelButton.GetComponent<Image>().enabled;

    [Fact]
    public void BackgroundTurnsOnOneEnvironmentWithTheCameraOnTheFirstPointOfOneOfItsPaths()
    {
        ToMainMenu();
        // Exactly one of the two environments is on. The camera sits on the first waypoint of one
        // of that environment's paths, within 1e-4.
        Assert.NotEqual(Shown("Environment 1"), Shown("Environment 2"));
        MainMenu2 menu = Find<MainMenu2>();
        PathManager[] paths = Shown("Environment 1") ? menu.pathsEnvironment_1 : menu.pathsEnvironment_2;
        Vector3 cam = Named("Menu Camera").transform.position;
        Assert.Contains(paths, p => Vector3.Distance(p.waypoints[0].position, cam) < 1e-4f);
    }

    [Fact]
    public void TopBarShowsTheStoredNameAndCashAfterEveryChange()
    {
        ToMainMenu();
        // A fresh store gives the name Agent and 100 cash. A level-select reward adds 50, and the
        // top bar shows it at once.
        Assert.Equal("Agent", TextOf("Name"));
        Assert.Equal("100", TextOf("Cash"));
        Tap("LevelSelect.YesLevelSelectReward");
        Assert.Equal("150", TextOf("Cash"));
    }

    [Fact]
    public void StoryPagesAndDifficultyTextsWithTogglesLockedForAMoment()
    {
        ToMainMenu();
        Assert.True(Shown("Mode Page"));
        // Choosing story 2 swaps the story pages.
        Tap("LevelSelect.SetMap 2");
        Assert.True(Shown("Story Two Page"));
        Assert.False(Shown("Story One Page"));
        Tap("open Difficulty Screen");
        // Picking Easy stores difficulty 0 and labels the story 2 page. The other toggles stay
        // locked until about 0.3 seconds later, by which time the difficulty screen has closed.
        Tap("toggle Easy Toggle");
        Assert.Equal("Easy Mode", TextOf("Story Two Difficulty"));
        Assert.Equal(0, PlayerPrefsManager.GetGameDifficulty());
        Assert.False(Named("Hard Toggle").GetComponent<Toggle>().interactable);
        Tap("wait 0.3");
        Assert.True(Named("Hard Toggle").GetComponent<Toggle>().interactable);
        Assert.False(Shown("Difficulty Screen"));
        // Difficulty 3 also labels the story one page, as Impossible Mode.
        Tap("LevelSelect.SetGameDifficulty 3");
        Assert.Equal("Impossible Mode", TextOf("Story One Difficulty"));

        // After a reset, a start without the consent tap still opens on story 2 with Impossible
        // Mode. The map and difficulty therefore come from stored prefs, which Engine.Reset leaves
        // in place.
        Engine.Reset();
        StartGame();
        Tap("wait 4");
        Assert.True(Shown("Story Two Page"));
        Assert.Equal("Impossible Mode", TextOf("Story Two Difficulty"));
    }

    [Fact]
    public void OpenLevelsFollowTheStoredCountAndTheUnlockAllPurchase()
    {
        ToMainMenu();
        // With 3 levels stored, the first three of story one's five buttons are open. Story two's
        // first level is open but its second is not.
        PlayerPrefsManager.SetLevelsOfStory_One(3);
        Tap("LevelSelect.CheckLocks");
        Assert.Equal(new[] { true, true, true, false, false }, Find<LevelSelect>().levelsOfStoryOne.Select(Open));
        Assert.True(Open(Named("Story Two Level 1")));
        Assert.False(Open(Named("Story Two Level 2")));

        // Unpaid, the unlock-all purchase shows its price message and then fails, so level 4 stays
        // locked. Paid, every story two level opens and the unlock button hides.
        Tap("LevelSelect.PurchaseLevelsBtn");
        Assert.Equal("Are you want to unlock all the levels in 2.99$ ?", TextOf("Store Message"));
        Tap("PurchasingPanel.BuyButton");
        Assert.Equal("Sorry! In App failed", TextOf("Info Text"));
        Assert.False(Open(Named("Story One Level 4")));

        Store.AnswerPaidForTests(true);
        Tap("LevelSelect.PurchaseLevelsBtn");
        Tap("PurchasingPanel.BuyButton");
        Assert.All(Find<LevelSelect>().levelsOfStoryTwo, b => Assert.True(Open(b)));
        Assert.False(Shown("Unlock All Levels Button"));
    }

    [Fact]
    public void LoadLevelStoresTheLevelOfTheChosenStoryAndOpensItsScene()
    {
        ToMainMenu();
        // Before a story is chosen, loading level 2 leaves build index 1 active after a second,
        // with no loading screen shown.
        Tap("LevelSelect.LoadLevel 2");
        Tap("wait 1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Shown("Level Loading"));

        // After story 2 is chosen, the same call stores level 2 for that story and shows the
        // loading screen. It then opens StoryTwo_Levels, where the level appears as mission 3.
        Tap("LevelSelect.SetMap 2");
        Tap("LevelSelect.LoadLevel 2");
        Assert.Equal(2, PlayerPrefsManager.GetCurrentLevelOfStoryTwo());
        Assert.True(Shown("Level Loading"));
        Tap("wait 1");
        Assert.Equal("StoryTwo_Levels", SceneManager.GetActiveScene().name);
        Assert.Equal("Mission No. 3", TextOf("Mission Counter"));
    }

    [Fact]
    public void BrowsingGunsStopsAtTheEndsAndShowsEachGunsStatsPriceAndLock()
    {
        ToMainMenu();
        Tap("LevelSelect.CharacterSelection");
        GearSelection gear = Find<GearSelection>();
        Assert.True(Shown("Gun 1") && Shown("Gun 1 Info"));
        Assert.False(Shown("Lock Image") || Shown("Price"));
        // Previous on the first gun stays on Gun 1. Five Next taps stop at Gun 5, the last, so
        // browsing does not wrap.
        Tap("GearSelection.PreviousCharacter");
        Assert.True(Shown("Gun 1"));
        for (int i = 0; i < 5; i++) Tap("GearSelection.NextCharacter");
        Assert.Equal(new[] { "Gun 5" }, gear.guns.Where(g => g.activeSelf).Select(g => g.name));
        // The bars show damage, accuracy and fire rate as fill amounts; for Gun 5 they are 1, 0.9
        // and 0.3.
        Assert.Equal(new[] { 1f, 0.9f, 0.3f }, new[] { gear.damageImg.fillAmount, gear.accuracyImg.fillAmount, gear.fireRateImg.fillAmount });
        // Index 2 is Gun 3. Selecting it swaps the info panel and the bars and shows its lock, its
        // 1000 price and the purchase button.
        Tap("GearSelection.SelectCharacterByIndex 2");
        Assert.True(Shown("Gun 3 Info"));
        Assert.False(Shown("Gun 5 Info"));
        Assert.Equal(new[] { 1f, 0.7f, 0.5f }, new[] { gear.damageImg.fillAmount, gear.accuracyImg.fillAmount, gear.fireRateImg.fillAmount });
        Assert.Equal("1000", TextOf("Price Text"));
        Assert.True(Shown("Lock Image") && Shown("Price") && Shown("Purchase Button"));
    }

    [Fact]
    public void BuyingAGunTakesItsPriceOnlyWhenTheCashIsThere()
    {
        ToMainMenu();
        Tap("LevelSelect.CharacterSelection");
        Tap("GearSelection.NextCharacter");
        // Gun 2 costs more than the starting 100, so buying opens the Need Cash Dialog and
        // vibrates, leaving the cash and the unlock unchanged.
        Tap("GearSelection.BuyCharacter");
        Assert.True(Shown("Need Cash Dialog"));
        Assert.Contains("Vibrate", printed.ToString());
        Assert.Equal(100, PlayerPrefsManager.GetCash());
        Assert.NotEqual(3, PlayerPrefsManager.GetUnlockGun(1));

        // With 400 cash the buy stores unlock value 3 and leaves 0 cash, so the price is 400. The
        // top bar and the lock image follow.
        PlayerPrefsManager.SetCash(400);
        Tap("GearSelection.BuyCharacter");
        Assert.Equal(3, PlayerPrefsManager.GetUnlockGun(1));
        Assert.Equal(0, PlayerPrefsManager.GetCash());
        Assert.Equal("0", TextOf("Cash"));
        Assert.False(Shown("Lock Image"));
    }

    [Fact]
    public void OnlyAnUnlockedGunCanBeSelectedAndTheScreensLeadBackAndForth()
    {
        ToMainMenu();
        Tap("LevelSelect.CharacterSelection");
        Assert.False(Shown("Level Select"));
        Button select = Named("Select Button").GetComponent<Button>();
        // Index 3 stays unselectable until its unlock is stored and the locks are checked again.
        // Selecting it then stores gun 3, and reopening the screen shows Gun 4, which is index 3.
        Tap("GearSelection.SelectCharacterByIndex 3");
        Assert.False(select.interactable);
        PlayerPrefsManager.SetUnlockGun(3, 3);
        Tap("GearSelection.CheckForLocks");
        Assert.True(select.interactable);
        Tap("GearSelection.SelectCharacter");
        Assert.Equal(3, PlayerPrefsManager.GetCurrentlySelectedGun());
        Tap("GearSelection.GoToPreviousScreen");
        Assert.True(Shown("Level Select"));
        Assert.False(Shown("Gear Selection"));
        Tap("LevelSelect.CharacterSelection");
        Assert.True(Shown("Gun 4"));
    }

    [Fact]
    public void UnlockAllGunsPurchaseFailsUnpaidAndUnlocksEveryGunPaid()
    {
        ToMainMenu();
        Tap("LevelSelect.CharacterSelection");
        // Unpaid, the purchase fails and the button stays shown. Paid, all five guns store unlock
        // value 3 and the button hides.
        Tap("GearSelection.PurchaseCharactersBtn");
        Tap("PurchasingPanel.BuyButton");
        Assert.Equal("Sorry! In App failed", TextOf("Info Text"));
        Assert.True(Shown("Unlock All Guns Button"));

        Store.AnswerPaidForTests(true);
        Tap("GearSelection.PurchaseCharactersBtn");
        Tap("PurchasingPanel.BuyButton");
        Assert.All(Enumerable.Range(0, 5), i => Assert.Equal(3, PlayerPrefsManager.GetUnlockGun(i)));
        Assert.False(Shown("Unlock All Guns Button"));
    }

    [Fact]
    public void SettingsShowTheStoredValuesAndStoreTheChanges()
    {
        ToMainMenu();
        // Values stored before the screen opens (music 0 and resolution 720) show as the toggles'
        // state, with the Mid Resolution toggle on.
        PlayerPrefsManager.SetAmbientMusic(0);
        PlayerPrefsManager.SetResolution(720);
        Tap("open Settings Screen");
        Assert.False(Named("Music Toggle").GetComponent<Toggle>().isOn);
        Assert.True(Named("Sound Toggle").GetComponent<Toggle>().isOn);
        Assert.True(Named("Mid Resolution Toggle").GetComponent<Toggle>().isOn);
        Assert.False(Shown("Music"));

        // Each toggle stores its value at once: music on as 3, sound off as 0, color as 3, high
        // quality as 5 (also applied as the quality level) and low resolution as 506.
        Tap("toggle Music Toggle");
        Assert.Equal(3, PlayerPrefsManager.GetAmbientMusic());
        Assert.True(Shown("Music"));
        Tap("toggle Sound Toggle");
        Assert.Equal(0, PlayerPrefsManager.GetAmbientSound());
        Assert.False(Shown("Button Sound"));
        Tap("toggle Color Toggle");
        Assert.Equal(3, PlayerPrefsManager.GetAmbientColor());
        Tap("toggle High Quality Toggle");
        Assert.Equal(5, PlayerPrefsManager.GetQuality());
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Tap("toggle Low Resolution Toggle");
        Assert.Equal(506, PlayerPrefsManager.GetResolution());
    }

    [Fact]
    public void ChosenGunSkinIsStoredShownAndWornByTheGunModel()
    {
        ToMainMenu();
        Tap("open Gun Skins");
        // Skin index 2 is stored, survives closing and reopening the panel, shows Skin 3 and gives
        // the gun model the Gun Skin 3 material.
        Tap("GunSkins.ActiveGun 2");
        Assert.Equal(2, PlayerPrefsManager.GetCurrentlySelectedSkin());
        Tap("close Gun Skins");
        Tap("open Gun Skins");
        Assert.Equal(2, PlayerPrefsManager.GetCurrentlySelectedSkin());
        Assert.Equal(new[] { "Skin 3" }, Find<GunSkins>().guns.Where(g => g.activeSelf).Select(g => g.name));
        Tap("open Gun Model");
        Assert.Equal("Gun Skin 3", Named("Gun Model").GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void RateUsOpensOnTheLikeScreenAndRatingOpensTheStorePage()
    {
        ToMainMenu();
        // The panel opens on the like screen. Rating stores 3, prints a store link carrying the
        // app's identifier and closes Rate Us.
        Tap("open Rate Us");
        Assert.True(Shown("Like Screen"));
        Assert.False(Shown("Rate Screen"));
        Tap("RateUs.RateUsButton");
        Assert.Equal(3, PlayerPrefsManager.GetRateGame());
        Assert.Contains("details?id=" + Application.identifier, printed.ToString());
        Assert.False(Shown("Rate Us"));
    }

    [Fact]
    public void InfoDialogHidesItselfAndEveryExtraDialogItWasGiven()
    {
        ToMainMenu();
        InfoDialoge info = Find<InfoDialoge>();
        GameObject needCash = Named("Need Cash Dialog"), store = Named("Store Panel");
        needCash.SetActive(true);
        store.SetActive(true);
        // Both overloads, one taking a single object and one a list, record objects to hide. The
        // later text replaces the earlier one, and a single hide call closes the panel and both
        // recorded objects.
        info.ShowInformation("One", needCash);
        info.ShowInformation("Two", new List<GameObject> { store });
        Assert.Equal("Two", TextOf("Info Text"));
        Tap("InfoDialoge.HideDialoges");
        Assert.False(Shown("Info Panel") || needCash.activeSelf || store.activeSelf);
    }
}
