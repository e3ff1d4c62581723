// The start: does the engine's part. It builds the scenes, runs fixed 1/60 s frames with a fixed
// random seed, and plays one race the way a player would, printing the HUD once a second.
using System;
using UnityEngine;

public static class Program
{
    const int FPS = 60;

    public static int Main()
    {
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Engine.LoadScene((int)Levels.MAIN_MENU);
        Engine.Frame();
        Scenes.Click("btnPlay");
        Engine.Run(0.5f);
        Scenes.Click("btnVehicle0");
        Engine.Run(0.5f);

        var game = UnityEngine.Object.FindObjectOfType<GameController>();
        var speed = UnityEngine.Object.FindObjectOfType<SpeedometerController>().GetComponent<UnityEngine.UI.Text>();
        Scenes.Click("btnTapToStart");
        Engine.Press(KeyCode.UpArrow);
        for (int frame = 1; frame <= 120 * FPS; frame++)
        {
            // After 40 s the player steers right into the traffic until a crash ends the run.
            if (frame == 40 * FPS)
            {
                Console.WriteLine("steering right");
                Engine.Press(KeyCode.RightArrow);
            }
            Engine.Frame();
            if (frame % FPS == 0)
            {
                Console.WriteLine($"{frame / FPS,3} s  money {game.lblMoney.text}  close calls{game.lblCloseCalls.text}  speed {speed.text}");
            }
            if (game.gameFinishedPanel.activeSelf)
            {
                Console.WriteLine("finished: " + game.lblGameOverMoney.text + ", close overtakes " + game.lblGameOverCloseCallsCount.text);
                return 0;
            }
        }
        Console.WriteLine("time limit reached before the run ended");
        return 1;
    }
}
