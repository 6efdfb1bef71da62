/*
 * Plays into the level scenes and checks each level's setup, timed UI, enemy fire and camera by
 * advancing the engine's clock. Engine.Frame runs a single frame and Engine.Run runs a span of
 * seconds. Several tests reset the engine partway through and start again from the splash, so they
 * can check a second setup from a clean scene. Results are read from shown objects, from component
 * fields and from the captured console text.
 */
using System.Collections;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelTurnsOnTheLevelOfTheGameModeAndReportsItsStart()
    {
        // Story 1 in mode 0 shows the Survival level. The analytics line names the story in its
        // event and carries level index 0.
        ToLevel(story: 1, mode: 0);
        Assert.True(Shown("Environment") && Shown("Survival Level"));
        Assert.False(Shown("VS Level"));
        Assert.Contains("Analytics event level_start_1 {level_index: 0}", printed.ToString());

        // After the reset, a second start with story 2 in mode 1 shows the VS level instead, and
        // the event name changes to story 2.
        Engine.Reset();
        ToLevel(story: 2, mode: 1);
        Assert.True(Shown("VS Level"));
        Assert.False(Shown("Survival Level"));
        Assert.Contains("Analytics event level_start_2 {level_index: 0}", printed.ToString());
    }

    [Fact]
    public void TestingModeTurnsOnTheEnvironmentAlone()
    {
        ToMainMenu();
        Tap("LevelSelect.SetMap 1");
        Tap("LevelSelect.LoadLevel 0");
        while (SceneManager.GetActiveScene().buildIndex != 2) Engine.Frame();
        // Set as soon as the level scene is active and before the next frame runs. With it on,
        // neither the Survival nor the VS level is shown, only the environment.
        Find<LevelLoader>().testingGame = true;
        Engine.Frame();
        Assert.True(Shown("Environment"));
        Assert.False(Shown("Survival Level") || Shown("VS Level"));
    }

    [Fact]
    public void LevelShowsTheStoredLevelsObjectiveAndTheCutSceneEndsInThePlayer()
    {
        ToMainMenu();
        PlayerPrefsManager.SetGameMode(1);
        Tap("LevelSelect.SetMap 2");
        Tap("LevelSelect.LoadLevel 2");
        Tap("wait 1");
        // Exactly one of the two cut-scene cameras is on. The test remembers which one so it can
        // check that it turns off later.
        Assert.Single(new[] { "Cut Scene Camera 1", "Cut Scene Camera 2" }, Shown);
        string camera = Shown("Cut Scene Camera 1") ? "Cut Scene Camera 1" : "Cut Scene Camera 2";
        // Level 2 of story 2 shows as mission 3, with that level's experience, cash reward and
        // energy cost.
        Assert.Equal("Mission No. 3", TextOf("Mission Counter"));
        Assert.Equal("Exp +220", TextOf("Exp"));
        Assert.Equal("Reward 220", TextOf("Level Cash"));
        Assert.Equal("2", TextOf("Energy Cost"));
        Assert.False(Shown("VS Player"));
        // Ending the cut scene hides its camera and brings in the VS player.
        Tap("LevelManager.CutSceneCompleted");
        Assert.False(Shown(camera));
        Assert.True(Shown("VS Player"));
    }

    [Fact]
    public void ObjectiveTypesInLetterByLetterAndStopsWhenTold()
    {
        ToLevel();
        string objective = Find<GameStateManager>().gameData.levelObjectives_StoryOne[0];
        TextTyper typer = Find<TextTyper>();
        AudioSource sound = Named("Objective Text").GetComponent<AudioSource>();
        Tap("wait 1");
        string part = TextOf("Objective Text");
        // After one second only part of the objective is typed. That part is a prefix of the full
        // text, and one sound has played per typed letter.
        Assert.True(part.Length > 1 && part.Length < objective.Length);
        Assert.StartsWith(part, objective);
        Assert.Equal(part.Length, sound.timesPlayed);

        // Runs long enough for the remaining letters at letterPause seconds each, plus a margin.
        // For example, 30 letters left at a pause of 0.05 gives 1.55 seconds.
        Engine.Run((objective.Length - part.Length) * typer.letterPause + 0.05f);
        Assert.Equal(objective, TextOf("Objective Text"));
        // The typer stays enabled right after finishing and turns itself off within about another
        // second.
        Assert.True(typer.enabled);
        Tap("wait 1.1");
        Assert.False(typer.enabled);

        Engine.Reset();
        ToLevel();
        Tap("wait 0.5");
        // Stopping partway freezes the text: two seconds later it is unchanged and still shorter
        // than the objective.
        Tap("LevelObjective.StopTexting");
        string stopped = TextOf("Objective Text");
        Tap("wait 2");
        Assert.Equal(stopped, TextOf("Objective Text"));
        Assert.NotEqual(objective, stopped);

        Engine.Reset();
        ToLevel();
        Tap("wait 0.5");
        // StartTexting replaces the objective with a new string, which is fully typed within a
        // second.
        Find<TextTyper>().StartTexting("Go");
        Tap("wait 1");
        Assert.Equal("Go", TextOf("Objective Text"));
    }

    [Fact]
    public void FailRadialDrainsInFiveSecondsOpensTheFailedPanelOnceAndStopResetsIt()
    {
        ToLevel();
        // The radial starts full and drains over five seconds. At 4.8 seconds the failed panel is
        // not yet shown; at 5 seconds the fill is 0 and the panel is shown.
        Tap("open Level Fail Panel");
        Image radial = Named("Fail Radial").GetComponent<Image>();
        Assert.True(radial.fillAmount > 0.99f);
        Tap("wait 4.8");
        Assert.False(Shown("Level Failed Panel"));
        Tap("wait 0.2");
        Assert.Equal(0f, radial.fillAmount);
        Assert.True(Shown("Level Failed Panel"));
        // Closing the panel by hand and waiting another second proves that it opens only once.
        Named("Level Failed Panel").SetActive(false);
        Tap("wait 1");
        Assert.False(Shown("Level Failed Panel"));

        // Stop hides the radial and resets its fill to 1.
        Tap("LeveFailWaitRadial.Stop");
        Assert.False(radial.gameObject.activeSelf);
        Assert.Equal(1f, radial.fillAmount);
    }

    [Fact]
    public void PoliceFireAfterOneAndAHalfSecondsThenAtOneSteadyInterval()
    {
        ToMainMenu();
        Tap("LevelSelect.SetMap 1");
        Tap("LevelSelect.LoadLevel 0");
        while (SceneManager.GetActiveScene().buildIndex != 2) Engine.Frame();
        Slider health = Named("Health Slider").GetComponent<Slider>();
        AudioSource gun = Named("Police").GetComponent<AudioSource>();
        // There is no hit at 1.45 seconds. By 1.55 seconds one hit has taken health from 1 to 0.8,
        // with one gunshot sound and one shot effect.
        Engine.Run(1.45f);
        Assert.Equal(1f, health.value);
        Engine.Run(0.1f);
        Assert.Equal(0.8f, health.value, 4);
        Assert.Equal(1, gun.timesPlayed);
        Assert.Single(Engine.All(), g => g.name == "Shot FX(Clone)");

        // Counts frames until the next hit takes health below 0.7, that is from 0.8 to 0.6. That
        // interval must lie between 0.9 and 2 seconds. Running the same interval again plus 0.1
        // seconds must land exactly one more hit, from 0.6 to 0.4, which shows the interval is
        // steady.
        int frames = 0;
        while (health.value > 0.7f) { Engine.Frame(); frames++; }
        Assert.InRange(frames * Engine.FrameTime, 0.9f, 2f);
        Engine.Run(frames * Engine.FrameTime + 0.1f);
        Assert.Equal(0.4f, health.value, 4);
        Assert.Equal("Shot", gun.lastClip.name);
        Engine.Run(2.1f);
        // After 2.1 more seconds only one or two shot effects exist, so older ones are removed.
        Assert.InRange(Engine.All().Count(g => g.name == "Shot FX(Clone)"), 1, 2);
    }

    [Fact]
    public void OrbitCameraTurnsAroundItsTargetWithDecayingMomentumAndStaysInItsLimits()
    {
        ToLevel();
        DragMouseOrbit orbit = Find<DragMouseOrbit>();
        Transform target = orbit.targetToLook;
        // A one-frame horizontal drag keeps the camera turning afterwards, by less on each frame,
        // while it stays at distance from its target.
        Tap("CF2Input.SetAxis \"Mouse X\" 1");
        Tap("CF2Input.SetAxis \"Mouse X\" 0");
        float yaw1 = orbit.transform.eulerAngles.y;
        Engine.Frame();
        float step1 = orbit.transform.eulerAngles.y - yaw1;
        Engine.Frame();
        float step2 = orbit.transform.eulerAngles.y - yaw1 - step1;
        Assert.True(step1 > step2 && step2 > 0);
        Assert.Equal(orbit.distance, Vector3.Distance(orbit.transform.position, target.position), 3);

        // Holding the scroll wheel either way for half a second drives the distance to its minimum
        // or maximum.
        CF2Input.SetAxis("Mouse ScrollWheel", 1);
        Engine.Run(0.5f);
        Assert.Equal(orbit.distanceMin, orbit.distance);
        CF2Input.SetAxis("Mouse ScrollWheel", -1);
        Engine.Run(0.5f);
        Assert.Equal(orbit.distanceMax, orbit.distance);
        CF2Input.SetAxis("Mouse ScrollWheel", 0);

        // Dragging down for a second pins the pitch at yMaxLimit.
        CF2Input.SetAxis("Mouse Y", -5);
        Engine.Run(1);
        CF2Input.SetAxis("Mouse Y", 0);
        Assert.Equal(orbit.yMaxLimit, orbit.transform.eulerAngles.x, 2);
        // ClampAngle wraps by 360 before clamping. So -370 becomes -10, which lies inside -20 to
        // 80, and -380 becomes -20, the lower bound.
        Assert.Equal(-10f, DragMouseOrbit.ClampAngle(-370, -20, 80));
        Assert.Equal(-20f, DragMouseOrbit.ClampAngle(-380, -20, 80));
    }

    [Fact]
    public void LevelDressingPicksACoverMaterialShowsOnePatchAndFixesTheFont()
    {
        ToLevel();
        CoverTexture cover = Find<CoverTexture>();
        // The cover's material must be one of its listed materials.
        Assert.Contains(cover.renderer.material, cover.mats);
        Tap("EnvPatchLoader.HideAllPatches");
        // After all patches are hidden, loading patch 1 shows only the second of the three.
        Tap("EnvPatchLoader.LoadPatch 1");
        Assert.Equal(new[] { false, true, false }, Find<EnvPatchLoader>().patches.Select(p => p.activeSelf));
        Assert.Equal("Game Font", Named("Title").GetComponent<Text>().font.name);
        Assert.Same(Find<PlayerUIManager>(), PlayerUIManager.instance);

        Blink blink = Find<Blink>();
        bool waited = false;
        // A local coroutine waits on FlickerCoroutine(1) and then sets waited. The flicker
        // therefore lasts about one second: it has not finished at 0.9 seconds and has finished by
        // 1.1 seconds.
        IEnumerator Flicker()
        {
            yield return blink.StartCoroutine(blink.FlickerCoroutine(1));
            waited = true;
        }
        blink.StartCoroutine(Flicker());
        Engine.Run(0.9f);
        Assert.False(waited);
        Engine.Run(0.2f);
        Assert.True(waited);
    }

    [Fact]
    public void LevelReseterRemembersTheMapWhenTheMenuCloses()
    {
        ToMainMenu();
        Tap("LevelSelect.SetMap 2");
        Tap("LevelSelect.LoadLevel 0");
        Tap("wait 1");
        // After a story 2 level loads and the menu is gone, the static map checker holds 2.
        Assert.Equal(2, LevelReseter.mapCheckerStatic);
    }

    [Fact]
    public void DoubleRewardPaysTheLevelsCashAgainAndAFailedVideoApologises()
    {
        ToMainMenu();
        Tap("LevelSelect.SetMap 2");
        Tap("LevelSelect.LoadLevel 1");
        Tap("wait 1");
        // Level 1 of story 2 pays 170 when doubled, so 100 + 170 = 270.
        Tap("GameStateManager.DoubleTheReward");
        Assert.Equal(270, PlayerPrefsManager.GetCash());
        Assert.Equal("Reward doubled! You received 170 cash", TextOf("Info Text"));
        Tap("GameStateManager.RewardedVideoFailed");
        Assert.Equal("No video found! Try again later.", TextOf("Info Text"));
    }
}
