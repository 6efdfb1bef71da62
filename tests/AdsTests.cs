/*
 * Drives the ads manager through the game's own scenes and checks its effects through the console
 * text captured in printed, the stored cash and the shown UI. Count counts regex matches in that
 * captured text, so most assertions are counts of log lines such as requested, shown, hidden or
 * destroyed ads. Flags reads the seven reward-purpose flags in an order that matches purposes 1 to
 * 7, and ClearFlags lowers them all between calls. Each test begins from the state the GameTest
 * constructor builds, with every network filling and Unity videos ending as Finished.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Matches run over everything printed since the test began, so a count includes lines from
    /// earlier steps of the same test. The pattern is a regex, which is why callers escape the
    /// brackets.
    /// </summary>
    int Count(string pattern) => Regex.Matches(printed.ToString(), pattern).Count;

    /// <summary>
    /// Array index is purpose minus one. Purpose 3, for example, should leave only doubleReward
    /// raised, giving false, false, true, false, false, false, false.
    /// </summary>
    static bool[] Flags(AdsManager ads) => new[] { ads.gameplayNativeReward, ads.reSpawnPlayer, ads.doubleReward,
        ads.characterSelectionReward, ads.mainMenuReward, ads.levelSelectionReward, ads.gunSelectionReward };

    /// <summary>
    /// Called before each show because raised flags stay raised. Without it, the single expected
    /// true would be mixed with flags left from earlier calls.
    /// </summary>
    static void ClearFlags(AdsManager ads) =>
        ads.gameplayNativeReward = ads.reSpawnPlayer = ads.doubleReward = ads.characterSelectionReward =
        ads.mainMenuReward = ads.levelSelectionReward = ads.gunSelectionReward = false;

    /// <summary>The splash with consent given and the ads manager started.</summary>
    static AdsManager StartedAdsManager()
    {
        StartGame();
        // Consenting on the splash is what starts the manager, so AdsManager.instance is read only
        // after this tap.
        Tap("Splash.SeeReleventAds");
        return AdsManager.instance;
    }

    [Fact]
    public void OneAdsManagerLivesOnThroughTheScenesAndASecondCopyDestroysItself()
    {
        AdsManager first = StartedAdsManager();
        // In test mode no live id may appear, and exactly one request is made for the test
        // interstitial id.
        Assert.Equal(0, Count("LIVE_"));
        Assert.Equal(1, Count("YOUR_TEST_INTERSTITIAL_ID requested"));
        // A second copy of the splash's manager prefab must remove itself within one frame. That
        // leaves the first as the singleton and only one object carrying an AdsManager.
        Object.Instantiate(Find<Splash>().adsManager);
        Engine.Frame();
        Assert.Same(first, AdsManager.instance);
        Assert.Single(Engine.All(), g => g.GetComponent<AdsManager>() != null);
        // After reaching the menu and loading a level, the same instance is still found, so it
        // outlives scene changes. mainMenuReward stays false because no video was shown.
        Tap("wait 4");
        ToLevelFromMenu();
        Assert.Same(first, Find<AdsManager>());
        Assert.False(first.mainMenuReward);
    }

    /// <summary>
    /// Expects the main menu to be open already. Picks story 1 level 0 and waits a second for the
    /// level scene, build index 2, to become active.
    /// </summary>
    static void ToLevelFromMenu()
    {
        Tap("LevelSelect.SetMap 1");
        Tap("LevelSelect.LoadLevel 0");
        Tap("wait 1");
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LiveModeUsesTheInspectorIdsAndBoughtAdsRequestNoInterstitial()
    {
        Scenes.adMode = AdsManager.AdMode.LiveMode;
        StartGame();
        // The purchase is stored after the game starts but before consent, so the manager already
        // sees bought ads when it starts. It then requests only the live rewarded video, and
        // neither an interstitial nor any test id appears.
        PlayerPrefsManager.SetAdsPurchased(3);
        Tap("Splash.SeeReleventAds");
        Assert.Contains("initialized with LIVE_APP_ID", printed.ToString());
        Assert.Equal(1, Count("LIVE_REWARDED_VIDEO_ID requested"));
        Assert.Equal(0, Count("interstitial"));
        Assert.Equal(0, Count("YOUR_TEST"));
    }

    [Fact]
    public void EachRewardedPurposeRaisesItsOwnFlagOnceShown()
    {
        AdsManager ads = StartedAdsManager();
        Engine.Frame();
        // This overload takes no purpose and must raise none of the flags.
        ads.ShowAdmobRewardedVideo();
        Assert.DoesNotContain(true, Flags(ads));
        // For each purpose from 1 to 7, Admob and then Facebook must each raise only that
        // purpose's flag. A second Facebook call in a row raises nothing. The final count of 7
        // shows that only the first call of each pair is shown.
        for (int purpose = 1; purpose <= 7; purpose++)
        {
            ClearFlags(ads);
            ads.ShowAdmobRewardBasedVideo(purpose);
            Assert.Equal(Enumerable.Range(1, 7).Select(p => p == purpose), Flags(ads));

            ClearFlags(ads);
            ads.ShowFacebookRewardedVideo(purpose);
            Assert.Equal(Enumerable.Range(1, 7).Select(p => p == purpose), Flags(ads));
            ClearFlags(ads);
            ads.ShowFacebookRewardedVideo(purpose);
            Assert.DoesNotContain(true, Flags(ads));
            Tap("wait 1");
        }
        Assert.Equal(7, Count(@"\[Facebook\] rewarded video \S+ shown"));
    }

    [Fact]
    public void FreeCoinsComeFromTheFirstNetworkWithAVideoAndOtherwiseAreRefused()
    {
        ToMainMenu();
        // Cash starts at 100. The first request is served by Facebook and pays 50, giving 150. The
        // second, made straight after, is logged by Unity Ads and pays another 50, giving 200.
        Tap("LevelSelect.GetFreeCoins");
        Assert.Equal(1, Count(@"\[Facebook\] rewarded video"));
        Assert.Equal("You received coins 50 cash", TextOf("Info Text"));
        Assert.Equal("150", TextOf("Cash"));
        Tap("LevelSelect.GetFreeCoins");
        Assert.Equal(1, Count(@"\[Unity Ads\] rewardedVideo Finished"));
        Assert.Equal("200", TextOf("Cash"));

        // Even with Admob's fill turned off here, the third request is served by Admob, and the
        // stored cash reaches 250.
        Advertisement.fill = false;
        GoogleMobileAds.Api.MobileAds.fill = false;
        Tap("LevelSelect.GetFreeCoins");
        Assert.Equal(1, Count(@"\[Admob\] rewarded video \S+ shown"));
        Assert.Equal(250, PlayerPrefsManager.GetCash());

        // Once Facebook is unfilled too, no network serves the request. The refusal message
        // appears and the cash stays at 250.
        AudienceNetwork.AdUnit.fill = false;
        Tap("wait 1");
        Tap("LevelSelect.GetFreeCoins");
        Assert.Equal("No video found! Try again later.", TextOf("Info Text"));
        Assert.Equal("250", TextOf("Cash"));
    }

    [Fact]
    public void FreeCoinsOnTheGunScreenPayOnceAndCloseTheNeedCashDialog()
    {
        // Facebook is unfilled from the start, so the first free coins on the gun screen must come
        // from Unity Ads.
        AudienceNetwork.AdUnit.fill = false;
        ToMainMenu();
        Tap("LevelSelect.CharacterSelection");
        Tap("GearSelection.NextCharacter");
        // Buying the second gun with only 100 cash opens the Need Cash Dialog. A paid free-coins
        // video must close it and pay 50.
        Tap("GearSelection.BuyCharacter");
        Tap("GearSelection.GetFreeCoins");
        Assert.Equal(1, Count(@"\[Unity Ads\]"));
        Assert.False(Shown("Need Cash Dialog"));
        Assert.Equal("You received coins 50 cash", TextOf("Info Text"));
        Assert.Equal("150", TextOf("Cash"));

        // With Unity Ads unfilled, the next request falls to Admob. A stored 200 (150 + 50) shows
        // that it paid exactly once.
        Advertisement.fill = false;
        Tap("GearSelection.GetFreeCoins");
        Assert.Equal(1, Count(@"\[Admob\] rewarded video \S+ shown"));
        Tap("wait 1");
        Assert.Equal(200, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void UnityAdsResultsGoToTheOpenScreen()
    {
        ToMainMenu();
        AdsManager ads = AdsManager.instance;
        // Each of these three Unity rewards pays 50 on the main menu: 100 + 3 × 50 = 250. The Cash
        // text follows the stored value.
        ads.ShowUnityRewardedVideoForMainMenu();
        ads.ShowUnityRewardedVideoForCharacterSelectCoins();
        ads.ShowUnityRewardedVideoForLevelSelection();
        Assert.Equal(250, PlayerPrefsManager.GetCash());
        Assert.Equal("250", TextOf("Cash"));
        // Skipped and Failed results both show the refusal message and pay nothing, so the cash
        // stays at 250. The Info Panel is closed between them so that the second result has to
        // reopen it.
        Advertisement.viewerEnds = ShowResult.Skipped;
        ads.ShowUnityRewardedVideoForMainMenu();
        Assert.Equal("No video found! Try again later.", TextOf("Info Text"));
        Named("Info Panel").SetActive(false);
        Advertisement.viewerEnds = ShowResult.Failed;
        ads.ShowUnityRewardedVideoForCharacterSelectCoins();
        Assert.Equal("No video found! Try again later.", TextOf("Info Text"));
        Assert.Equal(250, PlayerPrefsManager.GetCash());

        // Once the gun screen is open, a finished gun-select video pays 50, giving 300. The
        // gameplay-coins reward only prints its handler line here. A plain Unity ad logs one
        // finished video, and the cash is unchanged.
        Tap("LevelSelect.CharacterSelection");
        Advertisement.viewerEnds = ShowResult.Finished;
        ads.ShowUnityRewardedVideoForGunSelectCoins();
        Assert.Equal(300, PlayerPrefsManager.GetCash());
        ads.ShowUnityRewardedVideoForGameplayCoins();
        Assert.Contains("Gameplay Coins Handler", printed.ToString());
        ads.ShowUnityAd();
        Assert.Equal(1, Count(@"\[Unity Ads\] video Finished"));
        Assert.Equal(300, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void DoubleRewardVideoInALevelDoublesOrApologises()
    {
        ToMainMenu();
        ToLevelFromMenu();
        // In story 1, level 0, the doubled reward is 100, taking cash from 100 to 200. A skipped
        // video shows the refusal message and keeps 200.
        AdsManager.instance.ShowUnityRewardedVideoForDoubleReward();
        Assert.Equal(200, PlayerPrefsManager.GetCash());
        Assert.Equal("Reward doubled! You received 100 cash", TextOf("Info Text"));
        Advertisement.viewerEnds = ShowResult.Skipped;
        AdsManager.instance.ShowUnityRewardedVideoForDoubleReward();
        Assert.Equal("No video found! Try again later.", TextOf("Info Text"));
        Assert.Equal(200, PlayerPrefsManager.GetCash());
    }

    [Fact]
    public void BackButtonShowsFacebooksInterstitialThenAdmobsUnlessAdsWereBought()
    {
        ToMainMenu();
        // The first back press shows Facebook's interstitial and the second shows Admob's. The
        // Admob request count of 2 includes the one made when the manager started.
        Tap("TopBarScript.ShowAdsOnBackButton");
        Assert.Equal(1, Count(@"\[Facebook\] interstitial"));
        Tap("TopBarScript.ShowAdsOnBackButton");
        Assert.Equal(1, Count(@"\[Admob\] interstitial \S+ shown"));
        Assert.Equal(2, Count(@"\[Admob\] interstitial \S+ requested"));

        // With ads bought, a third press shows neither network, so both counts stay at 1.
        PlayerPrefsManager.SetAdsPurchased(3);
        Tap("wait 1");
        Tap("TopBarScript.ShowAdsOnBackButton");
        Assert.Equal(1, Count(@"\[Facebook\] interstitial"));
        Assert.Equal(1, Count(@"\[Admob\] interstitial \S+ shown"));
    }

    [Fact]
    public void BannersKeepOneLiveAdmobBannerAndAFacebookBannerUntilHidden()
    {
        ToMainMenu();
        // Requesting the Admob banner twice destroys the first one, so only one stays alive. The
        // regex checks that the test banner's hide line follows its show line.
        Tap("AdsManager.RequestAdmobBanner");
        Tap("AdsManager.RequestAdmobBanner");
        Assert.Equal(1, Count(@"\[Admob\] banner \S+ destroyed"));
        Tap("AdsManager.ShowAdmobBanner");
        Tap("AdsManager.HideAdmobBanner");
        Assert.Matches(@"banner YOUR_TEST_BANNER_ID shown\s+\[Admob\] banner YOUR_TEST_BANNER_ID hidden", printed.ToString());

        // The Facebook banner is shown at the top. Hiding it twice disposes of it only once.
        Tap("AdsManager.ShowFacebookBanner");
        Assert.Contains("[Facebook] banner FB_BANNER_ID shown at TOP", printed.ToString());
        Tap("AdsManager.HideFacebookBanner");
        Tap("AdsManager.HideFacebookBanner");
        Assert.Equal(1, Count(@"\[Facebook\] banner \S+ disposed"));
    }
}
