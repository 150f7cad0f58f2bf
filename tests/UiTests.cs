/*
 * Drives the game's UI through the GameTest harness: each test loads a scene or starts a run, taps
 * named objects, steps or runs the engine, then asserts on time scale, profile data, labels,
 * sprites, the log and played sounds. The tests read and write shared static state (Profile,
 * ParamManager, DebugMenuBase, Time.timeScale) directly, often setting a value just before a tap
 * so that one specific branch runs. RunUntilNewBattle is the common wait for a reloaded battle
 * scene.
 */
using System.Collections.Generic;
using adf;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The buttons and panels around the run, the story and the debug menu's param tab.
public class UiTests : GameTest
{
    static GameManager Manager()
    {
        // Returns the first active GameManager in the loaded scene, or null if there is none.
        return Object.FindObjectOfType<GameManager>();
    }

    static void RunUntilNewBattle()
    {
        // Captured before the reload: Unity's overloaded == reports a destroyed object as null, so
        // the check passes only once the old scene's manager is gone and a new StartButton exists.
        var old = Manager();
        RunUntil(() => old == null && GameObject.Find("StartButton") != null, 5);
    }

    [Fact]
    public void PauseResumeDebugAndHome()
    {
        StartRun();
        Tap("PauseButton");
        Engine.Step(1);
        Assert.Equal(0f, Time.timeScale);
        // With timeScale at 0, a further second of running must leave the distance exactly
        // unchanged.
        double distance = Profile.tempData.distance;
        Run(1);
        Assert.Equal(distance, Profile.tempData.distance);

        Tap("ResumeButton");
        Run(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Profile.tempData.distance > distance);

        Tap("PauseButton");
        Tap("DebugButton");
        Engine.Step(1);
        Assert.True(DebugMenuBase.isAlive);
        Assert.Contains("PARAM", GUI.texts);
        // The debug menu is drawn with immediate-mode GUI, so Close is clicked through the GUI
        // queue rather than by tapping an object.
        GUI.QueueClick("Close");
        Engine.Step(2);
        Assert.False(DebugMenuBase.isAlive);

        Tap("PauseButton");
        Tap("HomeButton");
        RunUntilNewBattle();
    }

    [Fact]
    public void ResultShareAndContinueThroughAnAd()
    {
        StartRun("[[-1, 3, -1]]");
        RunUntil(() => GameObject.Find("ContinueButton") != null, 5);
        Tap("ShareButton");
        // The shared text must end with a space, a colon and the current score.
        Assert.EndsWith(" :" + Profile.playerData._score, SNSManager.lastText);

        Set(typeof(ResultManager), "_advertising_count", 0);
        Tap("ContinueButton");
        RunUntilNewBattle();
        Engine.Step(1);
        // The label joins "BEST" and the high score with an ideographic space, U+3000, not an
        // ASCII space.
        Assert.Equal("BEST　" + Profile.playerData._hiScore, Find<UILabel>("BestScore").text);
    }

    [Fact]
    public void UpgradeSpendsHpUntilTheTopModel()
    {
        Load("Battle");
        Run(0.5f);
        // With 15 HP and a first price of 10, buying leaves 15 - 10 = 5 HP, which is checked after
        // the purchase.
        Profile.playerData._hp = 15;
        Tap("UpgradeButton");
        Assert.Equal("HP\u300010", Find<UILabel>("SaleHp").text);
        Assert.Equal("Img_Ply_charaB_002", Find<UISprite>("AfterModel").spriteName);
        Tap("UpgradeHpButton");
        Run(0.1f);
        Assert.Equal(5, Profile.playerData._hp);
        Assert.Equal(2, Profile.playerData._modelNo);
        // Reading PlayerData back from its saved file shows that the new model number was written
        // out, not just held in memory.
        Assert.Equal(2, ((PlayerData)ClassWriter.LoadFile(new PlayerData(), "PlayerData"))._modelNo);
        Assert.Null(GameObject.Find("Upgrade"));
        Assert.NotNull(GameObject.Find("Ply_charaB_002(Clone)"));

        // Too little HP for the next price (30): nothing changes.
        Tap("UpgradeButton");
        Tap("UpgradeHpButton");
        Assert.Equal(2, Profile.playerData._modelNo);
        Assert.NotNull(GameObject.Find("Upgrade"));

        // At UPGRADE_MAX no price label is shown, and tapping buy changes neither the model nor
        // the large HP balance.
        Profile.playerData._modelNo = UpgradeManager.UPGRADE_MAX;
        Profile.playerData._hp = 100000;
        Tap("UpgradeButton");
        Assert.Null(GameObject.Find("SaleHp"));
        Tap("UpgradeHpButton");
        Assert.Equal(UpgradeManager.UPGRADE_MAX, Profile.playerData._modelNo);
        Assert.Equal(100000, Profile.playerData._hp);
    }

    [Fact]
    public void SoundSettingIsSavedAndAppliedAfterARestart()
    {
        Load("Battle");
        Run(0.5f);
        Tap("SoundButton");
        Assert.Equal("button_sound_off", Find<UISprite>("SoundButton").spriteName);
        Tap("RankingButton");
        Assert.Contains("Ranking: leaderboard", Log);
        Tap("SiteButton");
        Assert.Contains("[OpenURL] http://www.studio-site.example/", Log);

        // Reset stands for an app restart. Clearing the played list keeps sounds from before the
        // restart out of the later checks.
        Engine.Reset();
        AudioSource.played.Clear();
        Load("Battle");
        Run(0.5f);
        // The off sprite after the reload shows that the sound setting was saved and read back.
        Assert.Equal("button_sound_off", Find<UISprite>("SoundButton").spriteName);
        Tap("StartButton");
        Run(0.5f);
        Assert.Contains("se_tap@0", AudioSource.played);
        Assert.Contains("bgm_01@0", AudioSource.played);
    }

    [Fact]
    public void StoryPagesLeadToTheWorldMap()
    {
        Load("Story");
        Run(0.5f);
        // Two taps move from the first page to comic_3, and a third tap ends the story and loads
        // WorldMap.
        Tap("comic_1");
        Tap("comic_1");
        Assert.Equal("comic_3", Find<UISprite>("comic_1").spriteName);
        Tap("comic_1");
        RunUntil(() => Application.loadedLevelName == "WorldMap", 3);
    }

    [Fact]
    public void PollutionCountsDownBeforeTheBattle()
    {
        Load("Battle");
        Run(0.5f);
        // Starting three levels above the stage's air pollution gives a countdown that the label
        // shows before the battle begins.
        Profile.tempData.startPollutionLevel = Profile.playStageData.airPollution + 3;
        var shown = new List<string>();
        var old = Manager();
        SceneGameManager.FadeIn(SceneName.battle, true);
        RunUntil(() =>
        {
            var label = GameObject.Find("Label-Val");
            // Each non-empty text is recorded only when it differs from the last one recorded, so
            // a value shown for many frames counts once.
            if (label != null && label.GetComponent<UILabel>().text != "" && (shown.Count == 0 || shown[shown.Count - 1] != label.GetComponent<UILabel>().text))
            {
                shown.Add(label.GetComponent<UILabel>().text);
            }
            return old == null && GameObject.Find("StartButton") != null;
        }, 5);
        Assert.Equal(new[] { "102.0%", "101.0%", "100.0%" }, shown);
    }

    [Fact]
    public void ParamTabChangesAValue()
    {
        Load("Battle");
        Run(0.5f);
        DebugMenuBase.Wakeup();
        Engine.Step(2);
        // Opening the debug menu pauses the game.
        Assert.Equal(0f, Time.timeScale);
        float speed = ParamManager.param.baseSpeed;
        // The second "+" row is baseSpeed's (the first is unlockStage's).
        GUI.QueueClick("+", 2);
        Engine.Step(1);
        // Each "+" or "-" click moves baseSpeed by exactly 1.
        Assert.Equal(speed + 1, ParamManager.param.baseSpeed);
        GUI.QueueClick("-", 2);
        Engine.Step(1);
        Assert.Equal(speed, ParamManager.param.baseSpeed);
    }

    [Fact]
    public void ParamSettersMoveTheCameraSetBloomAndPreviewTheVacuumWidth()
    {
        Load("Battle");
        Run(0.5f);
        ParamManager.param.cameraPositonY = 7f;
        ParamManager.param.fieldOfView = 50;
        Assert.Equal(7f, GameObject.Find("WorldCamera").transform.position.y, 3);
        Assert.Equal(50f, Find<Camera>("WorldCamera").fieldOfView);
        ParamManager.param.bloomIntensity = 2f;
        ParamManager.param.bloomSize = 3f;
        Assert.Equal(2f, Find<BloomOptimized>("WorldCamera").intensity);
        Assert.Equal(3f, Find<BloomOptimized>("WorldCamera").blurSize);

        ParamManager.param.vacuumPowerMaxWidth = 5f;
        // Before the debug menu is open there is no VacuumArea line, so the width setter draws its
        // preview only while the menu is alive.
        Assert.Null(Find<LineRenderer>("VacuumArea"));
        DebugMenuBase.Wakeup();
        Engine.Step(1);
        ParamManager.param.vacuumPowerMaxWidth = 5f;
        var line = Find<LineRenderer>("VacuumArea");
        Assert.True(line.enabled);
        Assert.Equal(5.2f, line.startWidth, 3);
        Assert.Equal(14f, line.GetPosition(1).z);
    }
}
