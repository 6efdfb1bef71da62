using UnityEngine;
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
        Assert.Equal(1, PlayerPrefsManager.GetLevelsOfStory_Two());
        Assert.Equal(10, PlayerPrefsManager.GetEnergy());
        Assert.Equal(3, PlayerPrefsManager.GetAmbientMusic());

        PlayerPrefsManager.SetCash(20);
        Engine.Reset();
        StartGame();
        Assert.Equal(120, PlayerPrefsManager.GetCash());
    }
}
