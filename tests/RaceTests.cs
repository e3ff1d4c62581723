/*
 * Runs the race scene with real input, frames and time, checking the start panel, driving,
 * steering, cameras, road tiles, traffic and close overtakes. Started loads the race for the
 * chosen vehicle and taps start; unless traffic is asked for, the generator spawns nothing, so the
 * only other cars are those PlaceCar puts in a given lane and distance. Vehicle 0 is the third
 * person car and vehicle 1 the cockpit car, as the casts show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    [Fact]
    public void RaceWaitsAtTheStartPanelWithTimeFrozen()
    {
        // The saved count of 7 is shown as the best on the start panel.
        PrefsHelper.SetInt(GameController.PREFS_ENEMIES_DESTROYED, 7);

        Load(Levels.GAME);

        var game = Find<GameController>();
        Assert.True(game.gameStartPanel.activeSelf);
        Assert.False(game.gameLoading.activeSelf);
        // Time is frozen and the player is paused until the start tap.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("MAX: 7", game.lblCloseOvertakesMax.text);
        Assert.Contains("OnGameEntercallback", console.ToString());
        Assert.Equal(PlayerVehicleController.State.PAUSED, game.playerVehicleController.state);
    }

    [Fact]
    public void TapToStartResumesEveryControllerAndTimeRuns()
    {
        var game = Started();

        Assert.False(game.gameStartPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The tap resumes the traffic, terrain, player and camera together and starts the engine
        // sound.
        Assert.Equal(TrafficGenerator.State.RESUMED, game.trafficGenerator.state);
        Assert.Equal(TerrainController.State.RESUMED, game.terrainController.state);
        Assert.Equal(PlayerVehicleController.State.RESUMED, game.playerVehicleController.state);
        Assert.Equal(CameraController.State.RESUMED, game.cameraController.state);
        Assert.True(game.audioController.engine.isPlaying);
    }

    [Fact]
    public void ThirdPersonCarSpeedsUpEarnsBySteersToTheLimitAndIsFollowed()
    {
        var game = Started();
        var car = (PlayerCarController)game.playerVehicleController;
        Engine.Press(KeyCode.UpArrow);
        Engine.Run(15);

        Assert.True(car.currentSpeed > 30);
        Assert.True(car.currentDistance > 20);
        // Money is the whole distance divided by ten in integer math: 254.7 m gives (int)254 / 10
        // = 25, shown as "$25".
        Assert.Equal("$" + (int)car.currentDistance / 10, game.lblMoney.text);
        Assert.Equal("" + (int)car.currentSpeed, Find<SpeedometerController>().GetComponent<Text>().text);

        Engine.Press(KeyCode.RightArrow);
        Engine.Run(3);

        // Three seconds of steering right clamp the car exactly at roadXLimit.
        Assert.Equal(car.roadXLimit, car.transform.position.x);
        var track = car.transform.FindChild("camera_track");
        // The camera follows the camera_track at offsetZ behind it, to two decimal places.
        Assert.Equal(track.position.z - game.cameraController.offsetZ, game.cameraController.transform.position.z, 2);
        // The road tile left behind was moved ahead of the car.
        Assert.All(game.terrainController.tiles, tile => Assert.True(car.transform.position.z - tile.position.z <= game.terrainController.tileLength));
    }

    /// <summary>
    /// Both vehicles must brake the same way, so the test runs once for each.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void HoldingOnlyDownAfterUpSlowsTheCar(int vehicle)
    {
        var car = Started(vehicle).playerVehicleController;
        Engine.Press(KeyCode.UpArrow);
        Engine.Run(5);
        var speed = car.currentSpeed;
        Engine.Release(KeyCode.UpArrow);
        Engine.Press(KeyCode.DownArrow);
        Engine.Run(0.5f);

        Assert.True(car.currentSpeed < speed);
    }

    [Fact]
    public void CockpitCameraSitsAtItsPositionAndTheWheelTurns()
    {
        var game = Started(1);
        var car = (PlayerInCarController)game.playerVehicleController;
        var cameraPosition = car.transform.FindChild("camera_track").FindChild("camera_position");
        Engine.Press(KeyCode.UpArrow);
        Engine.Press(KeyCode.RightArrow);
        Engine.Run(0.2f);

        // In the cockpit, the camera is parented to camera_position and sits on it to three
        // decimal places.
        Assert.Same(cameraPosition, game.cameraController.transform.parent);
        Assert.Equal(0, (game.cameraController.transform.position - cameraPosition.position).magnitude, 3);
        // Steering right turns the wheel to a negative z rotation.
        Assert.True(car.steeringWheel.rotation.z < 0);
        Assert.True(car.currentDistance > 0);
    }

    [Fact]
    public void TrafficSpawnsAheadInTheLanesAndIsRemovedOnceBehind()
    {
        // The handler is added after the start tap, so only cars spawned while driving are
        // recorded.
        var game = Started(traffic: true);
        var player = game.playerVehicleController.transform;
        var spawned = new List<float>();
        game.trafficGenerator.OnVehicleInitialized += car =>
        {
            spawned.Add(car.transform.position.z - player.position.z);
            Assert.Contains(car.transform.position.x, TrafficGenerator.LANES);
        };
        Engine.Press(KeyCode.UpArrow);
        Engine.Run(30);

        Assert.True(spawned.Count > 10);
        // Each new car appears 30 to 50 units ahead of the player in one of the lanes, and no
        // active car is farther behind than backRemovingDistance.
        Assert.All(spawned, ahead => Assert.InRange(ahead, 30f, 50f));
        Assert.All(game.trafficGenerator.vehiclesPool.Where(car => car.gameObject.activeSelf),
            car => Assert.True(player.position.z - car.transform.position.z <= game.trafficGenerator.backRemovingDistance));
    }

    [Fact]
    public void CloseOvertakeCountsOncePaysBySpeedOnlyAtSpeed()
    {
        var game = Started();
        var message = Find<MessageController>().GetComponent<Text>();
        // A car at 15 speed passing one moving at 2 ends more than 4 units ahead of it, yet no
        // close call is counted.
        var slow = PlaceCar(2, TrafficGenerator.LANES[2], 6, 2);
        game.playerVehicleController.currentSpeed = 15;
        Engine.Run(2);
        Assert.True(slow.transform.position.z < game.playerVehicleController.transform.position.z - 4);
        Assert.Equal(" 0", game.lblCloseCalls.text);

        // At 25 speed, passing a car placed 6 ahead counts one close call.
        PlaceCar(2, TrafficGenerator.LANES[2], 6, 10);
        game.playerVehicleController.currentSpeed = 25;
        Engine.Run(1);

        Assert.Equal(" 1", game.lblCloseCalls.text);
        // The pay is read from the message after its first two characters; at speeds from 23 to 25
        // times 1.2 it falls between 27 and 30.
        int paid = int.Parse(message.text.Substring(2));
        Assert.InRange(paid, (int)(23 * 1.2f), (int)(25 * 1.2f));
        // The pay is added on top of the distance money.
        Assert.Equal("$" + ((int)game.playerVehicleController.currentDistance / 10 + paid), game.lblMoney.text);
        Engine.Run(1.5f);
        // The same car passed further on does not count again.
        Assert.Equal(" 1", game.lblCloseCalls.text);
    }
}
