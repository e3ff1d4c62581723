/*
 * Each test starts a game scene with the SceneTest helpers, steps it frame by frame through
 * Engine, and checks labels, player and traffic states, audio clips, prefs and console output
 * after crashes, pausing, restarts and heavy traffic.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CrashTests : SceneTest
{
    [Fact]
    public void CriminalCrashPaysAndGoesOnOrdinaryCrashEndsTheRunAfterASecond()
    {
        var game = Started();
        var player = game.playerVehicleController;
        var audio = game.audioController;
        player.currentSpeed = 20;
        var criminal = PlaceCar(1, 0, 8, 10, criminal: true);
        // Waits up to 3 seconds for the hit to switch the criminal car off, then runs one more
        // frame before reading the labels.
        RunUntil(() => !criminal.gameObject.activeSelf, 3);
        Engine.Frame();

        Assert.Equal(" 1", game.lblCloseCalls.text);
        int paid = int.Parse(Find<MessageController>().GetComponent<UnityEngine.UI.Text>().text.Substring(2));
        // Accepts 22 to 24, the truncated values of 1.2 times 19 and of 1.2 times 20, so the speed
        // may drop a little before the hit.
        Assert.InRange(paid, (int)(19 * 1.2f), (int)(20 * 1.2f));
        // Money is the distance divided by 10 and truncated, plus the payout.
        Assert.Equal("$" + ((int)player.currentDistance / 10 + paid), game.lblMoney.text);
        Assert.Equal(PlayerVehicleController.State.RESUMED, player.state);
        Assert.Same(audio.crashEnemy.clip, audio.crashEnemy.lastPlayed);
        Assert.Null(audio.crash.lastPlayed);
        Assert.True(Find<ParticleSystem>().isEmitting);

        var ordinary = PlaceCar(1, 0, 8, 10);
        // A second, ordinary car in the same place ends the run, and that car stays active.
        RunUntil(() => player.state == PlayerVehicleController.State.DESTROYED, 3);
        Assert.Same(audio.crash.clip, audio.crash.lastPlayed);
        Assert.True(ordinary.gameObject.activeSelf);
        // The panel must still be hidden after 0.9 seconds and shown by 1.1, so it appears about
        // one second after the crash.
        Engine.Run(0.9f);
        Assert.False(game.gameFinishedPanel.activeSelf);
        Engine.Run(0.2f);

        Assert.True(game.gameFinishedPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("1", game.lblGameOverCloseCallsCount.text);
        Assert.Equal("Earned: " + game.lblMoney.text, game.lblGameOverMoney.text);
        // The earned money is also stored through PrefsHelper, and the destroyed criminal car
        // counts toward the stored total.
        Assert.Equal(int.Parse(game.lblMoney.text.Substring(1)), PrefsHelper.GetMoney());
        Assert.Equal(1, PrefsHelper.GetInt(GameController.PREFS_ENEMIES_DESTROYED, 0));
    }

    [Fact]
    public void EscapeAndTheButtonsPauseAndResume()
    {
        var game = Started();
        // The press takes effect only once a frame runs.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();

        Assert.True(game.gamePausedPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(TrafficGenerator.State.PAUSED, game.trafficGenerator.state);
        Assert.Equal(PlayerVehicleController.State.PAUSED, game.playerVehicleController.state);
        Assert.False(game.audioController.engine.isPlaying);

        Scenes.Click("btnResume");
        Assert.False(game.gamePausedPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(PlayerVehicleController.State.RESUMED, game.playerVehicleController.state);

        Scenes.Click("btnPause");
        Assert.True(game.gamePausedPanel.activeSelf);
        Assert.Equal(CameraController.State.PAUSED, game.cameraController.state);
    }

    [Fact]
    public void EscapeAtTheStartOrGameOverPanelDoesNotPause()
    {
        Load(Levels.GAME);
        var game = Find<GameController>();
        Find<TrafficGenerator>().maxActiveVehicles = 0;
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(game.gamePausedPanel.activeSelf);

        // Escape is released so that the press after the crash counts as a new key-down.
        Engine.Release(KeyCode.Escape);
        Scenes.Click("btnTapToStart");
        Crash(game);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(game.gamePausedPanel.activeSelf);
    }

    static void Crash(GameController game)
    {
        // Puts a car in the player's path and drives into it at speed 20, waiting up to 4 seconds
        // for the game-over panel.
        PlaceCar(1, 0, 8, 10);
        game.playerVehicleController.currentSpeed = 20;
        RunUntil(() => game.gameFinishedPanel.activeSelf, 4);
    }

    [Fact]
    public void QuitAfterTheFirstCrashTakesTheExitRestartReloadsTheSecondTakesTheBreak()
    {
        Crash(Started());
        Scenes.Click("btnQuit");
        // Quitting after the first crash writes the exit callback to the console, and the main
        // menu is there after one more frame.
        Assert.Contains("OnGameExitCallback", console.ToString());
        Engine.Frame();
        Assert.NotNull(Find<MainMenuController>());

        var game = Started();
        Crash(game);
        // There is no break callback after this crash; it is expected only after the crash in the
        // restarted scene.
        Assert.DoesNotContain("OnGameBreakCallback", console.ToString());
        Scenes.Click("btnRestart");
        Engine.Frame();
        var restarted = Find<GameController>();
        Assert.NotSame(game, restarted);
        Assert.True(restarted.gameStartPanel.activeSelf);
        // Traffic is turned off again in the restarted scene before it starts.
        restarted.trafficGenerator.maxActiveVehicles = 0;
        Scenes.Click("btnTapToStart");
        Crash(restarted);

        Assert.Equal(2, GameController.CRASH_COUNT);
        Assert.Contains("OnGameBreakCallback", console.ToString());
        Assert.True(restarted.gameFinishedPanel.activeSelf);
    }

    [Fact]
    public void TesterPlacesCarsInTheirLanes()
    {
        Started();
        var pool = Find<TrafficGenerator>().vehiclesPool;
        var tester = new GameObject("tester").AddComponent<Tester>();
        tester.targetVehicles = new[] { pool[0], pool[1] };
        tester.laneIndexes = new[] { 0, 3 };
        // One frame is enough for the Tester to move each car to the x of its lane.
        Engine.Frame();

        Assert.Equal(TrafficGenerator.LANES[0], pool[0].transform.position.x);
        Assert.Equal(TrafficGenerator.LANES[3], pool[1].transform.position.x);
    }

    [Fact]
    public void BlockedCarChangesLaneAndEndsOnTheLaneCentre()
    {
        Started();
        // Each outer lane gets two cars close together, so the nearer one is blocked and must
        // change one lane inward.
        var left = PlaceCar(3, TrafficGenerator.LANES[3], 10, 10);
        PlaceCar(3, TrafficGenerator.LANES[3], 15, 12);
        var right = PlaceCar(0, TrafficGenerator.LANES[0], 30, 10);
        PlaceCar(0, TrafficGenerator.LANES[0], 35, 12);
        Engine.Run(2);

        Assert.True(left.gameObject.activeSelf && right.gameObject.activeSelf);
        Assert.Equal(TrafficVehicleController.State.NORMAL, left.state);
        // After two seconds each moved car sits on the centre of the next lane inward, to four
        // decimal places.
        Assert.Equal(TrafficGenerator.LANES[2], left.transform.position.x, 4);
        Assert.Equal(TrafficGenerator.LANES[1], right.transform.position.x, 4);
    }

    [Fact]
    public void ActiveTrafficNeverExceedsTheMaximumAndEverySlotIsUsed()
    {
        var game = Started(traffic: true);
        var generator = game.trafficGenerator;
        var used = new System.Collections.Generic.HashSet<TrafficVehicleController>();
        generator.OnVehicleInitialized += car => used.Add(car);
        // Holds UpArrow through 3600 frames and checks after each one that no more cars are active
        // than maxActiveVehicles allows.
        Engine.Press(KeyCode.UpArrow);
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            Engine.Frame();
            Assert.InRange(generator.vehiclesPool.Count(car => car.gameObject.activeSelf), 0, generator.maxActiveVehicles);
        }
        Assert.Contains(generator.vehiclesPool.Last(), used);
    }
}
