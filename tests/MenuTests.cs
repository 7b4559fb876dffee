/*
 * Checks the menu scene: each test calls MenuScript's public handlers as its buttons would and
 * reads panels, button states, texts, PlayerPrefs and the lines written for opened URLs, quality
 * levels and quitting. Each test begins in a freshly built menu with nothing saved, as the
 * first-start test shows. Some tests go into gameplay to earn dollars, or to check that a menu
 * choice carries over through PlayerPrefs.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// A level is open when its button is interactable; index 0 is the first level.
    /// </summary>
    static bool Open(int level) => Menu.LevelsBtns[level].GetComponent<Button>().interactable;

    [Fact]
    public void FirstStartAsksForPrivacyWithHalfVolumesAndOnlyTheFirstLevelOpen()
    {
        Assert.True(Menu.PrivacyPanel.activeInHierarchy);
        Assert.False(Menu.MainMenuPanel.activeInHierarchy);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("BgMusicValue"));
        Assert.Equal(0.5f, Menu.soundsSlider.value);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(Open(0));
        // Range(1, 14) covers levels 1 to 14, every level but the first of the fifteen.
        Assert.All(Enumerable.Range(1, 14), level => Assert.False(Open(level)));
        // All fourteen lock images show, one for each locked level.
        Assert.All(Menu.LockedImg, image => Assert.True(image.activeInHierarchy));
        Assert.Contains("interstitial asked for", output.ToString());
    }

    [Fact]
    public void AcceptOpensTheMainMenu()
    {
        Menu.Accept();
        Assert.False(Menu.PrivacyPanel.activeInHierarchy);
        Assert.True(Menu.MainMenuPanel.activeInHierarchy);
        Assert.True(Menu.CharacterPanel.activeInHierarchy);
        Assert.False(Menu.splashPanel.activeInHierarchy);
        // Accept saves Gameload as 1, which a later start reads to skip the privacy panel.
        Assert.Equal(1, PlayerPrefs.GetInt("Gameload"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LaterStartOnlineShowsTheSplashUnlessTheParkingAppIsInstalled(bool installed)
    {
        // Accept comes first so that the reloaded menu counts as a later start.
        Menu.Accept();
        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // AndroidJavaObject answers the package manager's calls from this list, so adding
        // ParkingId makes the parking app count as installed.
        if (installed) Host.InstalledPackages.Add(Menu.ParkingId);
        Host.LoadScene(0);
        Wait(0);
        // The splash shows only when the parking app is missing.
        Assert.Equal(!installed, Menu.splashPanel.activeInHierarchy);
        Assert.False(Menu.PrivacyPanel.activeInHierarchy);
        Assert.True(Menu.MainMenuPanel.activeInHierarchy);
        Menu.cross();
        Assert.False(Menu.splashPanel.activeInHierarchy);
    }

    static void ShowsTheFreeFirstGun()
    {
        Assert.Equal("0", Menu.priceText.text);
        Assert.True(Menu.Guns[0].activeInHierarchy);
        Assert.False(Menu.Guns[1].activeInHierarchy);
        Assert.False(Menu.Lockimage.activeInHierarchy);
        Assert.True(Menu.selectGunBtn.interactable);
    }

    [Fact]
    public void StoreStepsThroughPricesAndLocksByOwnershipStoppingAtBothEnds()
    {
        Menu.Play();
        Assert.True(Menu.StorePanel.activeInHierarchy);
        Assert.False(Menu.MainMenuPanel.activeInHierarchy);
        Menu.RightBtn();
        Assert.Equal("500", Menu.priceText.text);
        Assert.True(Menu.Guns[1].activeInHierarchy);
        Assert.False(Menu.Guns[0].activeInHierarchy);
        Assert.True(Menu.Lockimage.activeInHierarchy);
        Assert.False(Menu.selectGunBtn.interactable);
        Assert.True(Menu.buyGunBtn.interactable);
        // Three steps right from gun 1 stop at the last of the three guns, index 2, priced 1500;
        // the extra step is ignored.
        Menu.RightBtn();
        Menu.RightBtn();
        Assert.Equal("1500", Menu.priceText.text);
        Assert.True(Menu.Guns[2].activeInHierarchy);
        Menu.Left();
        Assert.Equal("500", Menu.priceText.text);
        Menu.Left();
        // Two steps left from gun 1 reach gun 0, and the second one is ignored at the start.
        Menu.Left();
        ShowsTheFreeFirstGun();
        Menu.RightBtn();
        Menu.GenericBackFunction();
        // Leaving the store and opening it again starts over at the first gun.
        Menu.Play();
        ShowsTheFreeFirstGun();
        Menu.RightBtn();
        Assert.Equal("500", Menu.priceText.text);
    }

    [Fact]
    public void BuyingWithTooFewDollarsOpensTheNotEnoughCoinsPanel()
    {
        Menu.Play();
        Menu.RightBtn();
        // With 0 dollars the 500 gun can't be bought, so nothing is saved under Guns[1].
        Menu.BuyGunFunction();
        Assert.True(Menu.NotEnoughCoinsPanel.activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("Guns[1]"));
        Menu.NoVideo();
        Assert.False(Menu.NotEnoughCoinsPanel.activeInHierarchy);
    }

    [Fact]
    public void BuyingPaysThePriceAndTheGunStaysOwnedAndGoesIntoPlay()
    {
        StartLevel(0);
        Game.clearFunction();
        Game.clearFunction();
        // Three clears earn 3 × 199 = 597, enough for the 500 gun, which leaves 97.
        Game.clearFunction();
        Wait(3);
        Game.homeFunction();
        Wait(0.2f);
        Menu.Play();
        Menu.RightBtn();
        Menu.BuyGunFunction();
        Assert.Equal(3 * 199 - 500, PlayerPrefs.GetInt("Dollars"));
        Assert.Equal(1, PlayerPrefs.GetInt("Guns[1]"));
        // The buy button hides for a gun that is owned and shows again for gun 2, which is not.
        Assert.False(Menu.buyGunBtn.gameObject.activeInHierarchy);
        Menu.Left();
        Menu.RightBtn();
        Assert.False(Menu.Lockimage.activeInHierarchy);
        Assert.True(Menu.selectGunBtn.interactable);
        Menu.RightBtn();
        Assert.True(Menu.buyGunBtn.gameObject.activeInHierarchy);
        Menu.Left();
        Menu.SelectGun();
        Menu.LevelFunction(0);
        Wait(0.2f);
        // The selected gun carries into gameplay, where GunHanddle shows only that model.
        Assert.Equal(1, Game.Player.GetComponent<GunHanddle>().GunIndex);
        Assert.True(Game.Player.GetComponent<GunHanddle>().Guns[1].activeInHierarchy);
        Assert.False(Game.Player.GetComponent<GunHanddle>().Guns[0].activeInHierarchy);
    }

    [Fact]
    public void SelectGunSavesTheShownGunAndOpensTheLevels()
    {
        // The 2 saved beforehand shows that SelectGun overwrites it with the gun on show, gun 0.
        PlayerPrefs.SetInt("GunSelected", 2);
        Menu.Play();
        Menu.SelectGun();
        Assert.Equal(0, PlayerPrefs.GetInt("GunSelected"));
        Assert.True(Menu.LevelsPanel.activeInHierarchy);
        Assert.False(Menu.StorePanel.activeInHierarchy);
    }

    [Fact]
    public void LevelFunctionSavesTheLevelShowsProgressAndLoadsGameplay()
    {
        Menu.LevelFunction(3);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelId"));
        Wait(0);
        Assert.True(Menu.liveLoading.SliderGameObject.activeInHierarchy);
        // Progress starts at 0.3 after one frame, which reads as 33% of the 0.9 at which the load
        // finishes.
        Assert.Equal("33%", Menu.liveLoading.percentage.text);
        Wait(0.2f);
        // The further 0.2 seconds take progress to 0.9 and load scene 1.
        Assert.Contains("scene 1 loaded", output.ToString());
        Assert.True(Game.Levels[3].activeInHierarchy);
    }

    [Fact]
    public void QualityButtonsSetTheLevelAndDisableOnlyTheChosenOne()
    {
        Menu.Graphics();
        Assert.True(Menu.GraphicsPanel.activeInHierarchy);
        Menu.LowQuality();
        Assert.False(Menu.LowQualityBtn.interactable);
        Menu.MediumQuality();
        Assert.True(Menu.LowQualityBtn.interactable);
        Assert.False(Menu.MediumQualityBtn.interactable);
        Menu.HighQuality();
        Assert.False(Menu.HighQualityBtn.interactable);
        Assert.True(Menu.MediumQualityBtn.interactable);
        // Low, medium and high set quality levels 0, 2 and 3 in that order; dropping carriage
        // returns lets the check hold with Windows line endings.
        Assert.Contains("quality level 0\nquality level 2\nquality level 3", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void CloseHidesSettingsThenGraphicsAfterASecond()
    {
        Menu.Settings();
        Menu.Graphics();
        Menu.Close();
        Wait(0.9f);
        // A panel hides one second after Close: still shown at 0.9 seconds, hidden by 1.1.
        Assert.True(Menu.SettingsPanel.activeInHierarchy);
        Wait(0.2f);
        Assert.False(Menu.SettingsPanel.activeInHierarchy);
        // The first Close hides only the settings panel; graphics stays until the second Close.
        Assert.True(Menu.GraphicsPanel.activeInHierarchy);
        Menu.Close();
        Wait(1.1f);
        Assert.False(Menu.GraphicsPanel.activeInHierarchy);
    }

    [Fact]
    public void SlidersSaveTheVolumesThatGameplayPlaysAt()
    {
        // Calls the slider events as the scene wires them: the value is set first, then the
        // handler runs.
        Scenes.Sliders["musicSlider"](0.2f);
        Scenes.Sliders["soundsSlider"](0.7f);
        Wait(0);
        Assert.Equal(0.2f, Menu.musicSlider.value);
        Assert.Equal(0.7f, AudioListener.volume);
        StartLevel(0);
        // The music volume chosen in the menu carries into gameplay's background music.
        Assert.Equal(0.2f, Game.bgMusic.volume);
        // The sound volume is saved under the key as the menu spells it.
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("AudioListner"));
    }

    [Fact]
    public void BackGoesFromLevelsToStoreToMainMenu()
    {
        Menu.Play();
        Menu.SelectGun();
        Menu.GenericBackFunction();
        Assert.True(Menu.StorePanel.activeInHierarchy);
        Assert.False(Menu.LevelsPanel.activeInHierarchy);
        Menu.GenericBackFunction();
        Assert.False(Menu.StorePanel.activeInHierarchy);
        Assert.True(Menu.MainMenuPanel.activeInHierarchy);
        Assert.True(Menu.CharacterPanel.activeInHierarchy);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Menu.MoreApps();
        Menu.RateUs();
        Menu.ParkingApp();
        var opened = output.ToString().Split('\n').Where(line => line.StartsWith("open URL https://")).ToList();
        // Each of the three links opens its own address.
        Assert.Equal(3, opened.Distinct().Count());
    }

    [Fact]
    public void ExitAsksThenNoStaysAndYesQuits()
    {
        Menu.Exit();
        Assert.True(Menu.ExitPanel.activeInHierarchy);
        Menu.NoExit();
        Assert.False(Menu.ExitPanel.activeInHierarchy);
        // Nothing is written as quit until YesExit, because Application.Quit writes that line.
        Assert.DoesNotContain("quit", output.ToString());
        Menu.Exit();
        Menu.YesExit();
        Assert.Contains("quit", output.ToString());
    }
}
