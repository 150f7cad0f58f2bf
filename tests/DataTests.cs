/*
 * Checks the save and data layer with no scene, or with only the BaseManager prefab: the device
 * token and its backup file, TimeManager's server offset and duration text, ClassWriter saves,
 * stage and boss CSV rows, Profile's reload, and the sound and pause calls. Cached statics are
 * cleared through GameTest.Set so a value is read from storage again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Device token, time, saves, stage rows, sound and time scale; Profile's reload.
public class DataTests : GameTest
{
    [Fact]
    public void DeviceTokenIsStableAndRestoredFromItsBackup()
    {
        string token = DeviceHandler.device;
        Assert.Matches("^[0-9a-f]{40}$", token);
        Assert.Equal(token, DeviceHandler.device);

        // With the cache emptied and Device.txt deleted, the token comes back from the backup and
        // is written to the main file again.
        Set(typeof(DeviceHandler), "_token", string.Empty);
        File.Delete(Application.persistentDataPath + "/Device.txt");
        Assert.Equal(token, DeviceHandler.device);
        Assert.Equal(token, FileManager.Read(FileName.Device));

        // The main file wins over a differing backup.
        Set(typeof(DeviceHandler), "_token", string.Empty);
        FileManager.Write(FileName.Device, "other");
        Assert.Equal("other", DeviceHandler.device);
        Assert.Equal("other", FileManager.ReadBackup(FileName.Device));
        // The cache is emptied again so "other" does not stay cached as the token for later tests.
        Set(typeof(DeviceHandler), "_token", string.Empty);
    }

    [Fact]
    public void TimeManagerOffsetDatesAndRemainingTime()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        TimeManager.AdjustClientTime(new Hashtable { { "time", now + 100 } });
        // An offset of 100 s shows in unixTime, with one second of slack for a clock tick; the
        // next call sets the offset back to about zero.
        Assert.InRange(TimeManager.unixTime - now, 99, 101);
        TimeManager.AdjustClientTime(new Hashtable { { "time", now } });

        Assert.Equal(new DateTime(2015, 1, 5, 10, 20, 30, DateTimeKind.Utc), TimeManager.ConvertStrToDateTime("Mon, 05 Jan 2015 10:20:30 GMT"));

        Localization.language = "English";
        // 9,000,000 s is over 104 days; 90,000 s is one day and one hour, shown as "1 days"; 59 s
        // still shows "1 min".
        Assert.Equal("more than 99 days", TimeManager.GetNumberOfDateString(9000000));
        Assert.Equal("1 days", TimeManager.GetNumberOfDateString(90000));
        Assert.Equal("2 hours", TimeManager.GetNumberOfDateString(7200));
        Assert.Equal("1 min", TimeManager.GetNumberOfDateString(59));
        Localization.language = App.JP;
        Assert.Equal("2分", TimeManager.GetNumberOfDateString(120));
    }

    [Fact]
    public void ClassWriterRoundTripsPlayerData()
    {
        var saved = new PlayerData { _score = 12, _hiScore = 34, _hp = 5, _modelNo = 3 };
        saved.stageDatas.Add(new StageData(new StageDataBase(Row())) { airPollution = 42f });
        ClassWriter.SaveFile(saved, "PlayerData");
        var loaded = (PlayerData)ClassWriter.LoadFile(new PlayerData(), "PlayerData");
        Assert.Equal(34, loaded._hiScore);
        // The model number 3 is padded to three digits; the stage's master row is not saved, so it
        // is null after loading.
        Assert.Equal("003", loaded.fileModelNo);
        Assert.Equal(42f, loaded.stageDatas[0].airPollution);
        Assert.Null(loaded.stageDatas[0].master);
    }

    static List<string> Row()
    {
        string[] lines = File.ReadAllLines(Root + "/StreamingAssets/stageparam.csv");
        return new List<string>(lines[1].Split(','));
    }

    [Fact]
    public void StageAndBossRowsAndStageLookups()
    {
        var master = new StageDataBase(Row());
        Assert.Equal(1, master.world);
        Assert.Equal("Map1_1_Mid", master.mapSceneName[1]);
        Assert.Equal(new[] { 2, 2, 1, 1, 2, 2, 1, 1, 2, 2 }, master.mapPartsPollutionMinNo);
        Assert.Equal(new[] { 5, 3, 1 }, master.mapDownPollutionParam);
        Assert.False(master.locked);
        var boss = new BossDataBase(new List<string> { "7", "2", "300", "1.5", "3600" });
        Assert.Equal(1.5f, boss.levelStrengthening);
        Assert.Equal(3600, boss.bossReviveSec);

        BaseManager();
        var stage = new StageData(master);
        Profile.tempData.pollutionStage = (int)StageData.PollutionStage.MIDDLE;
        // MIDDLE picks the Mid parts array itself, the Mid scene and the second entry of {5, 3,
        // 1}.
        Assert.Same(master.mapPartsPollutionMidNo, stage.currentMapPartsNo);
        Assert.Equal("Map1_1_Mid", stage.mapSceneName);
        Assert.Equal(3, stage.mapDownPollution);
        Assert.Equal("100.0", stage.airPollutionText);

        Assert.False(stage.isBossAppear);
        // The boss appears once air pollution falls to 20, but not while its revival time is still
        // in the future.
        stage.airPollution = 20f;
        Assert.True(stage.isBossAppear);
        stage.bossRevivalRestTime = TimeManager.unixTime + 60;
        Assert.False(stage.isBossAppear);
        Assert.Same(stage, StageData.FindStageDataBase(new List<StageData> { stage }, 1, 1));
        Assert.Null(StageData.FindStageDataBase(new List<StageData> { stage }, 1, 2));
    }

    [Fact]
    public void ProfileKeepsSavedProgressWhenTheStagesAreReadAgain()
    {
        BaseManager();
        Assert.Equal((int)StageData.PollutionStage.MAX, Profile.tempData.pollutionStage);
        Profile.playerData.stageDatas[0].airPollution = 42f;
        ClassWriter.SaveFile(Profile.playerData, "PlayerData");

        Engine.Reset();
        BaseManager();
        Assert.Equal(2, Profile.playerData.stageDatas.Count);
        // After the save and an engine reset the stages are rebuilt from the CSV: the saved air
        // pollution of 42 is kept, the master row is attached again, and 42 gives the MIN stage
        // and its Min scene.
        Assert.Equal(42f, Profile.playStageData.airPollution);
        Assert.Equal("Stage1", Profile.playStageData.master.name);
        Assert.Equal((int)StageData.PollutionStage.MIN, Profile.tempData.pollutionStage);
        Assert.Equal("Map1_1_Min", Profile.playStageData.mapSceneName);
    }

    [Fact]
    public void SoundManagerAndAppTimeScale()
    {
        BaseManager();
        SoundManager.VolumeBGM(0.5f);
        SoundManager.PlayBGM("bgm_01");
        SoundManager.VolumeSE(0.25f);
        SoundManager.PlaySE("se_jump");
        SoundManager.PlaySE("no_such_se");
        // AudioSource.played records each sound as "clip@volume"; an unknown sound name records
        // nothing.
        Assert.Equal(new[] { "bgm_01@0.5", "se_jump@0.25" }, AudioSource.played);
        SoundManager.StopBGM();
        App.bgmPlay(new AudioClip("jingle"));
        // bgmPlay after StopBGM still uses the BGM volume of 0.5.
        Assert.Equal("jingle@0.5", AudioSource.played[2]);

        // Either pause flag gives time scale 0 after a step, and 1 comes back only once both are
        // cleared.
        App.pause(true);
        Engine.Step(1);
        Assert.Equal(0f, Time.timeScale);
        App.pause(false);
        App.pauseDebug(true);
        Engine.Step(1);
        Assert.Equal(0f, Time.timeScale);
        App.pauseDebug(false);
        Engine.Step(1);
        Assert.Equal(1f, Time.timeScale);
    }
}
