/*
 * Builds the game's content in code. MakePrefabs creates the explosion, five player cars, the
 * enemy car, the missile, the rocket, the coin and the fuel can, and registers each with
 * PlayerLoop.Prefab. Each scene method makes that scene's camera, manager scripts, labels,
 * buttons, toggles, sliders and pointer handlers, and wires them into the managers' fields and
 * methods. The prefab fields and the colors array are shared state: MakePrefabs must run before
 * any builder, because Garage, UpgradeScreen and Run read Cars and the other prefabs. EdgeLayer
 * links the Main scene's edges to the NotToHit masks of the pickups and the speed pad.
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The prefabs and the seven scenes, with the objects, values and wiring the scripts expect.</summary>
public static partial class Game
{
    /// <summary>
    /// The layer of the Main scene's edge triggers. Masks built from it, 1 &lt;&lt; 8 = 256, select
    /// that layer alone.
    /// </summary>
    const int EdgeLayer = 8;
    /// <summary>
    /// Index i holds Car(i+1). The garage panels, the upgrade panels and GameManager.Player all
    /// read this same array.
    /// </summary>
    public static GameObject[] Cars;
    public static GameObject EnemyCar, Missile, Rocket, Explosion, Coin, FuelCan;
    /// <summary>
    /// Three sprites named red, blue and green. Body shows colors[0] on every body, and each garage
    /// ColorScript gets the whole array.
    /// </summary>
    static Sprite[] colors;

    static void MakePrefabs()
    {
        colors = new[] { "red", "blue", "green" }.Select(n => new Sprite { name = n }).ToArray();
        Explosion = Obj("Explosion");
        // The explosion's only state, Boom, lasts 1 second. As the first state added, it becomes
        // the current one.
        Explosion.AddComponent<Animator>().AddState("Boom", 1);
        Explosion.AddComponent<SpriteRenderer>();
        // The explosion is registered before the cars and enemies, whose explosion fields point to
        // this object.
        PlayerLoop.Prefab(Explosion);
        Cars = new GameObject[5];
        // Stats grow with the index. For i = 0, MaxSpeed and acc are 6 and MaxFuel is 30. For i =
        // 4, MaxSpeed and acc are 10 and MaxFuel is 50. Steering 2, health 3 and BoostSpeed 4 are
        // the same for all five cars.
        for (int i = 0; i < 5; i++)
        {
            GameObject car = Body("Car" + (i + 1), "Player", 1, 2);
            // The car's audio source is set playing before the car is registered as a prefab.
            Audio(car).Play();
            var m = car.AddComponent<CarMovement>();
            m.MaxSpeed = 6 + i;
            m.acc = 6 + i;
            m.steering = 2;
            m.health = 3;
            m.BoostSpeed = 4;
            m.MaxFuel = 30 + 5 * i;
            // The shield and both smoke systems are children of the car, so they are part of the
            // object passed to Prefab.
            m.ShieldObj = Obj("Shield", car);
            m.ShieldObj.AddComponent<SpriteRenderer>();
            m.Smoke = new[] { Obj("SmokeLeft", car).AddComponent<ParticleSystem>(), Obj("SmokeRight", car).AddComponent<ParticleSystem>() };
            m.Explosion = Explosion;
            Cars[i] = PlayerLoop.Prefab(car);
        }
        // The enemy car has the players' 1 by 2 body but is tagged Enemy. MaxSpeed and acc are
        // both 5, and rot is 150.
        EnemyCar = Body("EnemyCar", "Enemy", 1, 2);
        var enemy = EnemyCar.AddComponent<EnemyCarMovement>();
        enemy.MaxSpeed = enemy.acc = 5;
        enemy.rot = 150;
        enemy.ExplosionEffect = Explosion;
        enemy.Smoke = new[] { Obj("Smoke", EnemyCar).AddComponent<ParticleSystem>() };
        PlayerLoop.Prefab(EnemyCar);
        // The missile and the rocket share a smaller 0.5 by 1 body, tagged Enemy.
        Missile = Body("Missile", "Enemy", 0.5f, 1);
        var missile = Missile.AddComponent<EnemyMovement>();
        missile.speed = 5;
        missile.rotSpeed = 120;
        missile.ExplosionEffect = Explosion;
        PlayerLoop.Prefab(Missile);
        Rocket = Body("GangRocket", "Enemy", 0.5f, 1);
        // Only the rocket's drag is set back from Body's 1 to 0.
        Rocket.GetComponent<Rigidbody2D>().drag = 0;
        var rocket = Rocket.AddComponent<GangRocket>();
        rocket.speed = 9;
        rocket.ExplosionEffect = Explosion;
        PlayerLoop.Prefab(Rocket);
        Coin = Pickup("Coin", "PickUp");
        // Only the coin spins, with RotSpeed 90. The fuel can is a plain pickup.
        Coin.AddComponent<Rotation>().RotSpeed = 90;
        PlayerLoop.Prefab(Coin);
        FuelCan = PlayerLoop.Prefab(Pickup("FuelCan", "Fuel"));
    }

    /// <summary>
    /// Gives a body a Rigidbody2D with drag 1, a solid box collider of the given size and a
    /// renderer showing the first color. Callers add the moving script and may change the drag.
    /// </summary>
    static GameObject Body(string name, string tag, float width, float height)
    {
        GameObject go = Obj(name, null, tag);
        go.AddComponent<Rigidbody2D>().drag = 1;
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.AddComponent<SpriteRenderer>().sprite = colors[0];
        return go;
    }

    /// <summary>
    /// Gives a pickup a 3 by 3 trigger, a renderer, a PickUp whose NotToHit mask is the edge layer,
    /// and a hidden Pointer child with its own renderer.
    /// </summary>
    static GameObject Pickup(string name, string tag)
    {
        GameObject go = Obj(name, null, tag);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3, 3);
        box.isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<PickUp>().NotToHit = 1 << EdgeLayer;
        Hidden("Pointer", go).AddComponent<SpriteRenderer>();
        return go;
    }

    static void StartMenu()
    {
        MainCamera();
        // The music object carries the Music tag and its source starts playing. The manager
        // receives this object as BGsound.
        GameObject music = Obj("BgMusic", null, "Music");
        Audio(music).Play();
        music.AddComponent<BgAudio>();
        Obj("SfxManager", null, "SfxManager").AddComponent<Sfxmanager>();
        var m = Obj("StartMenuManager").AddComponent<StartMenuManager>();
        // The manager's Audio source sits on the manager's own object.
        m.Audio = Audio(m.gameObject);
        m.Click = Clip;
        m.BGsound = music;
        GameObject play = Btn("Play", m.Play).gameObject;
        // Play's animator starts in Idle. Hover and unhover reach ButtonAnimScript only through
        // the pointer table, so "hover Play" calls OnHover.
        play.AddComponent<Animator>().AddState("Idle", 1);
        var hover = play.AddComponent<ButtonAnimScript>();
        On("hover", play, hover.OnHover);
        On("unhover", play, hover.OnHoverOut);
        Btn("Garage", m.Garage);
        Btn("Upgrade", m.Upgrade);
        Btn("PowerUps", m.PUpgrade);
        Btn("Help", m.Help);
        // The button named Rate calls the manager's Settings.
        Btn("Rate", m.Settings);
        m.RatingPanel = Obj("RatingPanel");
        Btn("PlayStore", m.PlayStore, m.RatingPanel);
        Btn("No", m.No, m.RatingPanel);
        m.Settingspanel = Obj("Settingspanel");
        // SettingsButton shows the settings panel by activating it, while Close hands the panel
        // back to the manager.
        Btn("SettingsButton", () => m.Settingspanel.SetActive(true));
        // Music starts off and Sound starts on. Sound's handler reads Sfxmanager.SfxInstance at
        // tap time, not when the scene is built.
        m.Musictog = Tog("Music", false, m.MusicTog, m.Settingspanel);
        m.Soundtog = Tog("Sound", true, on => Sfxmanager.SfxInstance.SfxTog(on), m.Settingspanel);
        Btn("Close", m.Close, m.Settingspanel);
    }

    static void Garage()
    {
        MainCamera();
        Obj("ColorHolder", null, "ColorHolder").AddComponent<ColorHolder>();
        var m = Obj("MenuManager").AddComponent<MenuManager>();
        Audio(m.gameObject);
        m.Swipe = m.Click = m.Buy = Clip;
        m.pointsText = Label("Points");
        // Car prices run from 0 for the first car to 4000 for the fifth. A new bool array starts
        // all false, so no car starts locked.
        m.Price = new[] { 0, 500, 1000, 2000, 4000 };
        m.isLocked = new bool[5];
        m.BuyButtons = new Button[5];
        m.Owned = new GameObject[5];
        m.BuyInfo = new Text[5];
        m.Panels = new Image[5];
        // Builds one panel per car. Panels[i], BuyButtons[i], Owned[i] and BuyInfo[i] all belong
        // to Car(i+1), matching Cars[i].
        for (int i = 0; i < 5; i++)
        {
            GameObject panel = Obj("CarPanel" + (i + 1));
            m.Panels[i] = panel.AddComponent<Image>();
            // All five Buy buttons share one name and call the same OpenConfirmation.
            m.BuyButtons[i] = Btn("Buy", m.OpenConfirmation, panel);
            m.Owned[i] = Label("Owned", panel, "owned").gameObject;
            m.BuyInfo[i] = Label("BuyInfo", panel);
            var c = panel.AddComponent<ColorScript>();
            c.CarModel = Cars[i];
            c.InstMenu = m;
            c.colors = colors;
            c.CarImage = Obj("CarImage", panel).AddComponent<Image>();
            // These ceilings equal the largest upgraded values in UpgradeScreen: Car5's MaxSpeed
            // 10 + 5 = 15 and its MaxFuel 50 + 10 = 60.
            c.MaxSpeed = 15;
            c.Maxfuel = 60;
            c.SpeedText = Label("Speed", panel);
            c.fuelText = Label("Fuel", panel);
            c.SpeedSlider = Bar("SpeedSlider", 0, 1, panel);
            c.FuelSlider = Bar("FuelSlider", 0, 1, panel);
            Btn("Color1", c.Color1, panel);
            Btn("Color2", c.Color2, panel);
            Btn("Color3", c.Color3, panel);
        }
        // The confirmation box and the message box are made active. Yes calls buyButton and Cancel
        // calls Cancel.
        m.ConfirmationBox = Obj("ConfirmationBox");
        Btn("Yes", m.buyButton, m.ConfirmationBox);
        Btn("Cancel", m.Cancel, m.ConfirmationBox);
        m.MessageBox = Obj("MessageBox");
        m.Message = Label("Message", m.MessageBox);
        Btn("Left", m.MoveLeft);
        Btn("Right", m.MoveRight);
        Btn("Back", m.Back);
        Btn("PlusCoins", m.PlusCoins);
        Btn("Upgrade", m.Upgrade);
    }

    static void UpgradeScreen()
    {
        MainCamera();
        var m = Obj("UpgradeMenuManager").AddComponent<UpgradeMenuManager>();
        m.Audio = Audio(m.gameObject);
        m.Click = m.Swipe = Clip;
        m.pointsText = Label("Points");
        m.MessageBox = Obj("MessageBox");
        m.Message = Label("Message", m.MessageBox, "Not enough coins");
        m.Panels = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject panel = m.Panels[i] = Obj("UpgradePanel" + (i + 1));
            var u = panel.AddComponent<UpgradeManager>();
            var car = Cars[i].GetComponent<CarMovement>();
            // Prices grow with the car: speed costs 100 × (i+1) and fuel 80 × (i+1). For example,
            // the third car (i = 2) asks 300 for speed and 240 for fuel. The same values fill the
            // labels and the button lambdas.
            int speedPrice = 100 * (i + 1), fuelPrice = 80 * (i + 1);
            u.UpMenu = m;
            u.model = Cars[i];
            // Ranges start at the prefab's values. For Car1 this gives speed 6 to 11 and fuel 30
            // to 40.
            u.lowSpeed = car.MaxSpeed;
            u.maxSpeed = car.MaxSpeed + 5;
            u.lowFuel = car.MaxFuel;
            u.maxFuel = car.MaxFuel + 10;
            u.SpeedCash = Label("SpeedCash", panel, speedPrice.ToString());
            u.FuelCash = Label("FuelCash", panel, fuelPrice.ToString());
            u.SpeedInfo = Label("SpeedInfo", panel);
            u.FuelInfo = Label("FuelInfo", panel);
            u.SpeedSlider = Bar("SpeedSlider", 0, 1, panel);
            u.FuelSlider = Bar("FuelSlider", 0, 1, panel);
            // u, speedPrice and fuelPrice are declared inside the loop, so each lambda captures
            // its own panel's values.
            Btn("UpgradeSpeed", () => u.UpgradeSpeed(speedPrice), panel);
            Btn("UpgradeFuel", () => u.UpgradeFuel(fuelPrice), panel);
        }
        Btn("Left", m.Left);
        Btn("Right", m.Right);
        Btn("Back", m.back);
        Btn("BuyCoins", m.BuyCoins);
    }

    static void PowerUps()
    {
        MainCamera();
        var m = Obj("PUManager").AddComponent<PUManager>();
        m.Audio = Audio(m.gameObject);
        m.Buy = m.Click = Clip;
        m.MessageBox = Obj("MessageBox");
        // This label is not stored in any field. The manager holds only the MessageBox around it.
        Label("Message", m.MessageBox, "Not enough coins");
        m.Points = Label("Points");
        m.ShieldTxt = Label("ShieldLevel");
        m.CoinsTxt = Label("CoinsLevel");
        m.BoosterTxt = Label("BoosterLevel");
        m.CashShield = Label("ShieldPrice");
        m.CashCoins = Label("CoinsPrice");
        m.CashBooster = Label("BoosterPrice");
        // Each buy label is a child of its button, so it is hidden whenever the button's object
        // is.
        m.ShieldBuy = Label("ShieldBuy", Btn("BuyShield", m.BuyShield).gameObject);
        m.CashBuy = Label("CoinsBuy", Btn("BuyCoins", m.BuyCoins).gameObject);
        m.BoosterBuy = Label("BoosterBuy", Btn("BuyBooster", m.BuyBooster).gameObject);
        Btn("Back", m.back);
        Btn("PlusCoins", m.PlusCoins);
    }

    static void BuyCoins()
    {
        MainCamera();
        var m = Obj("BuyCoinsManager").AddComponent<BuyCoinsManager>();
        m.Audio = Audio(m.gameObject);
        m.Click = Clip;
        m.Points = Label("Points");
        // All four panels start active. Each has its own cancel button as a child, while Watch,
        // Buy300, Buy1500 and Back sit at the root.
        m.panel300 = Obj("Panel300");
        m.panel1500 = Obj("Panel1500");
        m.Panel300confo = Obj("Panel300confo");
        m.Panel1500confo = Obj("Panel1500confo");
        Btn("Watch", m.Watch);
        Btn("Buy300", m.Buy300);
        Btn("Buy1500", m.Buy1500);
        Btn("Cancel300", m.Cancel300, m.panel300);
        Btn("Cancel1500", m.Cancel1500, m.panel1500);
        Btn("Cancel300confo", m.Cancel300confo, m.Panel300confo);
        Btn("Cancel1500confo", m.Cancel1500confo, m.Panel1500confo);
        Btn("Back", m.Back);
        var ads = Obj("AdsManager").AddComponent<AdsManager>();
        // The ads manager holds the coin manager, and WatchAd calls its ShowAd.
        ads.BuyMenuManager = m;
        Btn("WatchAd", ads.ShowAd);
    }

    static void Help()
    {
        MainCamera();
        GameObject info = Hidden("InfoPanel");
        // The info panel starts hidden. Its only state, the 3-second SlideIn, is the current one,
        // and Helpmanager gets the panel as InfoPanel.
        info.AddComponent<Animator>().AddState("SlideIn", 3);
        Label("Info", info, "Steer with Left and Right, dodge the cars, take coins and fuel.");
        Obj("Helpmanager").AddComponent<Helpmanager>().InfoPanel = info;
    }

    static void Run()
    {
        GameObject holder = Obj("CameraHolder");
        var follow = holder.AddComponent<camFollow>();
        // camFollow sits on the holder with min -20 and max 20. The camera is its child and is
        // found again by the name MainCamera gives it.
        follow.min = -20;
        follow.max = 20;
        MainCamera(holder);
        GameObject cam = holder.transform.Find("Main Camera").gameObject;
        cam.transform.localPosition = new Vector3(0, 0, -10);
        // Added only after the camera is moved to z -10, because CameraShaker.Update resets the
        // local position to the one Awake stored, plus any shake offsets.
        cam.AddComponent<CameraShaker>();
        // Four trigger edges on EdgeLayer, placed relative to the holder: left and right at x
        // ±17.3, 1 by 20; top and bottom at y ±9.5, 35.6 by 1. With orthographicSize 10 and aspect
        // 16/9, the view reaches about ±17.8 by ±10, so the edges lie just inside it.
        foreach (var (x, y, w, h) in new[] { (-17.3f, 0f, 1f, 20f), (17.3f, 0f, 1f, 20f), (0f, 9.5f, 35.6f, 1f), (0f, -9.5f, 35.6f, 1f) })
        {
            GameObject edge = Obj("Edge", holder, "Untagged", x, y);
            edge.layer = EdgeLayer;
            var box = edge.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = true;
        }

        var gm = Obj("GameManager").AddComponent<GameManager>();
        Audio(gm.gameObject);
        // All five fields share the one clip read from Clip.
        gm.Boom = gm.pickup = gm.Engine = gm.Puckk = gm.Tuuuu = Clip;
        gm.Player = Cars;
        // The red channel here is 0.5, below 1, which Show reports as grey on any button Image
        // that carries it.
        gm.ButtonsColor = new Color(0.5f, 0.5f, 0.5f);
        gm.ScoreText = Label("Score");
        gm.TimerText = Label("Timer");
        gm.ShieldCount = Label("ShieldCount");
        gm.BoosterCount = Label("BoosterCount");
        gm.CoinsMultCount = Label("CoinsMultCount");
        gm.ArmourCountText = Label("ArmourCount");
        GameObject over = gm.panel = Obj("GameOverPanel");
        gm.GameOverScoreText = Label("GOScore", over);
        gm.PreviousBestText = Label("PreviousBest", over);
        gm.GOTime = Label("GOTime", over);
        gm.GOCoins = Label("GOCoins", over);
        // GOCoins starts in Idle (1 s), the first state added. Jump (0.5 s) is there for Play to
        // select.
        gm.GOCoins.gameObject.AddComponent<Animator>().AddState("Idle", 1);
        gm.GOCoins.GetComponent<Animator>().AddState("Jump", 0.5f);
        gm.GOText = Label("GOText", over);
        gm.GOBonus = Label("GOBonus", over);
        // The ads script and the GameManager refer to each other, through Manager and AdsManager.
        var ads = Obj("AdsManager").AddComponent<AdsInLevel>();
        ads.Manager = gm;
        gm.AdsManager = ads;
        Btn("Restart", gm.restart, over);
        Btn("Menu", gm.Menu, over);
        Btn("Garage", gm.Garage, over);
        gm.AdsButton = Btn("AdsButton", ads.ShowAd, over).gameObject;
        // CloseAd sits inside AdsButton, so it is hidden whenever AdsButton is.
        Btn("CloseAd", ads.Close, gm.AdsButton);
        // The three power-up buttons each get an Image, which Show reads to tell whether they are
        // grey.
        gm.ShieldButton = Btn("Shield", gm.Shield).gameObject.Also(b => b.AddComponent<Image>());
        gm.CoinsMultButton = Btn("Multiply", gm.multiply).gameObject.Also(b => b.AddComponent<Image>());
        gm.BoostButton = Btn("Boost", gm.boost).gameObject.Also(b => b.AddComponent<Image>());
        gm.ReadyPanel = Obj("ReadyPanel");
        gm.StartButton = Btn("StartButton", gm.Ready, gm.ReadyPanel).gameObject;
        // The start button's animator starts in Idle (1 s) and also holds EngineStart (1.5 s).
        var engine = gm.StartButton.AddComponent<Animator>();
        engine.AddState("Idle", 1);
        engine.AddState("EngineStart", 1.5f);
        GameObject pause = Btn("PauseButton", gm.pause).gameObject;
        gm.PausePanel = Obj("PausePanel");
        // Resume and PauseButton both call gm.pause.
        Btn("Resume", gm.pause, gm.PausePanel);
        gm.FuelMessage = Label("FuelMessage", null, "Out of fuel!").gameObject;
        Bar("Booster", 0, 10);
        Bar("FuelInd", 0, 1);
        // The sliders' ranges are 0..10 for Booster, 0..1 for FuelInd and -1..1 for the
        // controller. Only the controller's release is wired, to ControllerSettings.OnPointerUp.
        GameObject controller = Bar("Controller", -1, 1).gameObject;
        controller.tag = "Controller";
        On("release", controller, controller.AddComponent<ControllerSettings>().OnPointerUp);
        // Left and Right have no Button, so only "press" and "release" reach them. Releasing
        // either one calls UnClick.
        GameObject left = Obj("Left"), right = Obj("Right");
        On("press", left, gm.Left);
        On("release", left, gm.UnClick);
        On("press", right, gm.Right);
        On("release", right, gm.UnClick);
        // GameManager gets the three power-up buttons, the pause button, the controller and both
        // steering pads as AfterGameOver.
        gm.AfterGameOver = new[] { gm.ShieldButton, gm.CoinsMultButton, gm.BoostButton, pause, controller, left, right };

        var spawner = Obj("Spawns").AddComponent<TheSpawner>();
        spawner.objToSpawn = new[] { EnemyCar, Missile };
        // Four spawn points, children of Spawns, one at each corner (±25, ±25). The enemy car and
        // the missile are the objects to spawn, and the rocket has its own slot with
        // TimeToSpawnGang 30.
        spawner.SpawnPoints = new[] { (-25, 25), (25, 25), (25, -25), (-25, -25) }
            .Select(p => Obj("SpawnPoint", spawner.gameObject, "Untagged", p.Item1, p.Item2).transform).ToArray();
        spawner.TimeToSpawnGang = 30;
        spawner.GangRocket = Rocket;
        gm.SpawnerRef = spawner;
        var pickups = Obj("PickUpSpawner").AddComponent<pickUpScript>();
        pickups.Pickup = Coin;
        pickups.FuelPU = FuelCan;
        pickups.StartTimeToSpawn = 3;
        // NewTarget sits at (40, -40) with a solid 2 by 2 collider and the NewTarget tag.
        Obj("NewTarget", null, "NewTarget", 40, -40).AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        var ground = Obj("Ground", null, "Ground").AddComponent<BoxCollider2D>();
        // Ground is a 60 by 60 trigger centred on the origin, reaching ±30 on each axis. The spawn
        // points at ±25 lie inside it, and NewTarget at (40, -40) lies outside.
        ground.size = new Vector2(60, 60);
        ground.isTrigger = true;
        // The speed pad at (12, -15) is a 3 by 3 trigger tagged Speed. Like the pickups, it gets a
        // hidden Pointer child with a renderer and the edge layer as its NotToHit mask.
        GameObject pad = Obj("SpeedBoost", null, "Speed", 12, -15);
        var padBox = pad.AddComponent<BoxCollider2D>();
        padBox.size = new Vector2(3, 3);
        padBox.isTrigger = true;
        var indicator = pad.AddComponent<IndicatorScript>();
        indicator.rend = pad.AddComponent<SpriteRenderer>();
        indicator.Pointer = Hidden("Pointer", pad);
        indicator.Pointer.AddComponent<SpriteRenderer>();
        indicator.NotToHit = 1 << EdgeLayer;
    }
}
