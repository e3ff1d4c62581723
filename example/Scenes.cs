// The scenes' contents, built in code as the engine would load them from the scene files, with
// the inspector fields a scene sets; the art is blank placeholders. The tests reuse these builders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    static readonly float[] GEARS = { 10f, 20f, 30f, 40f };

    public static void Register()
    {
        Engine.Register((int)Levels.MAIN_MENU, MainMenu);
        Engine.Register((int)Levels.VEHICLE_SELECT, VehicleSelect);
        Engine.Register((int)Levels.GAME, Game);
    }

    public static void Click(string button)
    {
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent = null) => Make(name, parent).AddComponent<Text>();

    static void Translated(Dictionary.UIText uiText, Transform parent = null) =>
        Make("txt" + uiText, parent).AddComponent<TextTranslator>().uiText = uiText;

    static Button Button(string name, UnityAction onClick, Transform parent = null)
    {
        var button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static void MainMenu()
    {
        var menu = Make("MainMenu").AddComponent<MainMenuController>();
        var localizator = Make("Localizator").AddComponent<UILocalizator>();
        foreach (var lang in new[] { "ENG", "BRA", "RUS", "GER", "IND", "ESP" })
            Button("btn" + lang, () => localizator.OnSwitchLangClicked(lang));
        menu.money = Label("money");
        menu.highscore = Label("highscore");
        Translated(Dictionary.UIText.PLAY, Button("btnPlay", menu.OnPlayClicked).transform);
        Translated(Dictionary.UIText.TOP_PLAYERS, Button("btnLeaderboard", menu.OnLeaderboardClicked).transform);
        Translated(Dictionary.UIText.MORE_GAMES, Button("btnMoreGames", menu.OnMoreGamesClicked).transform);
        Translated(Dictionary.UIText.SETTINGS, Button("btnSettings", menu.OnSettingsClicked).transform);
        Translated(Dictionary.UIText.GIFTS, Button("btnGifts", () => menu.ShowGifts(true)).transform);
        Button("btnWeb", menu.OnWebClicked);
        menu.moreGamesBubble = Make("moreGamesBubble");
        menu.subscribeBubble = Make("subscribeBubble");

        menu.loadingDialog = Make("LoadingDialog").AddComponent<UILoadingDialog>();
        menu.loadingDialog.background = Make("loadingBackground", menu.loadingDialog.transform, false);
        menu.loadingDialog.text = Label("loadingText", menu.loadingDialog.background.transform);
        menu.loadingDialog.btnClose = Button("btnLoadingClose", null, menu.loadingDialog.background.transform);

        menu.ratingDialog = Make("RatingDialog", null, false).AddComponent<UIRatingDialog>();
        Translated(Dictionary.UIText.RATE_THE_GAME, menu.ratingDialog.transform);
        Button("btnRate", menu.ratingDialog.OnRateClicked, menu.ratingDialog.transform);
        Button("btnRatingClose", menu.ratingDialog.OnCloseClicked, menu.ratingDialog.transform);

        menu.settings = Make("Settings", null, false);
        menu.settings.AddComponent<CanvasGroup>();
        menu.musicToggle = Make("musicToggle", menu.settings.transform).AddComponent<Toggle>();
        Button("btnSettingsClose", menu.OnSettingsCloseClicked, menu.settings.transform);

        menu.gifts = Make("Gifts", null, false);
        Button("btnGiftsClose", () => menu.ShowGifts(false), menu.gifts.transform);
        Button("btnYoutube", () => menu.RewardYoutube(100), menu.gifts.transform);
        Button("btnSubscribe", () => menu.RewardSupscription(200), menu.gifts.transform);
        Button("btnFacebook", () => menu.RewardFacebook(50), menu.gifts.transform);

        menu.rewardClaimedDialog = Make("RewardDialog").AddComponent<UIDialog>();
        menu.rewardClaimedDialog.background = Make("rewardBackground", menu.rewardClaimedDialog.transform);
        menu.rewardClaimedDialog.message = Label("rewardMessage", menu.rewardClaimedDialog.background.transform);
        menu.rewardClaimedDialog.btnClose = Button("btnRewardClose", null, menu.rewardClaimedDialog.background.transform);
    }

    static void VehicleSelect()
    {
        var select = Make("VehicleSelect").AddComponent<VehicleSelectMenuController>();
        Button("btnVehicle0", () => select.OnVehicleSelected(0));
        Button("btnVehicle1", () => select.OnVehicleSelected(1));
    }

    static void Game()
    {
        var game = Make("GameController").AddComponent<GameController>();
        game.steeringMode = PlayerVehicleController.SteeringMode.KEYBOARD;
        game.lblCloseCalls = Label("lblCloseCalls");
        game.lblMoney = Label("lblMoney");
        game.lblCloseOvertakesMax = Label("lblCloseOvertakesMax");
        Button("btnPause", game.OnPauseClicked);
        game.gameLoading = Make("gameLoading", null, false);
        game.gameStartPanel = Make("gameStartPanel", null, false);
        Translated(Dictionary.UIText.TAP_TO_START, Button("btnTapToStart", game.OnGameStart, game.gameStartPanel.transform).transform);
        game.gamePausedPanel = Make("gamePausedPanel", null, false);
        Button("btnResume", game.OnResumeClicked, game.gamePausedPanel.transform);
        Button("btnPausedQuit", game.OnQuitClicked, game.gamePausedPanel.transform);
        game.gameFinishedPanel = Make("gameFinishedPanel", null, false);
        game.lblGameOverMoney = Label("lblGameOverMoney", game.gameFinishedPanel.transform);
        game.lblGameOverCloseCallsCount = Label("lblGameOverCloseCallsCount", game.gameFinishedPanel.transform);
        Button("btnRestart", game.OnRestartClicked, game.gameFinishedPanel.transform);
        Button("btnQuit", game.OnQuitClicked, game.gameFinishedPanel.transform);

        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        camera.transform.position = new Vector3(0, 3, -5);

        var terrain = Make("Terrain").AddComponent<TerrainController>();
        terrain.tiles = new Transform[3];
        for (int i = 0; i < terrain.tiles.Length; i++)
        {
            terrain.tiles[i] = Make("road" + i, terrain.transform).transform;
            terrain.tiles[i].position = new Vector3(0, 0, i * terrain.tileLength);
        }
        Make("Speedometer").AddComponent<SpeedometerController>();
        Make("TrafficGenerator").AddComponent<TrafficGenerator>().vehicles = new[] { TrafficPrefab() };

        var audio = Make("Audio").AddComponent<AudioController>();
        audio.engine = Source(audio, "engine");
        audio.skid = Source(audio, "skid");
        audio.crash = Source(audio, "crash");
        audio.crashEnemy = Source(audio, "crash_enemy");
        Make("Message").AddComponent<Text>().gameObject.AddComponent<MessageController>();
        Make("explosion").AddComponent<ParticleSystem>();

        var car = Player<PlayerCarController>("PlayerCar");
        Make("skidmark_R", car.transform).AddComponent<TrailRenderer>();
        Make("skidmark_L", car.transform).AddComponent<TrailRenderer>();
        Wheels(car.transform);
        car.gearRatio = GEARS;
        car.engineSound = new AudioClip { name = "engine_car" };
        car.roadXLimit = 5.77f;
        var cockpit = Player<PlayerInCarController>("PlayerInCar");
        Make("camera_position", cockpit.transform.FindChild("camera_track")).transform.localPosition = new Vector3(-0.4f, 1.1f, 0.2f);
        Make("steering_wheel", cockpit.transform);
        cockpit.gearRatio = GEARS;
        cockpit.engineSound = new AudioClip { name = "engine_cockpit" };
        game.playerVehiclePrefabs = new PlayerVehicleController[] { car, cockpit };
        Engine.MarkPrefab(car.gameObject);
        Engine.MarkPrefab(cockpit.gameObject);
    }

    static AudioSource Source(AudioController audio, string clip)
    {
        var source = audio.gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void Wheels(Transform car)
    {
        foreach (var wheel in new[] { "WFL", "WFR", "WBL", "WBR" }) Make(wheel, car);
    }

    static T Player<T>(string name) where T : PlayerVehicleController
    {
        var car = Make(name);
        car.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.4f, 4f);
        car.AddComponent<CollisionDetector>().boxCollider = car.GetComponent<BoxCollider>();
        car.AddComponent<CrashController>();
        car.AddComponent<Overtaker>();
        Make("headlights", car.transform).AddComponent<Light>();
        Make("camera_track", car.transform).transform.localPosition = new Vector3(0, 2.5f, -2f);
        return car.AddComponent<T>();
    }

    static TrafficVehicleController TrafficPrefab()
    {
        var car = Make("TrafficCar");
        var box = Make("collider", car.transform);
        box.tag = TrafficVehicleController.TAG;
        box.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.5f, 4.2f);
        box.AddComponent<Overtakee>();
        Wheels(car.transform);
        car.AddComponent<CollisionDetector>().boxCollider = box.GetComponent<BoxCollider>();
        car.AddComponent<CriminalController>().criminalMark = Make("criminal_mark", car.transform);
        var controller = car.AddComponent<TrafficVehicleController>();
        Engine.MarkPrefab(car);
        return controller;
    }
}
