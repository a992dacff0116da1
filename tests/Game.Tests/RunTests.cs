/*
 * Plays the run in scene Main through Play's commands, placing prefabs from Game beside the car
 * with Spawn. Play.Run and Play.Drive switch the enemy spawner off, so only the objects a test
 * places can hit the car. Play.Hit moves a named object onto the car and waits 0.05 s for physics.
 * Most waits sit just either side of a timing, so a pair of asserts brackets the moment something
 * appears, ends or changes. The shake tests instead build a small scene by hand with ShakeScene.
 */
using EZCameraShake;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The run's jobs, J16 to J34 and J36, played in scene Main.</summary>
public class RunTests
{
    /// <summary>
    /// Places a copy of the prefab at the component's position offset by (dx, dy), unrotated.
    /// </summary>
    static GameObject Spawn(GameObject prefab, Component near, float dx, float dy) =>
        Object.Instantiate(prefab, near.transform.position + new Vector3(dx, dy, 0), Quaternion.identity);

    /// <summary>Crashes the car, then gives the speed of the prefab spawned beside it a moment later.</summary>
    static float SpeedOnceTheCarIsGone(GameObject prefab, CarMovement car)
    {
        // Driving onto NewTarget crashes the car. A prefab spawned 10 units to the right is then
        // given 0.1 s, so its speed shows how it moves once the car is gone.
        Play.Hit("NewTarget", car);
        var late = Spawn(prefab, car, 10, 0).GetComponent<Rigidbody2D>();
        Play.Do("wait 0.1");
        return late.velocity.magnitude;
    }

    [Fact]
    public void J16_TheChosenUpgradedCarStandsFrozenUntilStartButton()
    {
        Play.Start();
        // Car 2 with a stored 9 must appear as Car2(Clone) with MaxSpeed 9, held at the origin
        // after a full second until StartButton is clicked.
        PlayerPrefs.SetInt("CarSelected", 2);
        PlayerPrefs.SetFloat("Car2", 9);
        Play.Do("click Play", "wait 1");
        GameObject car = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Car2(Clone)", car.name);
        Assert.Equal(9, car.GetComponent<CarMovement>().MaxSpeed);
        Assert.Equal(Vector3.zero, car.transform.position);
        Play.Do("click StartButton");
        Assert.Equal("EngineStart", Play.Find<Animator>("StartButton").state);
        // ReadyPanel is still shown 1.4 s after the start click and gone by 1.5 s, and by then the
        // car has moved up past y = 1.
        Play.Do("wait 1.4");
        Assert.True(Play.Shown("ReadyPanel"));
        Play.Do("wait 0.1");
        Assert.False(Play.Shown("ReadyPanel"));
        Assert.True(car.transform.position.y > 1);
    }

    [Fact]
    public void J17_HudShowsTimeScoreStoredCountsAndArmourAndSecondTenSpeedsSpawns()
    {
        Play.Start();
        PlayerPrefs.SetInt("ShieldPU", 2);
        PlayerPrefs.SetInt("BoosterPU", 3);
        // After 10.3 s the timer reads 0:10. The stored counts 2 and 3 appear on their buttons and
        // armour reads 3. The spawn interval is then 2 while difficulty is still 0.
        Play.Drive("press Left", "wait 10.3");
        Assert.Equal(("0:10", "0", "2", "0", "3", "3"), (Play.Text("Timer"), Play.Text("Score"), Play.Text("ShieldCount"),
            Play.Text("CoinsMultCount"), Play.Text("BoosterCount"), Play.Text("ArmourCount")));
        Assert.Equal(2, Play.Manager.SpawnerRef.StartTimeBtwSpawns);
        Assert.Equal(0, Play.Manager.Difficulty);
    }

    [Fact]
    public void TheTimersMinuteRollsOverAtSixtySeconds()
    {
        Play.Run("press Left");
        // 59.4 + 0.2 = 59.6 s reads 0:59. One second later, 60.6 s reads 1:0, with the seconds not
        // padded.
        Play.Manager.Timer = 59.4f;
        Play.Do("wait 0.2");
        Assert.Equal("0:59", Play.Text("Timer"));
        Play.Do("wait 1");
        Assert.Equal("1:0", Play.Text("Timer"));
    }

    [Fact]
    public void DifficultyRisesEveryThirtySecondsOneStepAFrameUpToThree()
    {
        Play.Run();
        // GameTime 31 gives difficulty 1. Even 500 gives no more than 3.
        Play.Manager.GameTime = 31;
        Play.Do("wait 0.1");
        Assert.Equal(1, Play.Manager.Difficulty);
        Play.Manager.GameTime = 500;
        Play.Do("wait 0.1");
        Assert.Equal(3, Play.Manager.Difficulty);
    }

    [Fact]
    public void J18_PauseFreezesTheRunAndTheEngineUntilResume()
    {
        CarMovement car = Play.Run("wait 1", "click PauseButton");
        Vector3 at = car.transform.position;
        Assert.True(Play.Shown("PausePanel"));
        Assert.False(car.CarSound.isPlaying);
        // While paused, a second of waiting leaves the car exactly where it was, and Escape keeps
        // the panel open. After Resume, Escape opens it again.
        Play.Do("wait 1", "key Escape");
        Assert.Equal(at, car.transform.position);
        Assert.True(Play.Shown("PausePanel"));
        Play.Do("click Resume", "wait 0.5");
        Assert.False(Play.Shown("PausePanel"));
        Assert.True(car.CarSound.isPlaying);
        Assert.NotEqual(at, car.transform.position);
        Play.Do("key Escape");
        Assert.True(Play.Shown("PausePanel"));
    }

    [Fact]
    public void J19_TheCarDrivesForwardTurnsWithTheControlsAndSoundsItsSpeed()
    {
        CarMovement car = Play.Run("wait 1");
        var body = car.GetComponent<Rigidbody2D>();
        Slider controller = Play.Find<Slider>("Controller");
        Assert.True(car.transform.position.y > 1);
        Assert.Equal(0, car.transform.position.x, 3);
        // Holding Left puts the controller slider at -1 and moves the car left of x = -0.2.
        // Releasing the button, or the slider itself, returns it to 0.
        Play.Do("press Left", "wait 0.5");
        Assert.Equal(-1, controller.value);
        Assert.True(car.transform.position.x < -0.2f);
        Play.Do("release Left");
        Assert.Equal(0, controller.value);
        Play.Do("press Right", "release Controller");
        Assert.Equal(0, controller.value);
        Assert.True(car.Smoke[0].isPlaying);
        // The engine pitch is the speed times 0.1, clamped to 0.2–1. For example, speed 5 gives
        // 0.5 and speed 15 gives 1.
        Assert.Equal(Mathf.Clamp(body.velocity.magnitude * 0.1f, 0.2f, 1), car.CarSound.pitch, 1);
    }

    [Fact]
    public void J20_FuelDrainsAFuelCanFillsItAndRunningDryEndsTheRun()
    {
        CarMovement car = Play.Run("press Left", "wait 7.1");
        // After 7.1 s the fuel gauge is about MaxFuel - 7, so fuel drains about one unit a second.
        // A fuel can fills it back to MaxFuel.
        Assert.Equal(car.MaxFuel - 7, Play.Find<Slider>("FuelInd").value, 0);
        Play.Hit("FuelCan(Clone)", car);
        Assert.Equal(car.MaxFuel, car.currentFuel, 0);
        // With 0.5 fuel left, 2.6 s later the fuel message shows and acc is 0, but the run ends
        // only some seconds after that.
        car.currentFuel = 0.5f;
        Play.Do("wait 2.6");
        Assert.True(Play.Shown("FuelMessage"));
        Assert.Equal(0, car.acc);
        Assert.False(Play.Shown("GameOverPanel"));
        Play.Do("wait 2");
        Assert.True(Play.Shown("GameOverPanel"));
    }

    [Fact]
    public void FuelTakenWithinTwoSecondsOfRunningDryCancelsTheDeath()
    {
        CarMovement car = Play.Run("press Left", "wait 7.1");
        car.currentFuel = 0.5f;
        // The can is taken 1.5 s after fuel is set to 0.5, about a second after running dry. Five
        // more seconds pass with no message and no game over.
        Play.Do("wait 1.5");
        Play.Hit("FuelCan(Clone)", car);
        Play.Do("wait 5");
        Assert.False(Play.Shown("FuelMessage"));
        Assert.False(Play.Shown("GameOverPanel"));
    }

    [Fact]
    public void J21_ACoinAddsTenAndGoesAndTheSpeedPadAddsTwoOnEachEntry()
    {
        CarMovement car = Play.Run("wait 0.1");
        // A coin adds 10 to the score and is destroyed.
        Play.Hit("Coin(Clone)", car);
        Assert.Equal(10, Play.Manager.Score);
        Assert.Null(GameObject.Find("Coin(Clone)"));
        float acc = car.acc, speed = car.MaxSpeed;
        // (12, -15) is on the speed pad. Moving to the origin and back makes a second entry, so
        // acc and MaxSpeed each gain 2 + 2 = 4.
        car.transform.position = new Vector3(12, -15, 0);
        Play.Do("wait 0.05");
        car.transform.position = Vector3.zero;
        Play.Do("wait 0.05");
        car.transform.position = new Vector3(12, -15, 0);
        Play.Do("wait 0.05");
        Assert.Equal((acc + 4, speed + 4), (car.acc, car.MaxSpeed));
    }

    [Fact]
    public void J22_PowerUpsUseStoredCountsAndDisableTheirButtonsWhileTheyRun()
    {
        Play.Start();
        PlayerPrefs.SetInt("BoosterPU", 1);
        PlayerPrefs.SetInt("CoinsPU", 1);
        PlayerPrefs.SetInt("ShieldPU", 1);
        // A 60 fuel store outlasts the roughly forty seconds this test waits.
        PlayerPrefs.SetFloat("Car1fuel", 60);
        CarMovement car = Play.Drive("press Left", "click Boost", "click Multiply", "click Shield");
        // The booster raises acc and MaxSpeed from 6 to 10. Each stored count drops from 1 to 0,
        // and each button greys to red 0.5 and stops taking clicks.
        Assert.Equal((10, 10), (car.acc, car.MaxSpeed));
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("BoosterPU"), PlayerPrefs.GetInt("CoinsPU"), PlayerPrefs.GetInt("ShieldPU")));
        foreach (string name in new[] { "Boost", "Multiply", "Shield" })
        {
            Assert.False(Play.Find<Button>(name).interactable);
            Assert.Equal(0.5f, Play.Find<Image>(name).color.r);
        }
        Assert.True(car.ShieldObj.activeSelf);
        Play.Hit("Coin(Clone)", car);
        // The multiplier doubles the coin to 20. It ends by about 15 s, and the booster ends by
        // about 20 s, leaving 6 and 6.
        Assert.Equal(20, Play.Manager.Score);
        Play.Do("wait 15.05");
        Assert.True(Play.Find<Button>("Multiply").interactable);
        Play.Do("wait 5");
        Assert.Equal((6, 6), (car.acc, car.MaxSpeed));
        Assert.True(Play.Find<Button>("Boost").interactable);
        float speed = car.currentSpeed;
        // Key B boosts without the button: speed rises while acc and MaxSpeed stay 6, both while
        // boosting and after it ends.
        Play.Do("key B", "wait 2");
        Assert.True(car.isBoosting && car.currentSpeed > speed);
        Assert.False(Play.Find<Button>("Boost").interactable);
        Play.Do("wait 18.05");
        Assert.Equal((6, 6), (car.acc, car.MaxSpeed));
    }

    [Fact]
    public void J23_EnemyHitsTakeArmourThenShieldFirstThenTheNextHitEndsTheRun()
    {
        Play.Start();
        PlayerPrefs.SetInt("ShieldPU", 1);
        CarMovement car = Play.Drive("press Left", "click Shield");
        for (int hits = 1; hits <= 4; hits++)
        {
            // Each EnemyCar is spawned on the car. The first hit leaves armour at 3, and hits two
            // to four take it to 2, 1 and 0. The shield is then gone and the car still active, and
            // the fifth hit ends the run.
            Spawn(Game.EnemyCar, car, 0, 0);
            Play.Do("wait 0.05");
            Assert.Equal(hits == 1 ? "3" : (4 - hits).ToString(), Play.Text("ArmourCount"));
        }
        Assert.False(car.ShieldObj.activeSelf);
        Assert.True(car.gameObject.activeSelf);
        Spawn(Game.EnemyCar, car, 0, 0);
        Play.Do("wait 0.05");
        Assert.False(car.gameObject.activeSelf);
        Assert.True(Play.Shown("GameOverPanel"));
    }

    [Fact]
    public void J23_AnyOtherCrashOrLeavingTheGroundExplodesTheCarAndShakesTheCamera()
    {
        CarMovement car = Play.Run("wait 0.5");
        // The car is crashed into NewTarget, which hides it, shows an explosion and moves the
        // camera off (0, 0, -10). The explosion is still shown at 1.4 s and gone by 1.6 s.
        Game.Explosion.GetComponent<Animator>().AddState("Boom", 2);
        Transform cam = Camera.main.transform;
        Play.Hit("NewTarget", car);
        Assert.False(car.gameObject.activeSelf);
        Assert.True(Play.Shown("Explosion(Clone)"));
        Assert.NotEqual(new Vector3(0, 0, -10), cam.localPosition);
        Play.Do("wait 1.4");
        Assert.True(Play.Shown("Explosion(Clone)"));
        Play.Do("wait 0.2");
        Assert.False(Play.Shown("Explosion(Clone)"));
        // Driving with no input for 8 s also ends in a hidden car and the game-over panel.
        car = Play.Run("wait 8");
        Assert.False(car.gameObject.activeSelf);
        Assert.True(Play.Shown("GameOverPanel"));
    }

    [Fact]
    public void J24_GameOverBanksTheCoinsShowsTheScoresAndLinksOn()
    {
        Play.Start();
        // The 100 stored points become 110 when the 10-point coin is banked. The shown score is
        // coins + bonus + whole seconds: 10 + 3 + 2 gives 15 at 2.x s.
        PlayerPrefs.SetInt("Points", 100);
        CarMovement car = Play.Drive("press Left", "wait 2");
        Play.Hit("Coin(Clone)", car);
        Play.Manager.bonus = 3;
        Play.Hit("NewTarget", car);
        Assert.Equal(110, Play.Points);
        Assert.Equal((13 + (int)Play.Manager.GameTime).ToString(), Play.Text("GOScore"));
        Assert.Equal(("10", "3", "0:2", "NEW HIGHSCORE"), (Play.Text("GOCoins"), Play.Text("GOBonus"), Play.Text("GOTime"), Play.Text("GOText")));
        // The 10-point score beats the empty best, so it is saved as the high score and NEW
        // HIGHSCORE is shown.
        Assert.Equal(10, PlayerPrefs.GetInt("HighScore"));
        Assert.False(Play.Shown("Shield"));
        Assert.False(Play.Shown("PauseButton"));
        Play.Do("click Restart");
        Assert.Equal("Main", Play.SceneName);
        Assert.True(Play.Shown("ReadyPanel"));
        // With no input, each run ends within 7 s, so its game-over links can be clicked. Menu
        // goes to StartMenu, and Garage goes to Menu, which shows the banked 110.
        Play.Do("click StartButton", "wait 7", "click Menu");
        Assert.Equal("StartMenu", Play.SceneName);
        Play.Do("click Play", "click StartButton", "wait 7", "click Garage");
        Assert.Equal("Menu", Play.SceneName);
        Assert.Equal("110", Play.Text("Points"));
    }

    [Fact]
    public void AScoreNotAboveTheBestIsGameOverAndKeepsTheBest()
    {
        Play.Start();
        // A score equal to the stored best of 10 is not above it, so GAME OVER is shown and the
        // best stays 10.
        PlayerPrefs.SetInt("HighScore", 10);
        CarMovement car = Play.Drive("press Left", "wait 0.5");
        Play.Hit("Coin(Clone)", car);
        Play.Hit("NewTarget", car);
        Assert.Equal("GAME OVER", Play.Text("GOText"));
        Assert.Equal(10, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void J25_AFinishedAdDoublesTheCoinsAndBanksThemOnceMore()
    {
        CarMovement car = Play.Run("press Left", "wait 0.5");
        Play.Hit("Coin(Clone)", car);
        Play.Hit("NewTarget", car);
        // The ad button is not shown 1.4 s after the crash but can be clicked by 1.6 s. Clicking
        // hides it and pauses the music, and two seconds later the ten coins show as 20 and are
        // banked again (10 + 10).
        Play.Do("wait 1.4");
        Assert.False(Play.Shown("AdsButton"));
        Play.Do("wait 0.2", "click AdsButton");
        Assert.False(Play.Shown("AdsButton"));
        Assert.False(Play.Music.isPlaying);
        Play.Do("wait 2");
        Assert.Equal("20", Play.Text("GOCoins"));
        Assert.Equal(20, Play.Points);
        Assert.True(Play.Music.isPlaying);
    }

    [Fact]
    public void TheAdOfferNeedsCoinsAndAReadyAdAndEveryOtherOutcomeOnlyHidesIt()
    {
        CarMovement car = Play.Run("wait 0.5");
        // A run that ends with no coins never shows the ad button.
        Play.Hit("NewTarget", car);
        Play.Do("wait 2");
        Assert.False(Play.Shown("AdsButton"));
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            car = Play.Run("press Left", "wait 0.5");
            Play.Hit("Coin(Clone)", car);
            Play.Hit("NewTarget", car);
            // A skipped or failed ad just hides the button: the music plays again and only the
            // first 10 points are banked.
            Advertisement.Result = result;
            Play.Do("wait 2", "click AdsButton", "wait 3");
            Assert.False(Play.Shown("AdsButton"));
            Assert.True(Play.Music.isPlaying);
            Assert.Equal(10, Play.Points);
        }
        car = Play.Run("press Left", "wait 0.5");
        Play.Hit("Coin(Clone)", car);
        Play.Hit("NewTarget", car);
        Play.Do("wait 2", "click CloseAd");
        Assert.False(Play.Shown("AdsButton"));
        car = Play.Run("press Left", "wait 0.5");
        Play.Hit("Coin(Clone)", car);
        // With no ad ready, the button never appears. CloseAd, tested just above, also only hides
        // it.
        Advertisement.Ready = false;
        Play.Hit("NewTarget", car);
        Play.Do("wait 2");
        Assert.False(Play.Shown("AdsButton"));
    }

    [Fact]
    public void J26_EnemiesComeOneAnIntervalUpToTheCapAndGangRocketsEveryThirtySeconds()
    {
        Play.Run("press Left");
        TheSpawner spawner = Play.Find<TheSpawner>("Spawns");
        // The spawner is switched back on. By 3.1 s one EnemyCar is present, and with CarsInScene
        // set to 2 another 3.1 s adds none.
        spawner.enabled = true;
        Play.Do("wait 3.1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal("EnemyCar(Clone)", GameObject.FindGameObjectWithTag("Enemy").name);
        spawner.CarsInScene = 2;
        Play.Do("wait 3.1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        spawner.CarsInScene = 3;
        Play.Manager.Difficulty = 1;
        // At difficulty 1, a gang time of 0 sends two GangRockets at once. The Enemy tag count is
        // then 3: the car plus two rockets.
        spawner.TimeToSpawnGang = 0;
        Play.Do("wait 0.05");
        Assert.Equal(2, Object.FindObjectsOfType<GangRocket>().Length);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void J27_AnEnemyCarHomesInExplodesOnContactAndFreesItsPlace()
    {
        CarMovement car = Play.Run("wait 0.5");
        // Frozen, the car stays put while the enemy placed at (8, 8) homes in. The loop waits up
        // to 100 × 0.1 s for the enemy to be destroyed.
        Play.Freeze(car);
        Game.Explosion.GetComponent<Animator>().AddState("Boom", 2);
        TheSpawner spawner = Play.Find<TheSpawner>("Spawns");
        var enemy = Spawn(Game.EnemyCar, car, 8, 8).GetComponent<EnemyCarMovement>();
        Play.Do("wait 0.05");
        Assert.Equal(1, spawner.CarsInScene);
        for (int i = 0; i < 100 && enemy != null; i++) Play.Do("wait 0.1");
        Assert.True(enemy == null);
        // Contact costs one armour (3 to 2) and lowers CarsInScene back to 0.
        Assert.Equal("2", Play.Text("ArmourCount"));
        Assert.Equal(0, spawner.CarsInScene);
        Play.Do("wait 1");
        Assert.True(Play.Shown("Explosion(Clone)"));
        Assert.True(SpeedOnceTheCarIsGone(Game.EnemyCar, car) > 0);
    }

    [Fact]
    public void J28_AMissileFliesAtTheCarThenForNewTargetAndEarnsABonusHittingAnotherEnemy()
    {
        CarMovement car = Play.Run("press Left", "wait 0.5");
        var missile = Spawn(Game.Missile, car, 10, 0).GetComponent<EnemyMovement>();
        Play.Do("wait 0.5");
        // After 0.5 s the missile's speed equals its speed field and its target is the car. After
        // about 10 s in all, its target is NewTarget.
        Assert.Equal(missile.speed, missile.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Assert.Same(car.gameObject, missile.target);
        Play.Do("wait 9.6");
        Assert.Equal("NewTarget", missile.target.name);
        // An EnemyCar placed on a second missile earns one bonus point. After the crash, a missile
        // is still flying at speed 5.
        var other = Spawn(Game.Missile, car, 10, 10);
        Spawn(Game.EnemyCar, other.transform, 0, 0);
        Play.Do("wait 0.05");
        Assert.Equal(1, Play.Manager.bonus);
        Assert.Equal(1, Play.Find<TheSpawner>("Spawns").CarsInScene);
        Assert.Equal(5, SpeedOnceTheCarIsGone(Game.Missile, car), 3);
    }

    [Fact]
    public void J29_AGangRocketFliesStraightFromWhereItAppearsAndIsGoneAfterSevenSeconds()
    {
        CarMovement car = Play.Run("press Left");
        var rocket = Spawn(Game.Rocket, car, 20, 0).GetComponent<Rigidbody2D>();
        Play.Do("wait 0.05");
        // A rocket placed 20 units right of the car flies left faster than 8.9 and is destroyed
        // within 7 s. Hitting an enemy car earns a bonus point, and after the crash one still
        // moves at 9.
        Assert.True(rocket.velocity.x < -8.9f);
        Play.Do("wait 7");
        Assert.True(rocket == null);
        var other = Spawn(Game.Rocket, car, 20, 20);
        Spawn(Game.EnemyCar, other.transform, 0, 0);
        Play.Do("wait 0.05");
        Assert.Equal(1, Play.Manager.bonus);
        Assert.Equal(9, SpeedOnceTheCarIsGone(Game.Rocket, car), 3);
    }

    [Fact]
    public void J30_CoinsComeOneAnIntervalUpToTheCapAndOneFuelCanAtATime()
    {
        // By 6.9 s two coins exist, each within 22 of the origin on both axes, and no fuel can.
        CarMovement car = Play.Run("press Left", "wait 6.9");
        GameObject[] coins = GameObject.FindGameObjectsWithTag("PickUp");
        Assert.Equal(2, coins.Length);
        Assert.All(coins, c => Assert.True(Mathf.Abs(c.transform.position.x) <= 22 && Mathf.Abs(c.transform.position.y) <= 22));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Fuel"));
        // Raising difficulty to 1 adds a third coin and one fuel can within 0.2 s.
        Play.Manager.Difficulty = 1;
        Play.Do("wait 0.2");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("PickUp").Length);
        Assert.Single(GameObject.FindGameObjectsWithTag("Fuel"));
        Play.Hit("FuelCan(Clone)", car);
        // After the can is taken, none is present at 9.9 s more and a new one appears by 10.1 s.
        Play.Do("wait 9.9");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Fuel"));
        Play.Do("wait 0.2");
        Assert.Single(GameObject.FindGameObjectsWithTag("Fuel"));
    }

    [Fact]
    public void J31_OffScreenPointersSitAtTheViewsEdgeTowardsTheCar()
    {
        CarMovement car = Play.Run();
        Play.Freeze(car);
        GameObject coin = GameObject.Find("Coin(Clone)");
        // The car is frozen at the origin. A coin 20 units above puts its pointer at the view's
        // top edge, (0, 10). The speed pad's pointer is held at (8, -10).
        coin.transform.position = new Vector3(0, 20, 0);
        Play.Do("wait 0.1");
        Play.Near(new Vector3(0, 10, 0), coin.transform.Find("Pointer").position);
        Play.Near(new Vector3(8, -10, 0), GameObject.Find("SpeedBoost").transform.Find("Pointer").position);
        // A coin at (0, 5) is on screen, so its pointer is hidden.
        coin.transform.position = new Vector3(0, 5, 0);
        Play.Do("wait 0.1");
        Assert.False(coin.transform.Find("Pointer").gameObject.activeSelf);
        // After the car drives onto the pad and back, no shown Pointer may belong to SpeedBoost.
        car.transform.position = new Vector3(12, -12, 0);
        Play.Do("wait 1");
        car.transform.position = Vector3.zero;
        Play.Do("wait 1");
        Assert.False(Play.Shown("Pointer") && GameObject.Find("Pointer").transform.parent.name == "SpeedBoost");
    }

    [Fact]
    public void J32_TheCameraGlidesToTheCarWithinItsBoundsAndStaysOnceItIsGone()
    {
        CarMovement car = Play.Run();
        Play.Freeze(car);
        Transform holder = GameObject.Find("CameraHolder").transform;
        car.transform.position = new Vector3(10, 5, 0);
        Play.Do("wait 0.02");
        // In 0.02 s the holder covers 12% of the way to (10, 5), reaching (1.2, 0.6), and it
        // arrives within 2 s.
        Play.Near(new Vector3(1.2f, 0.6f, 0), holder.position);
        Play.Do("wait 2");
        Play.Near(new Vector3(10, 5, 0), holder.position);
        // A car at (25, -5) is followed only as far as x = 10. Once the car is inactive, moving it
        // leaves the holder where it was.
        car.transform.position = new Vector3(25, -5, 0);
        Play.Do("wait 2");
        Play.Near(new Vector3(10, -5, 0), holder.position);
        car.gameObject.SetActive(false);
        car.transform.position = Vector3.zero;
        Play.Do("wait 1");
        Play.Near(new Vector3(10, -5, 0), holder.position);
    }

    /// <summary>
    /// Builds a scene with a shaking camera and a tagged Player with a BoxCollider at (50, 0, 0). A
    /// trigger at the origin carries the shake component T, and the camera and player are returned.
    /// </summary>
    static (Transform cam, GameObject player) ShakeScene<T>() where T : Component, new()
    {
        GameObject cam = null, player = null;
        Play.Scene(() =>
        {
            cam = new GameObject("Main Camera");
            cam.AddComponent<CameraShaker>();
            player = new GameObject("Player") { tag = "Player" };
            player.transform.position = new Vector3(50, 0, 0);
            player.AddComponent<BoxCollider>();
            var shaker = new GameObject("Shaker");
            shaker.AddComponent<BoxCollider>().isTrigger = true;
            shaker.AddComponent<T>();
        });
        return (cam.transform, player);
    }

    [Fact]
    public void J33_ShakeByDistanceShakesOnlyWithThePlayerNear()
    {
        var (cam, player) = ShakeScene<ShakeByDistance>();
        // The Player field is set by hand. At 50 units the camera stays at zero, and at 4 units it
        // shakes.
        Object.FindObjectsOfType<ShakeByDistance>()[0].Player = player;
        Play.Do("wait 1");
        Assert.Equal(Vector3.zero, cam.localPosition);
        player.transform.position = new Vector3(4, 0, 0);
        Play.Do("wait 0.5");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
    }

    [Fact]
    public void J33_ShakeOnTriggerShakesWhileThePlayerIsInItsTrigger()
    {
        var (cam, player) = ShakeScene<ShakeOnTrigger>();
        Play.Do("wait 1");
        Assert.Equal(Vector3.zero, cam.localPosition);
        // Moving the player onto the trigger starts a shake. Leaving it lets the camera settle at
        // zero within 3.1 s, and re-entering shakes it again.
        player.transform.position = Vector3.zero;
        Play.Do("wait 1.5");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        player.transform.position = new Vector3(50, 0, 0);
        Play.Do("wait 3.1");
        Assert.Equal(Vector3.zero, cam.localPosition);
        player.transform.position = Vector3.zero;
        Play.Do("wait 1.5");
        Assert.NotEqual(Vector3.zero, cam.localPosition);
    }

    [Fact]
    public void J34_CoinsSpinAtRotSpeedFromHalfASecondAfterStart()
    {
        Play.Run("wait 0.4");
        Transform coin = GameObject.Find("Coin(Clone)").transform;
        // At 0.4 s the coin has not turned. By 1.5 s its up vector points left (x near -1), a
        // quarter turn.
        Assert.Equal(Vector3.up, coin.up);
        Play.Do("wait 1.1");
        Assert.Equal(-1, coin.up.x, 1);
    }

    [Fact]
    public void J36_TheSimpleCarDrivesTurnsTakesFiveACoinAndACrashEndsTheRun()
    {
        Play.Run();
        var car = new GameObject("SimpleCar");
        car.transform.position = new Vector3(-10, 0, 0);
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<BoxCollider2D>();
        var movement = car.AddComponent<Movement>();
        // At speed 4 the car moves 2 units in 0.5 s, from (-10, 0) to about (-10, -2). Turning
        // right then carries it left of x = -10.5.
        movement.speed = 4;
        movement.rotSpeed = 90;
        Play.Do("wait 0.5");
        Play.Near(new Vector3(-10, -2, 0), car.transform.position, 0.1f);
        Play.Do("press Right", "wait 1");
        Assert.True(car.transform.position.x < -10.5f);
        Play.Hit("Coin(Clone)", car.transform);
        // A coin is worth 5 to this car. Crashing into NewTarget stops time (timeScale 0) and
        // shows the game-over panel.
        Assert.Equal(5, Play.Manager.Score);
        Play.Hit("NewTarget", car.transform);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Shown("GameOverPanel"));
    }
}
