/*
 * Runs one race scene. On start it freezes time and spawns the chosen vehicle prefab, then
 * connects it to the camera, terrain, speedometer and traffic generator and subscribes to its
 * overtake event. Native callbacks (OnGameEnterCallback, OnGameBreakCallback, OnGameExitCallback)
 * hide the loading overlay and carry the flow forward, so each native call must be answered by its
 * callback before play goes on. Each frame, money is recomputed from distance plus overtake
 * earnings and the labels are refreshed. Start, pause, resume and finish each set the same four
 * components' state together with the audio and Time.timeScale, and the finish path saves money
 * and the best count through PrefsHelper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Preferences key for the best count in a single race; MainMenuController reads the same key
    /// to submit the leaderboard score.
    /// </summary>
    public const string PREFS_ENEMIES_DESTROYED = "prefs_close_overtakes";
    [HideInInspector]
    public TerrainController terrainController;
    [HideInInspector]
    public PlayerVehicleController playerVehicleController;
    [HideInInspector]
    public CameraController cameraController;
    [HideInInspector]
    public SpeedometerController speedometer;
    [HideInInspector]
    public TrafficGenerator trafficGenerator;
    [HideInInspector]
    public AudioController audioController;
    [HideInInspector]
    public MessageController messageController;
    public Text lblCloseCalls;
    public Text lblMoney;
    public Text lblGameOverMoney;
    public Text lblGameOverCloseCallsCount;
    public Text lblCloseOvertakesMax;
    public GameObject gameLoading;
    public GameObject gameStartPanel;
    public GameObject gamePausedPanel;
    public GameObject gameFinishedPanel;
    public PlayerVehicleController.SteeringMode steeringMode = PlayerVehicleController.SteeringMode.ACCELEROMETER;
    public bool test;
    public int testVehicleIndex;
    public PlayerVehicleController[] playerVehiclePrefabs;
    /// <summary>
    /// Static, so it survives the scene reload in OnRestartClicked. It counts finished races,
    /// MainMenuController.Start sets it back to zero, and its parity decides whether the native
    /// calls run on finish and on quit.
    /// </summary>
    public static int CRASH_COUNT = 0;

    private int totalMoney;
    private int distanceMoney;
    private int enemiesDestroyedMoney;
    private int destroyedEnemies;

    /// <summary>
    /// Finds the scene's single components in Awake, before any Start runs, so Start here can
    /// connect them to the spawned vehicle.
    /// </summary>
    private void Awake()
    {
        cameraController = FindObjectOfType<CameraController>();
        terrainController = FindObjectOfType<TerrainController>();
        speedometer = FindObjectOfType<SpeedometerController>();
        trafficGenerator = FindObjectOfType<TrafficGenerator>();
        audioController = FindObjectOfType<AudioController>();
        messageController = FindObjectOfType<MessageController>();
    }

    private void Start()
    {
        // Time stays frozen until OnGameStart sets timeScale back to 1, so nothing moves during
        // loading or while the start panel is shown.
        Time.timeScale = 0;

        // close overtake max
        lblCloseOvertakesMax.text = "MAX: " + PrefsHelper.GetInt(PREFS_ENEMIES_DESTROYED, 0);

        NativeHandler.EnableTestMode(gameObject);
        // In test mode the Inspector index replaces the one chosen in the vehicle select menu.
        if (test)
        {
            VehicleSelectMenuController.SELECTED_VEHICLE_INDEX = testVehicleIndex;
        }
        // The static index selects the prefab and must lie within the bounds of
        // playerVehiclePrefabs.
        playerVehicleController = Instantiate(playerVehiclePrefabs[VehicleSelectMenuController.SELECTED_VEHICLE_INDEX]);
        playerVehicleController.steeringMode = steeringMode;
        playerVehicleController.SetupCamera(cameraController);
        terrainController.trackerTransform = playerVehicleController.transform;
        playerVehicleController.speedometer = speedometer;
        trafficGenerator.playerTransform = playerVehicleController.transform;
        // The prefab must carry an Overtaker component; its event is what drives OnOvertakeDone.
        playerVehicleController.GetComponent<Overtaker>().onOvertakeDone += OnOvertakeDone;

        gameLoading.SetActive(true);
        // Only the first entry after the main menu (CRASH_COUNT 0) goes through the native enter
        // call, which must later answer through OnGameEnterCallback; entries after a finished race
        // go straight to the callback.
        if (CRASH_COUNT < 1)
        {
            NativeHandler.OnGameEnter();
        }
        else
        {
            OnGameEnterCallback();
        }
    }

    /// <summary>
    /// Reached from native code, or directly from Start. It hides the loading overlay and moves on
    /// to the start panel.
    /// </summary>
    public void OnGameEnterCallback()
    {
        Log.i("OnGameEntercallback");
        gameLoading.SetActive(false);
        OnGameReady();
    }

    private void Update()
    {
        // Escape pauses a running race and skips the money and label refresh for this frame.
        if (Input.GetKeyDown(KeyCode.Escape) && playerVehicleController.state == PlayerVehicleController.State.RESUMED)
        {
            OnPauseClicked();
            return;
        }
        UpdateMoney();
        UpdateUI();
    }

    private void UpdateMoney()
    {
        // The distance is cast to int before dividing, so each 10 whole units earn $1: a distance
        // of 257.9 becomes 257, then 25.
        distanceMoney = (int)playerVehicleController.currentDistance / 10;
        // Overtake earnings build up in their own field and are added back every frame, so
        // totalMoney is always derived and never stored on its own.
        totalMoney = distanceMoney + enemiesDestroyedMoney;
    }

    private void UpdateUI()
    {
        lblCloseCalls.text = " " + destroyedEnemies;
        lblMoney.text = "$" + (totalMoney);
    }

    /// <summary>
    /// Freezes every moving component and shows the start panel; the race begins only when
    /// OnGameStart is called.
    /// </summary>
    public void OnGameReady()
    {
        trafficGenerator.state = TrafficGenerator.State.PAUSED;
        terrainController.state = TerrainController.State.PAUSED;
        playerVehicleController.state = PlayerVehicleController.State.PAUSED;
        cameraController.state = CameraController.State.PAUSED;
        audioController.Pause();

        gameStartPanel.SetActive(true);
    }

    public void OnGameStart()
    {
        trafficGenerator.state = TrafficGenerator.State.RESUMED;
        terrainController.state = TerrainController.State.RESUMED;
        playerVehicleController.state = PlayerVehicleController.State.RESUMED;
        cameraController.state = CameraController.State.RESUMED;
        audioController.Resume();

        gameStartPanel.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, and timeScale is still 1 here, so the crash keeps
    /// playing for one second before OnGameFinished freezes everything.
    /// </summary>
    public void OnGameOver()
    {
        Log.i("player destroyed");
        StartCoroutine(FinishGame());
    }

    IEnumerator FinishGame()
    {
        yield return new WaitForSeconds(1.0f);
        OnGameFinished();
    }

    public void OnGameFinished()
    {
        // Incremented first, so the parity check below already counts this race.
        CRASH_COUNT++;

        trafficGenerator.state = TrafficGenerator.State.PAUSED;
        terrainController.state = TerrainController.State.PAUSED;
        playerVehicleController.state = PlayerVehicleController.State.PAUSED;
        cameraController.state = CameraController.State.PAUSED;
        audioController.Pause();
        Time.timeScale = 0;

        lblGameOverMoney.text = UILocalizator.DICTIONARY.GetString(Dictionary.UIText.MONEY_EARNED) + ": $" + totalMoney;
        lblGameOverCloseCallsCount.text = string.Empty + destroyedEnemies;
        // Money is saved and the best count is checked before the panel choice, so both happen on
        // every finish, whichever branch follows.
        PrefsHelper.AddMoney(totalMoney);
        // Only a higher count replaces the stored best.
        if (PrefsHelper.GetInt(PREFS_ENEMIES_DESTROYED, 0) < destroyedEnemies)
        {
            PrefsHelper.SetInt(PREFS_ENEMIES_DESTROYED, destroyedEnemies);
        }

        // On even counts (2, 4, ...) the finished panel waits for the native break to answer
        // through OnGameBreakCallback; on odd counts it appears at once.
        if (CRASH_COUNT % 2 == 0)
        {
            gameLoading.SetActive(true);
            NativeHandler.OnGameBreak();
        }
        else
        {
            gameFinishedPanel.SetActive(true);
        }
    }

    public void OnGameBreakCallback()
    {
        Log.i("OnGameBreakCallback");
        gameLoading.SetActive(false);
        gameFinishedPanel.SetActive(true);
    }

    public void OnPauseClicked()
    {
        trafficGenerator.state = TrafficGenerator.State.PAUSED;
        terrainController.state = TerrainController.State.PAUSED;
        playerVehicleController.state = PlayerVehicleController.State.PAUSED;
        cameraController.state = CameraController.State.PAUSED;

        audioController.Pause();
        gamePausedPanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void OnResumeClicked()
    {
        trafficGenerator.state = TrafficGenerator.State.RESUMED;
        terrainController.state = TerrainController.State.RESUMED;
        playerVehicleController.state = PlayerVehicleController.State.RESUMED;
        cameraController.state = CameraController.State.RESUMED;
        audioController.Resume();

        gamePausedPanel.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Reloads this scene. The static CRASH_COUNT carries over, so Start skips the native enter
    /// call when it is above zero.
    /// </summary>
    public void OnRestartClicked()
    {
        SceneManager.LoadScene((int)Levels.GAME);
    }

    public void OnQuitClicked()
    {
        // Pause and finish panels leave timeScale at 0, so time is restored before leaving.
        Time.timeScale = 1;

        // Odd counts (1, 3, ...) go through the native exit call, whose OnGameExitCallback then
        // loads the menu; even counts load the menu directly.
        if (CRASH_COUNT % 2 == 1)
        {
            gameLoading.SetActive(true);
            NativeHandler.OnGameExit();
        }
        else
        {
            SceneManager.LoadScene((int)Levels.MAIN_MENU);
        }
    }

    public void OnGameExitCallback()
    {
        Log.i("OnGameExitCallback");
        gameLoading.SetActive(false);
        SceneManager.LoadScene((int)Levels.MAIN_MENU);
    }

    public void OnOvertakeDone()
    {
        Log.i("overtake done");
        destroyedEnemies++;
        // Each overtake pays 1.2 times the current speed, truncated: at speed 25 that gives
        // (int)30.0, so $30. It shares the counter and the money total with OnEnemyDestroyed.
        int money = (int)(playerVehicleController.currentSpeed * 1.2f);
        enemiesDestroyedMoney += money;
        messageController.ShowMessage("+$" + money);
    }

    public void OnEnemyDestroyed()
    {
        Log.i("enemy crashed. adding points...");
        destroyedEnemies++;
        int money = (int)(playerVehicleController.currentSpeed * 1.2f);
        enemiesDestroyedMoney += money;
        messageController.ShowMessage("+$" + money);
        // Needs a CrashController on the player vehicle; that component is reset after every enemy
        // crash.
        playerVehicleController.GetComponent<CrashController>().Reset();
    }
}
