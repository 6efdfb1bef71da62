using System;
using System.IO;
using System.Linq;
using Billing;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from an empty store in the example's own scenes, with every ad network
/// filling and the store answering unpaid, and taps as a player types.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Scenes.Register();
        Scenes.iap = Splash.IAP.HaveIAP;
        Scenes.deleteAllWhenStart = false;
        Scenes.adMode = AdsManager.AdMode.TestMode;
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        GoogleMobileAds.Api.MobileAds.fill = true;
        AudienceNetwork.AdUnit.fill = true;
        Advertisement.fill = true;
        Advertisement.viewerEnds = ShowResult.Finished;
        Store.AnswerPaidForTests(false);
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(console);
    }

    /// <summary>Loads the splash and runs its first frame.</summary>
    protected static void StartGame()
    {
        Engine.LoadFirstScene();
        Engine.Frame();
    }

    /// <summary>From the first start to the main menu, consenting to relevant ads.</summary>
    protected static void ToMainMenu()
    {
        StartGame();
        Tap("Splash.SeeReleventAds");
        Tap("wait 4");
    }

    /// <summary>From the main menu into level 1 of the story, in that game mode.</summary>
    protected static void ToLevel(int story = 1, int mode = 0)
    {
        ToMainMenu();
        PlayerPrefsManager.SetGameMode(mode);
        Tap("LevelSelect.SetMap " + story);
        Tap("LevelSelect.LoadLevel 0");
        Tap("wait 1");
    }

    protected static void Tap(string line) => Program.Do(line);
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => Engine.All().First(g => g.name == name);
    protected static bool Shown(string name) => Named(name).activeInHierarchy;
    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;
}
