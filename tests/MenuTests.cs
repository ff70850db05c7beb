/*
 * Drives the game's scenes through the World harness and checks the menu, shop, repair, rank and
 * save behaviour end to end. xUnit makes a new instance for each test, so the constructor resets
 * the world and the PlayerPrefs/Stats state before every test. Each test loads a scene, runs
 * scripted steps through World.Do ("key", "wait" in seconds, "call Type.Method args"), and then
 * inspects components, PlayerPrefs and Stats. Most tests end by asserting EngineLoop.LastError is
 * null, so an exception thrown inside a script during the run still fails the test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The locale is pinned because the asserted texts ("12 stations", "Reach level 15 to unlock")
    /// are the English forms.
    /// </summary>
    public MenuTests() { World.Fresh(); Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8"); }

    /// <summary>
    /// Scene switches are detected by polling this name after waits.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    // Experience that makes the shown level (curLevel + 1) exactly that one.
    static int ExpFor(int shownLevel) { return 50 * (shownLevel - 1) * shownLevel; }

    /// <summary>
    /// Skin checks compare texture names such as "train0_colour3" rather than colours, read from
    /// the shared material's _MainTex.
    /// </summary>
    static string Skin(Renderer r) { return r.sharedMaterial.GetTexture("_MainTex").name; }

    /// <summary>
    /// Stores a DateTime as six separate ints. The tests pass a time in the past so that a running
    /// repair looks as if it began that many minutes ago.
    /// </summary>
    static void SaveRepairStart(DateTime t)
    {
        PlayerPrefs.SetInt("yr0", t.Year); PlayerPrefs.SetInt("mh0", t.Month); PlayerPrefs.SetInt("dy0", t.Day);
        PlayerPrefs.SetInt("hr0", t.Hour); PlayerPrefs.SetInt("me0", t.Minute); PlayerPrefs.SetInt("sd0", t.Second);
    }

    /// <summary>
    /// Timeline: the bar is only partly filled right after the load and full one second later. At
    /// 14.5 s the scene is still "loading", and by 15.5 s it is "menu", so the splash holds for
    /// about 15 s.
    /// </summary>
    [Fact]
    public void Loading_fills_bar_holds_splash_15s_then_menu()
    {
        World.Load("loading");
        var bar = World.Get<LoadProgressBar>();
        Assert.InRange(bar.loadIm.fillAmount, 0.0001f, 0.5f);
        World.Do("wait 1");
        Assert.Equal(1f, bar.loadIm.fillAmount);
        Assert.True(bar.startScreen.activeSelf);
        World.Do("wait 13.5");
        Assert.Equal("loading", Scene);
        World.Do("wait 1");
        Assert.Equal("menu", Scene);
        Assert.Null(EngineLoop.LastError);
        // With the ads bought off there is no splash window to wait for.
        World.Fresh();
        // With the ads off, the start screen never appears, and one second is enough to reach the
        // menu.
        AMEvents.Ad.Banner.DisableAd();
        World.Load("loading");
        Assert.False(World.Get<LoadProgressBar>().startScreen.activeSelf);
        World.Do("wait 1");
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void Menu_play_choose_train_and_line_back_units_and_start()
    {
        World.Load("menu");
        // The first Check flips systemSpeed from the fresh value 0 to 1. The reload then shows the
        // menu reading the setting back at start, with the unselected unit's label at alpha 0.5. A
        // second Check flips it back.
        World.Do("call MenuController.Check");
        Assert.Equal(1, PlayerPrefs.GetInt("systemSpeed"));
        World.Load("menu");
        var menu = MenuController.Instance;
        Assert.Equal(0.5f, menu.Kph.color.a);
        Assert.Equal(1f, menu.Mph.color.a);
        World.Do("call MenuController.Check");
        Assert.Equal(0, PlayerPrefs.GetInt("systemSpeed"));
        Assert.Equal(1f, menu.Kph.color.a);
        Assert.Equal(0.5f, menu.Mph.color.a);

        var mgc = World.Get<MGC>().MGButton;
        var front = World.Get<FrontCamera>();
        var cuts = World.Get<CutScenesMenu>();
        var bars = World.Get<TrainStatistic>().trainStat;
        Assert.True(mgc.activeSelf);
        // Return starts a transition to train selection. The 3 s wait lets it finish before the
        // panels and the hidden MGC button are checked.
        World.Do("key Return", "wait 3");
        Assert.Equal(MenuController.statusMenu.selectTrains, menu.StatusMenu);
        Assert.True(menu.TrainChooseGUI.activeSelf && menu.InfoBtn.activeSelf && menu.NextButton.activeSelf);
        Assert.False(mgc.activeSelf);
        Assert.Equal("81-714.2М", World.Text("NameUI"));
        Assert.Equal("115км/ч", World.Text("MaxPutUI"));
        // Fill amounts are rounded to two places so float noise does not break the comparison of
        // the four stat bars.
        Assert.Equal(new[] { 0.3, 0.45, 0.8, 0.4 }, bars.Select(b => Math.Round(b.fillAmount, 2)));

        // With the front camera on, NextTrain moves it to frontCamPos[1], the slot for train index
        // 1, which differs from train 0's slot.
        World.Do("call FrontCamera.SetFrontCam", "wait 1.5", "call MenuController.NextTrain", "wait 1.5");
        Assert.Equal("81-717.1", World.Text("NameUI"));
        Assert.Equal(new[] { 0.4, 0.55, 0.75, 0.5 }, bars.Select(b => Math.Round(b.fillAmount, 2)));
        Assert.Equal(front.frontCamPos[1].localPosition, front.FrontCam.transform.localPosition);
        Assert.NotEqual(front.frontCamPos[0].localPosition, front.frontCamPos[1].localPosition);
        Assert.True(front.FrontCam.activeSelf);
        Assert.False(front.MainCam.activeSelf);

        // cameraItems is indexed by the current train, here 1. The info scroll enables only its
        // first camera, and after 5 s the second takes over.
        var cams = cuts.cameraItems[1].listCameras;
        World.Do("call MenuController.OpenInfoScroll");
        Assert.True(cuts.TrainsCut[1].activeSelf);
        Assert.False(cuts.MainCam.activeSelf);
        Assert.Equal(new[] { true, false, false }, cams.Take(3).Select(c => c.enabled));
        World.Do("wait 5");
        Assert.Equal(new[] { false, true, false }, cams.Take(3).Select(c => c.enabled));

        // BackBtn undoes everything the selection opened: the canvases, the front camera and the
        // cut-scene objects. The main camera and the MGC button come back.
        World.Do("call MenuController.BackBtn");
        Assert.Equal(MenuController.statusMenu.main, menu.StatusMenu);
        Assert.False(menu.CanvasSelectTrains.activeSelf || menu.InfoBtn.activeSelf || menu.NextButton.activeSelf);
        Assert.False(front.FrontCam.activeSelf || cuts.TrainsCut.Any(t => t.activeSelf));
        Assert.True(front.MainCam.activeSelf && mgc.activeSelf);

        World.Do("key Return", "wait 3", "call MenuController.GoToMapSelect", "wait 2.5");
        Assert.Equal(MenuController.statusMenu.selectMap, menu.StatusMenu);
        Assert.True(menu.CanvasSelectMaps.activeSelf && menu.NextBtnMap.activeSelf && MenuScores.Instance.PlayMapButton.activeSelf);
        Assert.Equal("Ring line", World.Text("NameLine"));
        Assert.Equal("12 stations", World.Text("NumStations"));
        Assert.Equal("14.9 km", World.Text("Distance"));
        // The red line is locked at level 1: starting keeps the ring line.
        World.Do("call MenuController.NextMap");
        // A locked line hides the play button but leaves MapSelect at 0, so a start from here
        // would still use the ring line.
        Assert.False(MenuScores.Instance.PlayMapButton.activeSelf);
        Assert.Equal("Reach level 15 to unlock", World.Text("BlockText"));
        Assert.Equal(0, menu.MapSelect);
        // Back to the main menu from a later line: the lines start again from the ring line.
        string second = World.Text("NameLine");
        World.Do("call MenuController.NextMap", "call MenuController.BackBtn", "wait 3", "key Return", "wait 3", "call MenuController.GoToMapSelect", "wait 2.5", "call MenuController.NextMap");
        Assert.Equal(second, World.Text("NameLine"));
        // The 16 s wait covers the roughly 15 s loading splash measured in the first test, ending
        // in game0.
        World.Do("call MenuController.GoToLevel");
        Assert.Equal("loading", Scene);
        World.Do("wait 16");
        Assert.Equal("game0", Scene);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Train_unlocked_by_rank_is_bought_with_silver_or_gold()
    {
        // ExpFor(15) = 50 * 14 * 15 = 10500, just enough for level 15, where train 1 unlocks. 400
        // silver is below its 500 price.
        Stats.Exp = ExpFor(15);
        Stats.Silver = 400;
        World.Load("menu");
        var scores = MenuScores.Instance;
        var shop = ShopSubway.Instance;
        World.Do("key Return", "wait 3", "call MenuController.NextTrain");
        Assert.True(scores.BuyTrainButton.activeSelf);
        Assert.False(scores.PlayButtonTrain.activeSelf);
        Assert.Equal(("500", "50"), (shop.PriceSilver.text, shop.PriceGold.text));

        // A failed silver payment tints the button so its green channel reaches 0 (compared to one
        // decimal place). The shop is then hidden so the next step can show that a failed gold
        // payment opens it.
        World.Do("call ShopSubway.tryPaySilver");
        Assert.Equal(0f, shop.SilverBtn.color.g, 1);
        MenuController.Instance.Shop.SetActive(false);
        World.Do("call ShopSubway.tryPayGold");
        Assert.True(MenuController.Instance.Shop.activeSelf);
        Assert.False(Stats.IsTrainBuyed(1));
        // Nothing is charged. The fresh gold balance of 15 is below the 50 gold price.
        Assert.Equal((400, 15), (Stats.Silver, Stats.Gold));

        // 60 - 50 leaves 10 gold. Silver stays at 400, and the tint on the silver button is
        // cleared once the purchase lands.
        Stats.Gold = 60;
        World.Do("call ShopSubway.tryPayGold", "wait 2.5");
        Assert.True(Stats.IsTrainBuyed(1));
        Assert.Equal(("400", "10"), (shop.SilverUI[0].text, shop.GoldUI[0].text));
        Assert.Equal(Color.white, shop.SilverBtn.color);
        Assert.True(scores.PlayButtonTrain.activeSelf && scores.enableSelect[0].activeSelf);
        Assert.False(scores.BuyTrainButton.activeSelf || scores.blockSelect[0].activeSelf || scores.PricesLogos[0].activeSelf);

        // Train 2 needs level 40, so it shows the lock, not the buy button.
        World.Do("call MenuController.NextTrain");
        Assert.True(scores.LockButtonTrain.activeSelf);
        Assert.False(scores.BuyTrainButton.activeSelf);
        Assert.Equal("Reach level 40 to unlock", World.Text("BlockText"));
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Train_colour_is_saved_and_carried_into_the_round()
    {
        World.Load("menu");
        var skin = ChangeSkinTrain.Instance;
        World.Do("key Return", "wait 3");
        // Each train has four swatches: train 0 uses AllColors[0..3] and train 1 uses
        // AllColors[4..7].
        Assert.Equal(skin.AllColors.Take(4).Select(c => (Color)c), skin.ColorInterface.Select(i => i.color));
        // SetColor stores the index under "trainColor0" for the current train and swaps the
        // texture on its main carriage.
        World.Do("call ChangeSkinTrain.SetColor 3");
        Assert.Equal(3, PlayerPrefs.GetInt("trainColor0"));
        Assert.Equal("train0_colour3", Skin(skin.MainVagon[0]));
        Assert.Equal(new[] { false, false, false, true }, skin.CurrentColor.Select(i => i.enabled));

        World.Do("call MenuController.NextTrain");
        Assert.Equal(skin.AllColors.Skip(4).Take(4).Select(c => (Color)c), skin.ColorInterface.Select(i => i.color));
        Assert.Equal("train1_colour0", Skin(skin.MainVagon[1]));
        Assert.True(skin.CurrentColor[0].enabled);
        // Returning to train 0 restores colour 3 from the save, and SkinSave reports the same
        // texture.
        World.Do("call MenuController.PrevTrain");
        Assert.Equal("train0_colour3", Skin(skin.MainVagon[0]));
        Assert.Equal("train0_colour3", SkinSave.GetSkin().name);
        Assert.True(skin.CurrentColor[3].enabled);

        // The player train's Body renderer in game0 carries the saved colour.
        World.Do("call MenuController.GoToMapSelect", "call MenuController.GoToLevel", "wait 16");
        Assert.Equal("game0", Scene);
        Assert.Equal("train0_colour3", Skin(Train.player.transform.Find("Body").GetComponent<Renderer>()));
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Trips_wear_the_train_to_damaged_and_the_repair_restores_it()
    {
        World.Load("game0");
        // After these steps train 0 has worn down to speed 16 and fill 0.19, and the menu then
        // marks it damaged.
        World.Do("call GameController.StopTrainChoose", "key J", "key J", "key J");
        Assert.Equal(16f, Stats.GetSpeedTrain(0));
        Assert.Equal(0.19f, Stats.GetSpeedTrainFill(0), 3);

        World.Load("menu");
        var stat = World.Get<TrainStatistic>();
        // The stat colours are set to known values so the damaged bar can be compared with
        // Color.red.
        stat.red = Color.red; stat.blue = Color.white;
        World.Do("key Return", "wait 3");
        var scores = MenuScores.Instance;
        Assert.True(Stats.GetDamaged(0));
        Assert.True(scores.RepairButton.activeSelf);
        Assert.False(scores.PlayButtonTrain.activeSelf || scores.ColorSelect.activeSelf);
        Assert.Equal(Color.red.ToString(), stat.trainStat[0].color.ToString());
        Assert.Equal(0.19f, stat.trainStat[0].fillAmount, 2);

        Stats.Gold = 10;
        var repair = RepairManager.Instance;
        // Starting the repair clears the damaged flag and shows a 20 minute countdown. The pattern
        // also accepts 19:5x in case a few seconds have passed.
        World.Do("call RepairManager.SetRepair", "call MenuScores.checkAccess 0", "wait 0.1");
        Assert.False(Stats.GetDamaged(0));
        Assert.True(scores.RepairWindow.activeSelf);
        Assert.Matches("00:(20:00|19:5\\d)", repair.textTimer.text);
        // 10 gold is below the repair price of 15, so the shop opens and the gold is unchanged.
        repair.Shop.SetActive(false);
        World.Do("call RepairManager.TryPayRepair");
        Assert.True(repair.Shop.activeSelf);
        Assert.Equal(10, Stats.Gold);

        // Back five minutes later: still in repair, not marked damaged again, the countdown goes on.
        SaveRepairStart(DateTime.Now.AddMinutes(-5));
        // With a start saved 5 minutes ago, about 15:00 remains and progress is about 5/20 = 0.25.
        World.Load("menu");
        World.Do("key Return", "wait 4.5");
        scores = MenuScores.Instance;
        Assert.False(Stats.GetDamaged(0));
        Assert.True(scores.RepairWindow.activeSelf);
        Assert.Matches("00:1(5:00|4:5\\d)", RepairManager.Instance.textTimer.text);
        Assert.InRange(RepairManager.Instance.progress.fillAmount, 0.24f, 0.27f);

        // A start 21 minutes ago is past the 20 minutes, so the repair ends and train 0 gets its
        // defaults back: speed 32 and fill 0.3.
        SaveRepairStart(DateTime.Now.AddMinutes(-21));
        World.Do("call MenuScores.checkAccess 0", "wait 1.5");
        Assert.False(Stats.RepairProccess(0));
        Assert.Equal((32f, 0.3f), (Stats.GetSpeedTrain(0), Stats.GetSpeedTrainFill(0)));
        Assert.True(scores.PlayButtonTrain.activeSelf);
        Assert.False(scores.RepairWindow.activeSelf);
        Assert.Equal(0.3f, World.Get<TrainStatistic>().trainStat[0].fillAmount, 2);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Paying_15_gold_ends_the_repair_at_once()
    {
        // One wear step is enough to make the repair available. The fresh 15 gold pays it exactly,
        // leaving 0.
        Stats.SetSpeedTrain(0);
        World.Load("menu");
        World.Do("key Return", "wait 3", "call RepairManager.SetRepair", "call MenuScores.checkAccess 0", "call RepairManager.TryPayRepair");
        Assert.Equal(0, Stats.Gold);
        Assert.False(RepairManager.Instance.RepairWindow.activeSelf);
        Assert.True(MenuScores.Instance.PlayButtonTrain.activeSelf);
        Assert.Equal((32f, false), (Stats.GetSpeedTrain(0), Stats.RepairProccess(0)));
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Statistics_window_counts_up_and_reward_raises_the_rank()
    {
        PlayerPrefs.SetInt("trips", 3); PlayerPrefs.SetInt("passengers", 40); PlayerPrefs.SetInt("tickets", 1);
        // 10500 - 15 = 10485 exp shows level 14. The reward adds 15, reaching exactly 10500 and
        // level 15.
        Stats.Exp = ExpFor(15) - 15;
        World.Load("menu");
        var sp = StatisticPlayer.Instance;
        Assert.Equal("14", sp.MainLevel.text);
        Assert.Equal("Driver, 3rd class", World.Text("Zvanie"));
        Assert.Equal("Next rank at level 15", World.Text("NewRank"));

        World.Do("wait 1.5", "call StatisticPlayer.OpenInfo");
        Assert.True(sp.InfoWindow.activeSelf && sp.Canvas.activeSelf);
        Assert.False(sp.Menu.activeSelf || sp.LevelTop.activeSelf);
        // The numbers count up after the window opens: passengers reads 2 at first and reaches 40
        // after another second.
        Assert.Equal("2", sp.Passengers.text);
        World.Do("wait 1");
        Assert.Equal(("3", "40", "1"), (sp.Trips.text, sp.Passengers.text, sp.Tickets.text));
        World.Do("call StatisticPlayer.CloseInfo");
        Assert.False(sp.InfoWindow.activeSelf);
        Assert.True(sp.Menu.activeSelf && sp.LevelTop.activeSelf);

        World.Do("call StatisticPlayer.ResultReward");
        Assert.Equal("15", sp.MainLevel.text);
        Assert.Equal((1, 40), (PlayerPrefs.GetInt("persImage"), PlayerPrefs.GetInt("howNext")));
        Assert.Equal(new[] { false, true, false, false }, sp.Pers.Select(p => p.enabled));
        // The main fill is exp over the next threshold: ExpFor(16) = 50 * 15 * 16 = 12000, giving
        // 10500 / 12000 = 0.875.
        Assert.Equal(10500f / 12000, sp.FillMainScreen.fillAmount, 3);
        World.Load("menu");
        Assert.Equal("Driver, 2nd class", World.Text("Zvanie"));
        Assert.Equal("Next rank at level 40", World.Text("NewRank"));
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Wear_stops_at_its_floors_and_repair_resets_the_defaults()
    {
        // Speed wear takes 4 per call from train 0's 32 and stops at the floor of 15.
        Assert.Equal(new[] { 28f, 24, 20, 16, 15, 15 }, Enumerable.Range(0, 6).Select(_ => { Stats.SetSpeedTrain(0); return Stats.GetSpeedTrain(0); }));
        // Train 2's fill drops by 0.09, from 0.6 to 0.51.
        Stats.SetSpeedTrainFill(2);
        Assert.Equal(0.51f, Stats.GetSpeedTrainFill(2), 3);
        // Train 3's fill drops by 0.12 from 0.7. The step after 0.22 would reach 0.10, so it stops
        // at the floor of 0.19.
        Assert.Equal(new[] { 0.58, 0.46, 0.34, 0.22, 0.19, 0.19 }, Enumerable.Range(0, 6).Select(_ => { Stats.SetSpeedTrainFill(3); return Math.Round(Stats.GetSpeedTrainFill(3), 3); }));
        Assert.Equal(new[] { 32f, 34, 38, 36, 28 }, Enumerable.Range(0, 5).Select(i => { Stats.ResetMaxSpeed(i); return Stats.GetSpeedTrain(i); }));
        Assert.Equal(new[] { 0.3f, 0.4f, 0.6f, 0.7f, 0.3f }, Enumerable.Range(0, 5).Select(i => { Stats.ResetMaxSpeedFill(i); return Stats.GetSpeedTrainFill(i); }));
        // Setting the repair flag either way clears the damaged flag.
        Stats.SetDamaged(1, true);
        Stats.SetRepair(1, true);
        Assert.Equal((false, true), (Stats.GetDamaged(1), Stats.RepairProccess(1)));
        Stats.SetDamaged(1, true);
        Stats.SetRepair(1, false);
        Assert.Equal((false, false), (Stats.GetDamaged(1), Stats.RepairProccess(1)));
    }

    // A train and its line need both the rank and the purchase (here with silver).
    [Theory]
    [InlineData(1, 15, 500)]
    [InlineData(2, 40, 1500)]
    [InlineData(3, 60, 3000)]
    public void Train_and_line_open_at_their_rank_once_bought(int train, int level, int price)
    {
        // ExpFor(level - 1) leaves the player one level short of the unlock.
        Stats.Exp = ExpFor(level - 1);
        World.Load("menu");
        var s = MenuScores.Instance;
        Assert.False(s.checkAccess(train));
        Assert.True(s.LockButtonTrain.activeSelf);
        Assert.Equal("Reach level " + level + " to unlock", s.BlockText.text);
        Assert.False(s.checkMap(train));

        Stats.Exp = ExpFor(level);
        World.Load("menu");
        s = MenuScores.Instance;
        Assert.True(s.checkAccess(train));
        Assert.True(s.BuyTrainButton.activeSelf);
        Assert.True(s.checkMap(train));
        Assert.False(s.PlayMapButton.activeSelf);
        // Trains are zero-based in code and one-based in the text. blockSelect and enableSelect
        // start at train 1, hence train - 1.
        Assert.Equal("Buy train " + (train + 1) + " to open this line", s.BlockText.text);
        Assert.True(s.blockSelect[train - 1].activeSelf);

        // Exactly the price in silver, so a successful purchase leaves 0.
        Stats.Silver = price;
        World.Do("call ShopSubway.tryPaySilver", "wait 2.5");
        Assert.Equal(0, Stats.Silver);
        Assert.Equal("0", ShopSubway.Instance.SilverUI[0].text);
        Assert.True(s.PlayButtonTrain.activeSelf && s.enableSelect[train - 1].activeSelf);
        Assert.False(s.blockSelect[train - 1].activeSelf);
        Assert.True(s.checkMap(train) && s.PlayMapButton.activeSelf);
    }

    [Fact]
    public void Saved_progress_survives_a_restart()
    {
        World.Load("menu");
        World.Do("call MenuController.Check", "key Return", "wait 3", "call ChangeSkinTrain.SetColor 2", "call StatisticPlayer.ResultReward");
        // Fresh resets the saves, so every value reads 0. Pointing FilePath back at the kept file
        // loads the saved values again.
        var file = PlayerPrefs.FilePath;
        World.Fresh();
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("systemSpeed"), PlayerPrefs.GetInt("trainColor0"), Stats.Exp));
        PlayerPrefs.FilePath = file;
        World.Load("menu");
        Assert.Equal(0.5f, MenuController.Instance.Kph.color.a);
        // One ResultReward from 0 exp gives 15.
        Assert.Equal(15, Stats.Exp);
        World.Do("key Return", "wait 3");
        Assert.Equal("train0_colour2", Skin(ChangeSkinTrain.Instance.MainVagon[0]));
        Assert.True(ChangeSkinTrain.Instance.CurrentColor[2].enabled);
    }
}
