/*
 * Plays the menu scenes from a fresh start by sending Play's text commands. Afterwards it checks
 * scene names, saved PlayerPrefs, shown objects and texts. PlayerPrefs written directly between
 * commands set the points, owned cars and levels that the next commands read. The expected point
 * totals are worked out from the prices each test pays.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scenes' jobs, J1 to J15 and J35, played from the start menu.</summary>
public class MenuTests
{
    [Fact]
    public void J1_StartMenuButtonsLoadTheirScenes()
    {
        // Each pair is a start-menu button and the scene it must load. Play.Start runs on each
        // pass, so every click starts from the start menu.
        foreach (var (button, scene) in new[] { ("Garage", "Menu"), ("Upgrade", "UpgradeScreen"), ("PowerUps", "pickUp"), ("Help", "Help"), ("Play", "Main") })
        {
            Play.Start("click " + button);
            Assert.Equal(scene, Play.SceneName);
        }
    }

    [Fact]
    public void J2_OneMusicLivesAcrossLoadsAtMenuAndRunVolumesAndTheMusicTogglePausesIt()
    {
        Play.Start();
        AudioSource music = Play.Music;
        // 0.47 is the menu volume. After Play is clicked, the same source must be at 0.18.
        Assert.Equal(0.47f, music.volume);
        Play.Do("click Garage", "click Back");
        // Assert.Same and the single Music-tagged object together show that returning to the start
        // menu keeps the first music object and adds no second one.
        Assert.Same(music, Play.Music);
        Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
        Play.Do("click SettingsButton", "toggle Music");
        Assert.False(music.isPlaying);
        Play.Do("toggle Music");
        Assert.True(music.isPlaying);
        Play.Do("click Play");
        Assert.Equal(0.18f, music.volume);
    }

    [Fact]
    public void J3_SoundToggleSwitchesTheListenerAndOneSfxManagerLives()
    {
        Play.Start("click SettingsButton", "toggle Sound");
        // The Sound toggle flips the main camera's AudioListener, not an audio source.
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        Play.Do("toggle Sound");
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
        // The instance is kept before the scene round trip so Assert.Same can show the static one
        // survives it.
        Sfxmanager sfx = Sfxmanager.SfxInstance;
        Play.Do("click Garage", "click Back");
        Assert.Same(sfx, Sfxmanager.SfxInstance);
        Assert.Single(GameObject.FindGameObjectsWithTag("SfxManager"));
    }

    [Fact]
    public void J4_RatingAndSettingsPanelsOpenAndClose()
    {
        // Console output is captured because opening the store page can only be seen as the line
        // written there.
        var output = new StringWriter();
        System.Console.SetOut(output);
        Play.Start("click Rate");
        Assert.True(Play.Shown("RatingPanel"));
        Play.Do("click PlayStore");
        Assert.Contains("open https://play.google.com/store/apps/details", output.ToString());
        // Following the store link closes the rating panel. No, Close and Escape each close their
        // panel as well.
        Assert.False(Play.Shown("RatingPanel"));
        Play.Do("click Rate", "click No");
        Assert.False(Play.Shown("RatingPanel"));
        Play.Do("click SettingsButton", "click Close");
        Assert.False(Play.Shown("Settingspanel"));
        Play.Do("click SettingsButton", "key Escape");
        Assert.False(Play.Shown("Settingspanel"));
    }

    [Fact]
    public void J5_RWipesAllSavedProgress()
    {
        // Key P in the power-up shop adds points, so the shield can be bought and R has progress
        // to wipe.
        Play.Start("click PowerUps", "key P", "click BuyShield", "click Back");
        PlayerPrefs.SetInt("CarsBought", 3);
        Play.Do("key R");
        Assert.Equal(0, Play.Points);
        Assert.Equal(0, PlayerPrefs.GetInt("ShieldPU"));
        // CarsBought is read with a default of 1, so the assert passes whether R deletes the key
        // or sets it to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("CarsBought", 1));
    }

    [Fact]
    public void J6_BrowsingShowsOnePanelAndSavesOnlyOwnedCars()
    {
        Play.Start();
        PlayerPrefs.SetInt("CarsBought", 2);
        Play.Do("click Garage", "click Right");
        Assert.True(Play.Shown("CarPanel2"));
        Assert.False(Play.Shown("CarPanel1"));
        Assert.Equal(2, PlayerPrefs.GetInt("CarSelected"));
        Play.Do("click Right");
        Assert.True(Play.Shown("CarPanel3"));
        // Car 3 is not owned, so CarSelected stays 2 while panel 3 is in view.
        Assert.Equal(2, PlayerPrefs.GetInt("CarSelected"));
        // From panel 3, three Rights and a Left must end on panel 4.
        Play.Do("click Right", "click Right", "click Right", "click Left");
        Assert.True(Play.Shown("CarPanel4"));
    }

    [Fact]
    public void J7_BuyingTheNextCarTakesItsPriceOwnsAndSelectsIt()
    {
        // Space in the garage sets the points to 10000 (see J8). Buy only opens a confirmation;
        // Cancel spends nothing.
        Play.Start("click Garage", "key Space", "click Right", "click Buy");
        Assert.True(Play.Shown("ConfirmationBox"));
        Play.Do("click Cancel");
        Assert.False(Play.Shown("ConfirmationBox"));
        Play.Do("click Buy", "click Yes");
        // 10000 - 9500 gives car 2 a price of 500. Confirming both owns the car and selects it.
        Assert.Equal(9500, Play.Points);
        Assert.Equal(2, PlayerPrefs.GetInt("CarsBought"));
        Assert.Equal(2, PlayerPrefs.GetInt("CarSelected"));
        Assert.True(Play.Shown("Owned"));
    }

    [Fact]
    public void BuyingIsRefusedShortOfTheViewedCarsPriceOrAheadOfOrder()
    {
        Play.Start("click Garage", "click Right", "click Buy");
        // The starting points are short of car 2's price. The message box hides itself within 1.2
        // s.
        Assert.Equal("You Do Not Enough Coins", Play.Text("Message"));
        Play.Do("wait 1.2");
        Assert.False(Play.Shown("MessageBox"));
        // 1200 covers car 2, but Right views car 3, which is refused because car 2 is not yet
        // owned.
        PlayerPrefs.SetInt("Points", 1200);
        Play.Do("click Right", "click Buy");
        Assert.Equal("You have to buy the previous car first", Play.Text("Message"));
        Play.Do("click Left", "click Buy", "click Yes", "click Right", "click Buy");
        // 1200 - 500 = 700 after buying car 2. Car 3 is then refused for coins with no
        // confirmation, so its price is above 700.
        Assert.Equal(700, Play.Points);
        Assert.False(Play.Shown("ConfirmationBox"));
        Assert.Equal("You Do Not Enough Coins", Play.Text("Message"));
    }

    [Fact]
    public void J8_GarageKeysAndLinks()
    {
        Play.Start();
        PlayerPrefs.SetInt("CarsBought", 3);
        Play.Do("click Garage", "key R", "key Space");
        Assert.Equal(1, PlayerPrefs.GetInt("CarsBought"));
        Assert.Equal(10000, Play.Points);
        // Escape from the garage goes to StartMenu. Back from the coin shop and from the upgrade
        // screen both return to the garage (Menu).
        Play.Do("key Escape");
        Assert.Equal("StartMenu", Play.SceneName);
        Play.Do("click Garage", "click PlusCoins");
        Assert.Equal("BuyCoins", Play.SceneName);
        Play.Do("click Back", "click Upgrade");
        Assert.Equal("UpgradeScreen", Play.SceneName);
        Play.Do("click Back");
        Assert.Equal("Menu", Play.SceneName);
        Play.Do("click Back");
        Assert.Equal("StartMenu", Play.SceneName);
    }

    [Fact]
    public void J9_PanelsShowStoredStatsAndTheChosenColourReachesTheRun()
    {
        Play.Start();
        // The value stored under Car1 drives the speed slider (8) and the label, 25.6 = 8 × 3.2.
        // Fuel shows 30 s when no fuel value is stored.
        PlayerPrefs.SetFloat("Car1", 8);
        Play.Do("click Garage");
        Assert.Equal("25.6", Play.Text("Speed"));
        Assert.Equal(8, Play.Find<Slider>("SpeedSlider").value);
        Assert.Equal("30 s", Play.Text("Fuel"));
        // The holder is kept so the test can show that reopening the garage reuses it. The run's
        // car must then wear the chosen green sprite.
        GameObject holder = GameObject.FindGameObjectWithTag("ColorHolder");
        Play.Do("click Color3");
        Assert.Equal("green", Play.Find<Image>("CarImage").sprite.name);
        Play.Do("click Back", "click Garage");
        Assert.Same(holder, GameObject.FindGameObjectWithTag("ColorHolder"));
        Assert.Single(GameObject.FindGameObjectsWithTag("ColorHolder"));
        Play.Do("click Back", "click Play");
        Assert.Equal("green", GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void J10_UpgradeScreenPagesAndReturnsWhereItWasOpened()
    {
        Play.Start("click Upgrade");
        // Opened from the start menu, the screen starts on panel 1 and Escape goes back to
        // StartMenu. Opened from the garage with car 3 selected, one Right shows panel 4.
        Assert.True(Play.Shown("UpgradePanel1"));
        Play.Do("key Escape");
        Assert.Equal("StartMenu", Play.SceneName);
        PlayerPrefs.SetInt("CarSelected", 3);
        Play.Do("click Garage", "click Upgrade", "click Right");
        Assert.True(Play.Shown("UpgradePanel4"));
        Assert.False(Play.Shown("UpgradePanel3"));
        PlayerPrefs.SetInt("Points", 300);
        // The short wait gives the Points label a frame to show the 300 written above.
        Play.Do("click Left", "wait 0.05");
        Assert.True(Play.Shown("UpgradePanel3"));
        Assert.Equal("300", Play.Text("Points"));
        // Back from the coin shop returns to UpgradeScreen. Escape then goes to Menu because the
        // screen was opened from the garage.
        Play.Do("click BuyCoins", "click Back");
        Assert.Equal("UpgradeScreen", Play.SceneName);
        Play.Do("key Escape");
        Assert.Equal("Menu", Play.SceneName);
        Play.Do("click Back", "click Upgrade", "click Back");
        Assert.Equal("StartMenu", Play.SceneName);
    }

    [Fact]
    public void J11_UpgradesTakeTheirPriceAndReachTheNextRun()
    {
        // Speed costs 100 and fuel costs 80 out of Space's 10000. Each raises its level by one:
        // speed to 1/10, fuel to 2/20.
        Play.Start("click Garage", "key Space", "click Upgrade", "click UpgradeSpeed", "click UpgradeFuel");
        Assert.Equal(10000 - 100 - 80, Play.Points);
        Assert.Equal("1/10", Play.Text("SpeedInfo"));
        Assert.Equal("2/20", Play.Text("FuelInfo"));
        Play.Do("click Back", "click Back", "click Play");
        var car = GameObject.FindGameObjectWithTag("Player").GetComponent<CarMovement>();
        // One upgrade of each shows in the run as MaxSpeed and acc 6.5 and MaxFuel 31.
        Assert.Equal((6.5f, 6.5f, 31f), (car.MaxSpeed, car.acc, car.MaxFuel));
    }

    [Fact]
    public void UpgradesAreRefusedShortOfPointsAndAtTheTopAndPDeletesThem()
    {
        Play.Start("click Garage", "click Upgrade", "click UpgradeSpeed");
        Assert.True(Play.Shown("MessageBox"));
        Play.Do("wait 1.25");
        Assert.False(Play.Shown("MessageBox"));
        // Car1 at 11 reads 10/10. At the top the upgrade takes nothing from the 1000. P then
        // deletes the Car1 key, so the default -1 comes back.
        PlayerPrefs.SetFloat("Car1", 11);
        PlayerPrefs.SetInt("Points", 1000);
        Play.Do("click Back", "click Upgrade", "click UpgradeSpeed");
        Assert.Equal(1000, Play.Points);
        Assert.Equal("10/10", Play.Text("SpeedInfo"));
        Play.Do("key P");
        Assert.Equal(-1, PlayerPrefs.GetFloat("Car1", -1));
    }

    [Fact]
    public void J12_PowerUpShopSellsLevelsAtRisingPrices()
    {
        // P adds 1000. Shield, coins and the first booster cost 50 each and the second booster
        // 100, leaving 750. The next booster price reads 150, so each level adds 50.
        Play.Start("click PowerUps", "key P", "click BuyShield", "click BuyCoins", "click BuyBooster", "click BuyBooster");
        Assert.Equal(1000 - 50 - 50 - 50 - 100, Play.Points);
        Assert.Equal((1, 1, 2), (PlayerPrefs.GetInt("ShieldPU"), PlayerPrefs.GetInt("CoinsPU"), PlayerPrefs.GetInt("BoosterPU")));
        Assert.Equal("150", Play.Text("BoosterPrice"));
        Play.Do("click PlusCoins", "click Back");
        Assert.Equal("pickUp", Play.SceneName);
        Play.Do("key Escape");
        Assert.Equal("StartMenu", Play.SceneName);
        Play.Do("click PowerUps", "click Back");
        Assert.Equal("StartMenu", Play.SceneName);
    }

    [Fact]
    public void PowerUpsStopAtTheirCapAndAreRefusedShortOfPoints()
    {
        Play.Start("click PowerUps", "click BuyShield");
        Assert.True(Play.Shown("MessageBox"));
        Play.Do("wait 1.2");
        Assert.False(Play.Shown("MessageBox"));
        // Two P presses give 2000. Six buying rounds stop the shield at 3 (50+100+150 = 300) and
        // coins at 5 (50+100+150+200+250 = 750), leaving 950.
        Play.Do("key P", "key P");
        for (int i = 0; i < 6; i++) Play.Do("click BuyShield", "click BuyCoins");
        Assert.Equal((3, 5), (PlayerPrefs.GetInt("ShieldPU"), PlayerPrefs.GetInt("CoinsPU")));
        Assert.Equal(2000 - 300 - 750, Play.Points);
        Assert.Equal(("MAXED OUT", "000", "MAXED OUT", "000"), (Play.Text("ShieldBuy"), Play.Text("ShieldPrice"), Play.Text("CoinsBuy"), Play.Text("CoinsPrice")));
    }

    [Fact]
    public void J13_CoinShopWatchAddsPointsPanelsOpenAndCloseAndBackReturns()
    {
        // Watch adds 1000 to the saved points while the shop's Points label still reads 0. Buy300
        // opens a panel that has its own cancel button.
        Play.Start("click Garage", "click PlusCoins", "click Watch");
        Assert.Equal(1000, Play.Points);
        Assert.Equal("0", Play.Text("Points"));
        Play.Do("click Buy300");
        Assert.True(Play.Shown("Cancel300"));
        Play.Do("click Cancel300");
        Assert.False(Play.Shown("Cancel300"));
        Play.Do("key Escape");
        Assert.Equal("Menu", Play.SceneName);
    }

    [Fact]
    public void J14_RewardedAdPausesTheMusicAndAFinishedOneAdds50()
    {
        Play.Start("click Garage", "click PlusCoins");
        // ShowAd is called directly. The music pauses at once, and one frame later it resumes and
        // 50 points are added.
        Play.Find<AdsManager>("AdsManager").ShowAd();
        Assert.False(Play.Music.isPlaying);
        PlayerLoop.Frame();
        Assert.True(Play.Music.isPlaying);
        Assert.Equal(50, Play.Points);
        Assert.Equal("50", Play.Text("Points"));
        // Advertisement.Result sets the outcome of the next ad. A skipped ad leaves the points at
        // 50 and the music playing.
        Advertisement.Result = ShowResult.Skipped;
        Play.Do("click WatchAd");
        Assert.True(Play.Music.isPlaying);
        Assert.Equal(50, Play.Points);
    }

    [Fact]
    public void J15_HelpShowsTheInfoPanelThenReturnsAfterItsAnimation()
    {
        // The info panel's animation keeps the game in Help past 2.9 s, and by 3.1 s it is back at
        // StartMenu.
        Play.Start("click Help");
        Assert.True(Play.Shown("InfoPanel"));
        Play.Do("wait 2.9");
        Assert.Equal("Help", Play.SceneName);
        Play.Do("wait 0.2");
        Assert.Equal("StartMenu", Play.SceneName);
    }

    [Fact]
    public void J35_HoverSetsThePlayButtonsIsPlaying()
    {
        // Hover sets the IsPlaying bool on the Play button's Animator, and unhover clears it.
        Play.Start("hover Play");
        Animator anim = Play.Find<Animator>("Play");
        Assert.True(anim.GetBool("IsPlaying"));
        Play.Do("unhover Play");
        Assert.False(anim.GetBool("IsPlaying"));
    }
}
