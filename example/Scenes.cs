// The engine's part: the game's scenes built in code, each with only the objects its scripts look
// up by name or tag or hold in public fields. The example plays them; the tests share them.
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order of adding gives the build indices, MainMenu 0 through Level2 4, which LoadLevel by
    /// index uses; Level1 and Level2 share one builder, so both scenes hold the same objects.
    /// </summary>
    public static void AddAll()
    {
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("LevelSelection", LevelSelection);
        Host.AddScene("BusSelection", BusSelection);
        Host.AddScene("Level1", Level);
        Host.AddScene("Level2", Level);
    }

    /// <summary>
    /// The object joins the scene as soon as it is made, and setting the parent also lists it among
    /// the parent's children, so activeInHierarchy and Find follow the parent.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Deactivated before any behaviour can wake, so behaviours added to it later get Awake and
    /// OnEnable only when something calls SetActive(true).
    /// </summary>
    public static GameObject Hidden(string name, GameObject parent = null)
    {
        var go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// The object stays active and findable; only the Image component is switched off.
    /// </summary>
    public static Image HiddenImage(string name, GameObject parent = null)
    {
        var image = Add<Image>(name, parent);
        image.enabled = false;
        return image;
    }

    /// <summary>
    /// Loading a scene removes every root object, so each builder makes these again.
    /// </summary>
    static void Common()
    {
        Add<AudioSource>("buttonclick");
        Add<GoogleMobileAdsDemoScript>("GoogleAds");
    }

    static void MainMenu()
    {
        Common();
        var menu = Add<MainMenuScriptNew>("MainMenu");
        menu.MainMenuButtons = Obj("MainMenuButtons");
        menu.RateUsDialog = Obj("RateUsDialog");
        menu.ExitDialog = Obj("ExitDialog");
    }

    /// <summary>
    /// Builds Lock1 to Lock10 under Locks and Level1 to Level10, each with hidden Star1 to Star3;
    /// the star names repeat, so Find("Star1") gives the one under Level1, the first made.
    /// </summary>
    static void LevelSelection()
    {
        Common();
        HiddenImage("Loading");
        var locks = Obj("Locks");
        for (int i = 1; i <= 10; i++)
        {
            Obj("Lock" + i, locks);
            var level = Obj("Level" + i);
            for (int star = 1; star <= 3; star++) HiddenImage("Star" + star, level);
        }
        var selection = Add<LevelSelectionScript>("LevelSelection");
        selection.levelLoadDialog = Obj("LevelLoadDialog");
        selection.levelbackground = Obj("LevelBackground");
    }

    static void BusSelection()
    {
        Common();
        HiddenImage("Loading");
        var selection = Add<BusSelectionScriptNew>("BusSelection");
        selection.cashText = Add<Text>("Cash");
        selection.BuyButton = Hidden("Buy");
        selection.Locked = Hidden("locked");
        selection.busPrices = new[] { 1000, 2000, 3000 };
        selection.BusPriceText = Add<Text>("BusPrice");
        selection.BuyDialog = Hidden("BuyDialog");
        selection.NotEnoughCashDialog = Hidden("NotEnoughCashDialog");
        selection.leftButton = Obj("Left");
        selection.rightButton = Obj("Right");
        selection.VideoButton = Obj("Video");
        selection.Bus5 = Obj("BusModel1");
        selection.Bus6 = Obj("BusModel2");
        selection.Bus7 = Obj("BusModel3");
        selection.Bus8 = Obj("BusModel4");
        selection.unlockAll = Obj("unlockall");
    }

    static void Level()
    {
        Common();
        HiddenImage("failedimage");
        HiddenImage("completeimg");
        Add<Text>("LevelCompleteText").enabled = false;
        Add<AudioSource>("LevelFailsound");
        Add<AudioSource>("LevelCompleteSound");
        // Tagged MainCamera so that Camera.main, which wants an enabled camera with that tag,
        // finds this one.
        var camera = Obj("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<VehicleCameraController>();
        camera.AddComponent<CamSmoothFollow>();

        var game = Add<GameplayScript>("Gameplay");
        // The time trial sits on the same object as the gameplay script, with 120 seconds for the
        // level.
        game.gameObject.AddComponent<TimeTrialScript>().leveltime = 120;
        game.GameButtons = new[] { Obj("Steering"), Obj("Pedals"), Obj("Arrows") };
        game.TimeText = Add<Text>("TimeText");
        game.RewardText = Add<Text>("RewardText");
        game.GameCompleteDialog = Hidden("GameCompleteDialog");
        // Dialog scripts go on hidden dialogs, so their Awake and OnEnable run only when the
        // dialog is shown.
        game.GameCompleteDialog.AddComponent<GameCompleteScript>();
        game.GameFailDialog = Hidden("GameFailDialog");
        game.GameFailDialog.AddComponent<GameFailScript>();
        game.pleaseWaitimg = Hidden("PleaseWait");
        game.pausedialouge = Hidden("PauseDialog");
        // Showing the pause dialog sets PauseMenuScript.isGamePaused through OnEnable, and hiding
        // it clears it through OnDisable.
        game.pausedialouge.AddComponent<PauseMenuScript>();
        game.nitrobuttonsound = Add<AudioSource>("NitroSound");
        Add<ObjectiveDialogScript>("Objective").ObjectiveDialog = Obj("ObjectiveDialog");

        var cars = Obj("Cars");
        game.cars = new GameObject[4];
        // Four buses, Bus1 to Bus4, all tagged Player and each with its own health bar, particles
        // and nitro bar; they are hidden here, so FindWithTag("Player") finds none until one is
        // activated.
        for (int i = 0; i < 4; i++)
        {
            var bus = game.cars[i] = Obj("Bus" + (i + 1), cars, "Player");
            bus.AddComponent<Rigidbody>();
            bus.AddComponent<Collider>();
            bus.AddComponent<AudioSource>();
            bus.AddComponent<VehicleStandardInput>();
            var checkPoints = bus.AddComponent<CheckPointScript>();
            checkPoints.healthBar = Add<Image>("HealthBar", bus);
            checkPoints.particles = Hidden("Particles", bus);
            checkPoints.coinCollection = new AudioClip();
            var nitro = bus.AddComponent<VehicleNitro>();
            nitro.nitrobar = Add<Image>("NitroBar", bus);
            nitro.startLook = 60;
            nitro.EndLook = 80;
            bus.SetActive(false);
        }

        Obj("Coin", null, "Coin").AddComponent<Collider>();
        var checkpoints = Obj("Checkpoints");
        // Three checkpoints, each holding a child Gate tagged checkpoint; only Checkpoint1 starts
        // active, so Find("Gate") gives its gate until another checkpoint is shown.
        for (int i = 1; i <= 3; i++)
        {
            var checkpoint = Obj("Checkpoint" + i, checkpoints);
            Obj("Gate", checkpoint, "checkpoint").AddComponent<Collider>();
            checkpoint.SetActive(i == 1);
        }
        Obj("StuntFinish", null, "stuntfinalposition").AddComponent<Collider>();
    }
}
