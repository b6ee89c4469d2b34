/*
 * Tests play the game by passing command strings to Host.Do and then reading the host's public
 * objects, CarRemote's static state and what was printed. GameObject.all, Input, CarRemote's
 * statics and SceneManager.lastLoaded are static and shared, so parallel runs are disabled. Each
 * constructor resets this state before it builds a new Host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh game through the host's scene and commands.</summary>
public class GameTests
{
    readonly Host host;

    /// <summary>
    /// xUnit uses this constructor, which builds the new car.
    /// </summary>
    public GameTests() : this(false)
    {
    }

    GameTests(bool old)
    {
        // Clearing must come before the Host is built. Otherwise earlier tests' objects would get
        // Start and Update, and Meet and Raycast could find them.
        GameObject.all.Clear();
        CarRemote.isDead = false;
        CarRemote.Score = 0;
        // Resetting Input means the first frame's key-downs are judged against no held keys.
        Input.Set(new KeyCode[0], new Touch[0]);
        host = new Host(old);
    }

    /// <summary>Runs the commands and returns what the scripts printed.</summary>
    string Play(params string[] commands)
    {
        // The console is swapped for a buffer so the scripts' prints can be returned, and the
        // finally block restores it even if a command throws.
        var printed = new StringWriter();
        var before = Console.Out;
        Console.SetOut(printed);
        try
        {
            foreach (var command in commands) host.Do(command);
        }
        finally
        {
            Console.SetOut(before);
        }
        return printed.ToString();
    }

    float X => host.car.transform.position.x;

    static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt(Vector3.Dot(a - b, a - b));

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ArrowsAndTouchesSteerTiltedAndStopAtTheEdges(bool old)
    {
        // A separate instance is built because the one xUnit made always uses the new car.
        var game = new GameTests(old);
        game.Play("left 20");
        Assert.True(game.X < 0);
        Assert.InRange(game.host.body.transform.eulerAngles.z, 180f, 359f);
        game.Play("right 300");
        Assert.Equal(4f, game.X);
        // Touches at x=100 and x=700 fall left and right of the 400 centre.
        game.Play("touch 100 300");
        Assert.Equal(-4f, game.X);
        game.Play("touch 700 300");
        Assert.Equal(4f, game.X);
    }

    [Fact]
    public void ACrashDoesNothingToTheOldCar()
    {
        var game = new GameTests(true);
        game.Play("car OtherCars", "left 20");
        Assert.False(CarRemote.isDead);
        Assert.True(game.X < 0);
    }

    [Fact]
    public void ACrashStopsTheRunAndTheCameraGlidesToTheDeadView()
    {
        Play("right 30");
        var at = host.car.transform.position;
        Assert.True(host.world.rotateSpeed > 5);
        Assert.Contains("çarpti", Play("car OtherCars"));
        Assert.True(CarRemote.isDead);
        Assert.Equal(at + new Vector3(0, 2, 3), GameObject.all.Single(o => o.name == "CrashParticle(Clone)").transform.position);
        Assert.Equal(5f, host.world.rotateSpeed);
        Play("left 120");
        Assert.Equal(at.x, X);
        Assert.True(Distance(host.camera.transform.position, new Vector3(12, 8, -10)) < 0.1f);
    }

    [Fact]
    public void TheCameraFollowsTheLivingCar()
    {
        Play("right 30", "wait 60");
        Assert.True(Distance(host.camera.transform.position, host.car.transform.position + new Vector3(0, 3, -6)) < 0.1f);
    }

    [Fact]
    public void EachGateAddsOneToTheShownScore()
    {
        Play("car AddScore", "car AddScore");
        Assert.Equal("2", host.score.text);
    }

    [Fact]
    public void ATapOnRestartOrRClearsTheRunAndEverySecondRestartShowsAnAd()
    {
        // The camera is near (12,8,-10) here. Tap (100,100) casts direction (-0.5,-0.33,1), and
        // Restart at (12,8,0) lies about 7.35 along it, about 5.1 units off the ray, so it misses
        // the radius-1 sphere. Tap (400,300) casts (0,0,1) and hits it.
        Play("car AddScore", "car OtherCars", "wait 60", "tap 100 100");
        Assert.True(CarRemote.isDead);
        Assert.DoesNotContain("ad shown", Play("tap 400 300"));
        Assert.False(CarRemote.isDead);
        Assert.Equal(0, CarRemote.Score);
        Assert.Contains("ad shown", Play("car OtherCars", "r"));
        Assert.False(CarRemote.isDead);
    }

    [Fact]
    public void TheWorldSpinsFasterWhileTheCarLivesAndSlowerPastTheFirstLimit()
    {
        Play("wait 60");
        Assert.Equal(6f, host.world.rotateSpeed, 0.01f);
        Assert.NotEqual(0f, host.world.transform.eulerAngles.x);
        // The speed is set directly so the frames run from values past the limits.
        host.world.rotateSpeed = 300;
        Play("wait 60");
        Assert.Equal(300.25f, host.world.rotateSpeed, 0.01f);
        host.world.rotateSpeed = 350;
        Play("wait 60");
        Assert.Equal(350f, host.world.rotateSpeed);
    }

    [Fact]
    public void ATrafficCarThroughTheLaneGetsANewLaneAndOthersStay()
    {
        var seen = new SortedSet<float>();
        // Two hundred draws are enough for every lane x to appear. Range(-5,10) means -5 through
        // 4, while y and z stay fixed.
        for (int i = 0; i < 200; i++)
        {
            Play("lane OtherCars");
            var at = host.traffic.transform.position;
            Assert.Equal((0f, 30f), (at.y, at.z));
            seen.Add(at.x);
        }
        Assert.Equal(Enumerable.Range(-5, 10).Select(x => (float)x), seen);
        var before = host.traffic.transform.position;
        // A contact with a tag other than OtherCars must leave Traffic where it was.
        Play("lane AddScore");
        Assert.Equal(before, host.traffic.transform.position);
    }

    [Fact]
    public void TheMenuLoadsTheSceneByBuildIndex()
    {
        Play("load 3");
        Assert.Equal(3, SceneManager.lastLoaded);
    }
}
