/*
 * Drives the menu scenes through their button handlers and checks the panels, played sounds, log
 * output, scene changes and stored preferences that result. LoadMenu loads the main menu scene and
 * caches its CanvasMenu in a field that most tests read, so it must run first; OpenCars builds on
 * it to reach car selection. Engine.Run and Engine.Step advance simulated time, and tests step a
 * frame wherever a scene load or a newly shown panel must take effect before the next check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Set only by LoadMenu, so it stays null in a test that calls neither LoadMenu nor OpenCars.
    /// </summary>
    CanvasMenu menu;

    void LoadMenu()
    {
        Load("MainMenu");
        menu = Object.FindObjectOfType<CanvasMenu>();
    }

    PlayerSelection OpenCars()
    {
        LoadMenu();
        // The panel starts inactive and FindObjectOfType skips inactive objects, so the lookup
        // after the stepped frame depends on this activation.
        menu.playerSelection.SetActive(true);
        Engine.Step(Engine.FrameTime);
        return Object.FindObjectOfType<PlayerSelection>();
    }

    [Fact]
    public void SplashPlaysTheMovieAfterTwoSecondsAndLoadsTheMenuOneSecondLater()
    {
        Load("Splash");
        // Each moment is bracketed by 0.1 s either side: the movie must not start by 1.9 s but
        // must by 2.1 s, and the menu load, seen through the activity indicator, must come between
        // 2.9 s and 3.1 s in total.
        Engine.Run(1.9f);
        Assert.DoesNotContain("Full screen movie", Output);
        Engine.Run(0.2f);
        Assert.Contains("Full screen movie: zalrefen1080.mp4", Output);
        Engine.Run(0.8f);
        Assert.DoesNotContain("Activity indicator started", Output);
        Engine.Run(0.2f);
        Assert.Contains("Activity indicator started", Output);
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void MenuButtonsSwitchPanelsWithAClickEach()
    {
        LoadMenu();
        AudioSource audio = menu.GetComponent<AudioSource>();
        Assert.True(menu.mainMenu.activeSelf);

        menu.BtnPlay();
        Assert.True(menu.dailLevelSelection.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);
        menu.dailLevelSelection.GetComponent<LevelSelection>().BackFromLevelSelection();
        Assert.False(menu.dailLevelSelection.activeSelf);
        menu.BtnHelp();
        Assert.True(menu.helpScreen.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);
        menu.BackFromHelp();
        Assert.False(menu.helpScreen.activeSelf);
        Assert.True(menu.mainMenu.activeSelf);
        // The four clicks so far (play, back from levels, help, back from help) must each have
        // played the button sound.
        Assert.Equal(4, audio.played.Count(clip => clip == menu.buttonSound));

        menu.playerSelection.SetActive(true);
        // Leaving car selection reloads the main menu scene after a frame, so a new CanvasMenu
        // replaces the cached one and exactly one more clip is played.
        menu.BackFromSelection();
        Engine.Step(Engine.FrameTime);
        Assert.NotSame(menu, Object.FindObjectOfType<CanvasMenu>());
        Assert.Equal("MainMenu", ActiveScene);
        Assert.Single(audio.played.Skip(4));
    }

    [Fact]
    public void ExitAsksFirstAndYesQuits()
    {
        LoadMenu();
        menu.BtnExit();
        Assert.True(menu.exitMenu.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);
        menu.BtnExitNo();
        Assert.False(menu.exitMenu.activeSelf);
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(Application.quitting);

        menu.BtnExit();
        menu.BtnExitYes();
        Assert.True(Application.quitting);
    }

    [Fact]
    public void RateUsAndMoreFunOpenTheSdkAddresses()
    {
        LoadMenu();
        // The rate-us panel is shown directly in place of the main menu so that each answer's
        // return to the main menu can be seen.
        menu.mainMenu.SetActive(false);
        menu.rateUsMenu.SetActive(true);
        menu.BtnRateUsNo();
        Assert.DoesNotContain("Open URL", Output);
        Assert.True(menu.mainMenu.activeSelf);

        menu.rateUsMenu.SetActive(true);
        menu.BtnRateUsYes();
        Assert.Contains("Open URL: " + ZalrefenSdk.Instance.RateUsURL(), Output);
        Assert.False(menu.rateUsMenu.activeSelf);
        Assert.True(menu.mainMenu.activeSelf);
        menu.BtnMoreFun();
        Assert.Contains("Open URL: " + ZalrefenSdk.Instance.MoreFunURL(), Output);
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndStoresTheChoice()
    {
        // With level 2 unlocked, buttons 0 to 2 must be enabled with no sprite, and every higher
        // one disabled and showing the lock sprite.
        Preferences.Instance.UnlockLevel = 2;
        LoadMenu();
        menu.BtnPlay();
        Engine.Step(Engine.FrameTime);
        LevelSelection levels = menu.dailLevelSelection.GetComponent<LevelSelection>();
        for (int i = 0; i < levels.levels.Length; i++)
        {
            Assert.Equal(i <= 2, levels.levels[i].enabled);
            Assert.Equal(i <= 2 ? null : levels.lockSprite, levels.levels[i].GetComponent<Image>().sprite);
        }

        levels.SelectLevel(2);
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.False(menu.dailLevelSelection.activeSelf);
        Assert.True(menu.playerSelection.activeSelf);
    }

    [Fact]
    public void NextAndPreviousShowEachCarWithinTheFive()
    {
        // Car 2 is marked owned while car 1 is left unowned, so stepping forward shows a price and
        // buy button for car 1 and the start button for car 2.
        Preferences.Instance.Player2 = 1;
        PlayerSelection cars = OpenCars();

        cars.BtnNext();
        Assert.Same(cars.bodyMaterials[1], cars.body[0].material);
        Assert.True(cars.carsPricesObject[1].activeSelf);
        Assert.True(cars.carsHealht[1].activeSelf);
        Assert.False(cars.carsHealht[0].activeSelf);
        Assert.True(cars.btnBuy.activeSelf);
        Assert.False(cars.btnStart.activeSelf);
        Assert.Equal(1, Preferences.Instance.PlayerNo);

        cars.BtnNext();
        Assert.False(cars.carsPricesObject[2].activeSelf);
        Assert.True(cars.btnStart.activeSelf);
        Assert.False(cars.btnBuy.activeSelf);
        // Two more steps reach car 4, the last of five, where Next is disabled; four steps back
        // reach car 0, where Previous is disabled and start shows with no purchase.
        cars.BtnNext();
        cars.BtnNext();
        Assert.Equal(4, Preferences.Instance.PlayerNo);
        Assert.False(cars.btnNext.enabled);
        Assert.True(cars.btnPrevous.enabled);

        for (int i = 0; i < 4; i++)
            cars.BtnPrevious();
        Assert.Same(cars.bodyMaterials[0], cars.body[0].material);
        Assert.Equal(0, Preferences.Instance.PlayerNo);
        Assert.False(cars.btnPrevous.enabled);
        Assert.True(cars.btnNext.enabled);
        Assert.True(cars.btnStart.activeSelf);
    }

    [Fact]
    public void BuyingACarCostsItsPriceOnlyWhenThePointsSuffice()
    {
        // 4500 points buy car 1 and leave 1500, so its price is 3000; those 1500 then fall short
        // for car 2, which must leave the score and ownership unchanged.
        Preferences.Instance.Score = 4500;
        PlayerSelection cars = OpenCars();
        cars.BtnNext();
        cars.btnBuyPlayer();
        Assert.Equal(1500, Preferences.Instance.Score);
        Assert.Equal(1, Preferences.Instance.Player1);
        Assert.True(cars.btnStart.activeSelf);
        Assert.False(cars.btnBuy.activeSelf);
        Assert.False(cars.carsPricesObject[1].activeSelf);

        cars.BtnNext();
        // Clearing the score text reveals whether the failed purchase rewrites it with the
        // unchanged score.
        cars.scoreText.text = "";
        cars.btnBuyPlayer();
        Assert.Equal(1500, Preferences.Instance.Score);
        Assert.Equal(0, Preferences.Instance.Player2);
        Assert.True(cars.btnBuy.activeSelf);
        Assert.Equal("1500", cars.scoreText.text);
    }

    [Fact]
    public void StartStoresTheShownCarAndLoadsTheLoadingScene()
    {
        PlayerSelection cars = OpenCars();
        cars.BtnNext();
        // A stale car number is written first so the test can tell that SelectPlayer stores the
        // shown car, car 1, instead of keeping the stored value.
        Preferences.Instance.PlayerNo = 3;
        cars.SelectPlayer();
        Engine.Step(Engine.FrameTime);
        Assert.Equal(1, Preferences.Instance.PlayerNo);
        Assert.Equal("LoadingSciene", ActiveScene);
    }

    [Fact]
    public void ShowroomCarTurnsThirtyDegreesASecond()
    {
        LoadMenu();
        Transform car = GameObject.Find("ShowroomCar").transform;
        float before = car.eulerAngles.y;
        Engine.Run(1f);
        // The y turn over one simulated second is compared to two decimals, and x staying 0 shows
        // the car turns only about the vertical axis.
        Assert.Equal(30f, car.eulerAngles.y - before, 2);
        Assert.Equal(0f, car.eulerAngles.x, 2);
    }

    [Fact]
    public void HelpToggleShowsOnePanelAndHidesTheOther()
    {
        LoadMenu();
        menu.BtnHelp();
        Engine.Step(Engine.FrameTime);
        SwitchPanels help = Object.FindObjectOfType<SwitchPanels>();
        help.GetComponent<Toggle>().isOn = false;
        Assert.False(help.Menu.activeSelf);
        Assert.True(help.Panel.activeSelf);
        help.GetComponent<Toggle>().isOn = true;
        Assert.True(help.Menu.activeSelf);
        Assert.False(help.Panel.activeSelf);
    }

    [Fact]
    public void PreferencesSaveEachValueUnderItsKeyAndResetToDefaults()
    {
        Preferences saved = Preferences.Instance;
        saved.PlayerNo = 3;
        saved.Level = 4;
        saved.UnlockLevel = 5;
        saved.UnlockPlayer = 2;
        saved.RateUs = 0;
        saved.Score = 600;
        saved.Player1 = 1;
        saved.Player2 = 2;
        saved.Player3 = 3;
        saved.Player4 = 4;
        // Reading with a default of -1 keeps a never-saved key from passing as a stored 0, which
        // matters for _rateUs.
        string[] keys = { "Player", "Level", "_unlockLevel", "_unlockPlayer", "_rateUs", "score", "Player1", "Player2", "Player3", "Player4" };
        Assert.Equal(new[] { 3, 4, 5, 2, 0, 600, 1, 2, 3, 4 }, keys.Select(key => PlayerPrefs.GetInt(key, -1)));

        saved.Reset();
        Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { saved.PlayerNo, saved.Level, saved.UnlockLevel, saved.Score });
    }
}
