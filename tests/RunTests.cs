/*
 * Plays the Battle scene through GameTest.StartRun, which injects map part rows of three lane
 * cells (-1 empty) through the debug menu, then steers the player and waits on positions,
 * game-over state, labels, the save file and the log. Waits use RunUntil with a frame limit, so a
 * change in speeds or distances can make a test time out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Start-up, the run, the player's moves, obstacles, trash and game events.
public class RunTests : GameTest
{
    // Map part 1: one row, then empty rows so that its repeats come far apart.
    static string Part(string row)
    {
        // One row followed by ten empty ones, so the part's next copy of that row comes far behind
        // the first.
        return "[" + row + string.Concat(System.Linq.Enumerable.Repeat(", [-1, -1, -1]", 10)) + "]";
    }

    [Fact]
    public void StartUpLoadsDataAndReachesBattle()
    {
        Load("StartUp");
        RunUntil(() => UnityEngine.Object.FindObjectOfType<GameManager>() != null, 5);
        Assert.True(Profile.isLoad);
        Assert.Equal(10, ParamManager.param.upgradePrice2);
        Assert.Equal(2, Profile.playerData.stageDatas.Count);
        // A fresh profile is at the MAX pollution stage, so StartUp lands in the Max map.
        Assert.Equal("Map1_1_Max", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("StartButton"));
    }

    [Fact]
    public void RunGrowsScoreAndSpeedUpToMax()
    {
        StartRun();
        ParamManager.param.speedupScale = 0.5f;
        Run(2);
        App.pause(true);
        Engine.Step(2);
        double distance = Profile.tempData.distance;
        Assert.InRange(distance, 10, 30);
        Assert.Equal((int)(distance / 10), Profile.playerData._score);
        Assert.Equal(Profile.playerData._score.ToString(), Find<UILabel>("Score").text);
        // Score is distance / 10 truncated and top speed is 26 + 0.5 × distance; at 20 units that
        // gives score 2 and speed 36.
        Assert.Equal(26f + 0.5f * (float)distance, Ground.Instance.topSpeed, 3);

        App.pause(false);
        ParamManager.param.speedupScale = 10f;
        Run(0.1f);
        // At a scale of 10 the formula passes 60 at once, and both top speed and speed stop at 60.
        Assert.Equal(60f, Ground.Instance.topSpeed);
        Assert.Equal(60f, Ground.Instance.speed);
    }

    [Fact]
    public void JumpSlideAndLaneChangeComeBackToRunning()
    {
        StartRun();
        var player = Player.instance;
        var upDown = GameObject.Find("UpDown").transform;

        player.Jump();
        Run(0.5f);
        Assert.True(player.isJump);
        Assert.True(upDown.localPosition.y > 4f);
        // The jump is above 4 at 30 frames and back at 0 by 66; FlyLow holds -1 at one second and
        // is over by 2.5 s.
        Run(0.6f);
        Assert.False(player.isJump);
        Assert.Equal(0f, upDown.localPosition.y);

        player.FlyLow();
        Run(1f);
        Assert.Equal(-1f, upDown.localPosition.y);
        Run(1.5f);
        Assert.Equal(0f, upDown.localPosition.y);

        player.MoveLane(LaneType.Left, 0.125f, null);
        Run(0.3f);
        // With 0.125 the lane change to x -6 is done within 18 frames.
        Assert.Equal(LaneType.Left, player.laneType);
        Assert.Equal(-6f, player.transform.position.x);

        // At the edge the player bumps outwards and comes back.
        player.MoveLane(LaneType.Left, 0.125f, null);
        Run(0.1f);
        Assert.True(player.transform.position.x < -6.5f);
        Run(0.4f);
        Assert.Equal(-6f, player.transform.position.x);
    }

    [Fact]
    public void HeadOnCrashEndsTheRunSavesAndReportsTheBest()
    {
        StartRun(Part("[-1, 3, -1]"));
        // On the crash the Player object is removed, and the result screen follows within 3 s.
        RunUntil(() => GameManager.isGameOver == GameManager.GameOverType.Collision, 5);
        Assert.Null(GameObject.Find("Player"));
        RunUntil(() => GameObject.Find("Result") != null, 3);

        int score = Profile.playerData._score;
        Assert.True(score > 0);
        Assert.Equal(score.ToString(), Find<UILabel>("ScoreVal").text);
        Assert.Equal(score.ToString(), Find<UILabel>("BestVal").text);
        Assert.Equal(score, ((PlayerData)ClassWriter.LoadFile(new PlayerData(), "PlayerData"))._hiScore);
        // The best score is reported under best_score001, and the crash sound plays at volume 1.
        Assert.Contains("Ranking: report best_score001 = " + score, Log);
        Assert.Contains("se_Clash@1", AudioSource.played);
    }

    [Fact]
    public void JumpOverOrChangeLaneToAvoidObstacles()
    {
        StartRun(Part("[-1, 3, -1]"));
        var obstacle = FirstObstacle();
        RunUntil(() => obstacle.roadPos < 5f, 5);
        Player.instance.Jump();
        // A destroyed obstacle compares equal to null, which ends the wait; the next obstacle is
        // the row's repeat.
        RunUntil(() => obstacle == null, 5);

        obstacle = FirstObstacle();
        RunUntil(() => obstacle.roadPos < 8f, 8);
        Player.instance.MoveLane(LaneType.Right, 0.125f, null);
        RunUntil(() => obstacle == null, 5);
        Assert.Equal(GameManager.GameOverType.None, GameManager.isGameOver);
    }

    [Fact]
    public void LandingOnTopRidesTheObstacle()
    {
        StartRun(Part("[-1, 3, -1]"));
        var obstacle = FirstObstacle();
        var gravity = GameObject.Find("Gravity").transform;
        RunUntil(() => obstacle.roadPos < 8f, 5);
        Player.instance.Jump();
        // Jumping earlier, at 8 units, lands the player on top, raising Gravity above 0.9 until
        // the obstacle has passed.
        RunUntil(() => gravity.localPosition.y > 0.9f, 2);
        RunUntil(() => obstacle == null, 5);
        Run(0.5f);
        Assert.Equal(0f, gravity.localPosition.y);
        Assert.Equal(GameManager.GameOverType.None, GameManager.isGameOver);
    }

    [Fact]
    public void SideHitPushesThePlayerBack()
    {
        StartRun(Part("[3, -1, -1]"));
        var obstacle = FirstObstacle();
        // With the obstacle in the left lane beside the player, the player is pushed back and ends
        // in the centre lane at x 0.
        RunUntil(() => obstacle.roadPos < 1.5f, 5);
        Player.instance.MoveLane(LaneType.Left, 0.125f, null);
        Run(0.6f);
        Assert.Equal(LaneType.Center, Player.instance.laneType);
        Assert.Equal(0f, Player.instance.transform.position.x);
        Assert.Equal(GameManager.GameOverType.None, GameManager.isGameOver);
    }

    [Fact]
    public void TrashInTheLaneIsVacuumedForScoreAndHp()
    {
        StartRun("[[-1, 6, -1], [-1, 7, -1], [6, -1, 7]]");
        Run(7);
        App.pause(true);
        Engine.Step(2);
        Assert.Equal(5, Profile.tempData.kiraKira);
        Assert.Equal(5, Profile.tempData.hp);
        Assert.Equal(5, Profile.playerData._hp);
        // The trash here adds 50 to the score on top of distance / 10.
        Assert.Equal((int)(Profile.tempData.distance / 10) + 50, Profile.playerData._score);

        float power = Profile.tempData.vacuumPower;
        Assert.InRange(power, 90f, 95f);
        // Vacuum power drains to 90–95 over 7 s, and the gauge fill is power / 100.
        Assert.Equal(power / 100f, Find<UISprite>("VacuumGauge").fillAmount, 1);
    }

    [Fact]
    public void QueuedDamageEventsRunOneAfterTheOther()
    {
        Load("Battle");
        Run(0.5f);
        var manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        var ends = new List<int>();
        GameManager.RequestEvent("Damage", () => ends.Add(Time.frameCount));
        GameManager.RequestEvent("Damage", () => ends.Add(Time.frameCount));
        int start = Time.frameCount, most = 0;
        RunUntil(() =>
        {
            most = Math.Max(most, manager.GetComponents<StateGameEventDamage>().Length);
            return ends.Count == 2;
        }, 2);
        // At no stepped frame do two damage states exist at once; each event ends 14 to 18 frames
        // after the one before.
        Assert.Equal(1, most);
        Assert.InRange(ends[0] - start, 14, 18);
        Assert.InRange(ends[1] - ends[0], 14, 18);
        Engine.Step(1);
        // One step after the second end, the event no longer counts as invoked.
        Assert.False(GameManager.IsEventInvoked("Damage"));
    }
}
