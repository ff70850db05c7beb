/*
 * Runs the game's shop, ad, reward-timer, localization, depot, cheat-key and ball scenes
 * headlessly and checks what the player would see. Each test drives scenes through World: it loads
 * a scene, sends host command strings, then reads components, PlayerPrefs and the static Stats.
 * Because the constructor calls World.Fresh, every test starts with restored statics and an empty
 * PlayerPrefs file. Results that depend on the network are compared against the live Online value
 * rather than fixed values. Most tests end by checking that EngineLoop recorded no error.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Store, ads, reward timer, localization, depot, build-time cheats and the ball sample.
public class ServicesTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this resets statics and PlayerPrefs before
    /// each one; the collection attribute in World.cs keeps the tests from running at the same
    /// time.
    /// </summary>
    public ServicesTests() { World.Fresh(); }

    /// <summary>
    /// Read on every use, so the store tests follow the machine's real connection instead of
    /// assuming one.
    /// </summary>
    static bool Online { get { return AMUtils.AMNetwork.IsConnected(); } }

    [Fact]
    public void Store_shows_prices_and_every_button_comes_back_unpaid()
    {
        World.Load("menu");
        World.Do("wait 1.5");
        var shop = World.Get<ShopSubway>();
        var beijing = World.Get<ShopBeijing>();
        var hp = World.Get<HPRemove>();
        // Offline the store's start-up fails: no prices, the "no internet" rows instead.
        Assert.Equal(Online, DDDStoreManager.Instance.inited);
        // Compares the first four pack prices plus the Beijing price in one ordered sequence, and
        // only when online, since offline the labels are disabled and hold no prices.
        if (Online) Assert.Equal(new[] { "$1.99", "$0.99", "$2.99", "$4.99", "$2.99" }, shop.prices.Take(4).Select(p => p.text).Append(beijing.Price.text));
        Assert.All(shop.prices, p => Assert.Equal(Online, p.enabled));
        Assert.All(shop.NoInternet, g => Assert.Equal(!Online, g.activeSelf));
        Assert.Equal((Online, !Online), (beijing.Price.enabled, beijing.NoInternet.enabled));
        int gold = Stats.Gold, silver = Stats.Silver, exp = Stats.Exp;
        // Every purchase and restore entry point is hit once; the final wait gives the store's
        // fail callbacks time to run before anything is checked.
        World.Do("call ShopSubway.BuyPack 1", "call ShopSubway.BuyPack 3", "call ShopSubway.NoAds", "call ShopSubway.Restore",
            "call ShopBeijing.BuyTrain", "call ShopBeijing.BuyNoAds", "call ShopBeijing.Restore", "call HPRemove.Remove",
            "call InAppSubway.BuyNoADS", "wait 4");
        // Compared as one tuple, so a credit to any of the three currencies fails the test.
        Assert.Equal((gold, silver, exp), (Stats.Gold, Stats.Silver, Stats.Exp));
        Assert.All(DDDStoreManager.Instance.nonconsumables, i => Assert.False(i.bought));
        Assert.False(AMEvents.Ad.Banner.IsAdDisabled());
        Assert.False(PlayerPrefs.HasKey("boughtTrain"));
        Assert.True(shop.priceNoAds.activeSelf);
        Assert.True(hp.RemoveBtn.activeSelf);
        Assert.True(beijing.RemoveBtn.activeSelf);
        Assert.Null(EngineLoop.LastError);
    }

    // Rule: every Buy fails unpaid (the fail callback runs); only the store's own Purchase marks an
    // item bought and runs the pending success callback, once.
    [Fact]
    public void Store_answers_unpaid_and_only_a_purchase_credits_once()
    {
        World.Load("menu");
        World.Do("wait 1");
        var store = DDDStoreManager.Instance;
        var shop = World.Get<ShopSubway>();
        int gold = Stats.Gold;
        World.Do("call ShopSubway.BuyPack 3", "wait 1");
        Assert.Equal(gold, Stats.Gold);
        // Purchase is called twice, but the expected gold is only gold + 700, so the second call
        // must find no pending success callback to run.
        store.store.Purchase(store.FindItemByID("pack3"));
        store.store.Purchase(store.FindItemByID("pack3"));
        Assert.Equal(gold + 700, Stats.Gold);

        // BuyNoADS is expected to leave startWindow false and canShow true until the store's
        // Purchase completes it, which then clears canShow.
        World.Do("call InAppSubway.BuyNoADS");
        Assert.False(LoadProgressBar.startWindow);
        Assert.True(InAppSubway.canShow);
        Assert.False(store.nonconsumables[0].bought);
        store.store.Purchase(store.nonconsumables[0]);
        Assert.False(InAppSubway.canShow);
        // The wait lets the UI react to the no-ads purchase: the banner disables, the no-ads price
        // is replaced by the bought marker, and both remove buttons hide.
        World.Do("wait 1.5");
        Assert.True(AMEvents.Ad.Banner.IsAdDisabled());
        Assert.False(shop.priceNoAds.activeSelf);
        Assert.True(shop.BuyedAds.activeSelf);
        Assert.False(World.Get<HPRemove>().RemoveBtn.activeSelf);
        Assert.False(World.Get<ShopBeijing>().RemoveBtn.activeSelf);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Ad_cross_and_interstitials_drive_prompts_music_and_pause()
    {
        World.Load("loading");
        World.Do("wait 0.5");
        var logo = World.Get<LoaderNoInternet>().logoInternet;
        World.Do("cross");
        // The no-internet logo on the loading screen follows the live connection state.
        Assert.Equal(!Online, logo.enabled);
        // The cross offers no-ads; unpaid, the splash closes, and in the menu an interstitial
        // silences the music until the next tap; its end clears the start window once.
        World.Do("wait 1");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        var music = MusicPlayer.Instance.gameObject;
        Assert.False(music.activeSelf);
        Assert.False(HelperAlarm.look);
        // A press held for 0.1 s and then released counts as the tap that brings the menu music
        // back after the interstitial.
        Input.SetMouseButton(0, true);
        World.Do("wait 0.1");
        Input.SetMouseButton(0, false);
        Assert.True(music.activeSelf);
        World.Do("cross");
        Assert.True(World.Get<HelperAlarm>().ts.enabled);
        Assert.Equal(!Online, World.Get<CrossNoConnect>().logoInternet.enabled);
        // Switched off and on again, the no-internet warning still answers the cross, once.
        var noConnect = World.Get<CrossNoConnect>().gameObject;
        // Each toggle is followed by a short wait so the object's disable and enable run before
        // the next step.
        noConnect.SetActive(false); World.Do("wait 0.1"); noConnect.SetActive(true); World.Do("wait 0.1");
        // Console output is captured and then restored in finally, so a throwing command can't
        // leave the rest of the run writing into this buffer.
        var log = new StringWriter(); var console = Console.Out;
        Console.SetOut(log);
        try { World.Do("cross"); } finally { Console.SetOut(console); }
        // Exactly one matching log line means the off/on cycle did not make the warning answer the
        // cross twice.
        Assert.Single(log.ToString().Split('\n'), l => l.Contains("NO INTERNET CHECK"));

        World.Load("game0");
        World.Do("call Tumbler.Click", "call Tumbler.Click", "call Tumbler.Click", "call Tumbler.Click", "wait 8");
        var banner = World.Get<BannerManual>();
        var menuMusic = MenuMusic.Instance.gameObject;
        // Showing the banner is expected to pause the game menu, keep the banner images hidden and
        // silence both music objects until Resume.
        World.Do("call BannerManual.ShowBanner", "wait 0.1");
        Assert.Equal(NGameMenu.NGameMenuState.Pause, NGameMenu.Instance.State);
        Assert.All(banner.img, i => Assert.False(i.enabled));
        Assert.False(music.activeSelf || menuMusic.activeSelf);
        World.Do("call NGameMenu.OnResumeButton_Click", "wait 0.1");
        Assert.True(music.activeSelf && menuMusic.activeSelf);
        // With ads disabled, a later ShowBanner must leave both music objects playing.
        AMEvents.Ad.Banner.DisableAd();
        banner.ShowBanner();
        Assert.True(music.activeSelf && menuMusic.activeSelf);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Reward_timer_daily_contract_and_girl_button()
    {
        World.Load("menu");
        var timer = World.Get<timerContent>();
        World.Do("call timerContent.Set", "call timerContent.timerActivate");
        Assert.False(timer.ActiveButton.activeSelf);
        Assert.True(timer.TimerObj.activeSelf);
        // The timer text uses unpadded fields; the extra values allow for up to two seconds
        // passing between starting the timer and reading it.
        Assert.Contains(timer.textTimer.text, new[] { "1:0:0", "0:59:59", "0:59:58" });
        Assert.Equal(1, PlayerPrefs.GetInt("timerReward"));
        // A restart resumes the saved countdown; once its hour is over the button comes back.
        Action<double> started = min =>
        {
            var t = DateTime.Now.AddMinutes(-min);
            // Each part of the start time is stored under its own key (yr, mh, dy, hr, me, sd).
            foreach (var (k, v) in new[] { ("yr", t.Year), ("mh", t.Month), ("dy", t.Day), ("hr", t.Hour), ("me", t.Minute), ("sd", t.Second) })
                PlayerPrefs.SetInt(k, v);
        };
        // A start 10.5 minutes ago leaves 60 − 10.5 = 49.5 minutes of the hour, so the text should
        // begin with "0:49:".
        started(10.5);
        World.Load("menu");
        timer = World.Get<timerContent>();
        Assert.StartsWith("0:49:", timer.textTimer.text);
        // A start 61 minutes ago is past the hour, so the menu load should show the button again
        // and reset timerReward to 0.
        started(61);
        World.Load("menu");
        timer = World.Get<timerContent>();
        Assert.True(timer.ActiveButton.activeSelf);
        Assert.False(timer.TimerObj.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("timerReward"));
        World.Do("call timerContent.Set", "call timerContent.timerActivate");
        Assert.True(timer.textTimer.enabled);

        var daily = World.Get<DailyContract>();
        // These are switched off first, so the asserts below show that OpenMenu and Agree turn
        // them back on themselves.
        foreach (var g in new[] { daily.Menu, daily.AgreeImage, daily.ResumeButton }) g.SetActive(false);
        World.Do("call DailyContract.OpenMenu");
        Assert.True(daily.Menu.activeSelf);
        Assert.False(daily.DailyButton.activeSelf);
        Assert.All(daily.GuiContainer, g => Assert.False(g.activeSelf));
        Assert.True(daily.contractMove.enabled);
        World.Do("call DailyContract.Agree");
        Assert.True(daily.AgreeImage.activeSelf && daily.ResumeButton.activeSelf);
        World.Do("call DailyContract.Close");
        Assert.False(daily.Menu.activeSelf);
        Assert.True(daily.DailyButton.activeSelf);
        Assert.All(daily.GuiContainer, g => Assert.True(g.activeSelf));

        var girl = World.Get<GirlPlayButtonControl>();
        // The action button replaces the idle one; after about 3 s both are hidden, and only the
        // menu's back button restores the idle button.
        World.Do("call GirlPlayButtonControl.PlayGirl");
        Assert.False(girl.GirlIdleBtn.activeSelf);
        Assert.True(girl.GirlActionBtn.activeSelf);
        World.Do("wait 3.1");
        Assert.False(girl.GirlActionBtn.activeSelf);
        Assert.False(girl.GirlIdleBtn.activeSelf);
        World.Do("call MenuController.BackBtn");
        Assert.True(girl.GirlIdleBtn.activeSelf);
        Assert.Null(EngineLoop.LastError);
    }

    [Theory]
    [InlineData("en_US.UTF-8", "View", "Start", "textureBanner")]
    [InlineData("ru_RU.UTF-8", "Просмотр", "Старт", "textureBannerTarget")]
    public void Texts_and_station_banners_follow_the_system_language(string lang, string view, string start, string banners)
    {
        // LANG is set before the fresh start and the scene loads, and restored in finally so later
        // tests run under the old value.
        var old = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            World.Fresh();
            World.Load("menu");
            World.Do("wait 0.5");
            Assert.Equal(view, World.Text("ViewLabel"));
            Assert.Equal(start, World.Text("PlayLabel"));
            World.Load("game0");
            var st = World.Get<ChangeTextureStations>();
            // English uses the textureBanner textures and Russian the textureBannerTarget ones;
            // the digit depends on the object and its material slot.
            Assert.Equal(banners + "2", st.Shablon.sharedMaterials[0].GetTexture("_MainTex").name);
            Assert.Equal(banners + "1", st.Shablon.sharedMaterials[1].GetTexture("_MainTex").name);
            Assert.Equal(banners + "0", st.Hepingmen.sharedMaterials[1].GetTexture("_MainTex").name);
            Assert.Null(EngineLoop.LastError);
        }
        finally { Environment.SetEnvironmentVariable("LANG", old); }
    }

    // Rule: an unknown key (or one in the wrong case) reads null, which a TextLoc shows blank.
    [Fact]
    public void Localizator_gives_null_for_an_unknown_key()
    {
        // Lookup is exact: a different case and the empty key both give null.
        Assert.Null(Localizator.GetString("no_such_key"));
        Assert.Null(Localizator.GetString("START"));
        Assert.Null(Localizator.GetString(""));
        World.Load("menu");
        // The key is changed after the scene loads, and the wait gives the component time to
        // refresh the label to blank.
        World.Get<TextLoc>().key = "no_such_key";
        World.Do("wait 0.5");
        Assert.Equal("", World.Text("ViewLabel"));
    }

    [Fact]
    public void Depot_buys_train_and_route_with_experience_then_plays()
    {
        // Set before the depot loads so the money label starts at "1000".
        Stats.Exp = 1000;
        World.Load("depo");
        var depo = World.Get<DepoController>();
        var ui = World.Get<DepoInterface>();
        Assert.True(ui.playButton.activeSelf);
        Assert.Equal("1000", World.Text("MoneyLabel"));
        World.Do("call DepoInterface.OnRightButtonClick");
        Assert.Equal(40, depo.currentTrain.vagonCapacity);
        Assert.True(ui.buyButton.activeSelf);
        Assert.False(ui.playButton.activeSelf);
        Assert.Equal("400", World.Text("PriceLabel"));
        // Buying the 400-priced train: 1000 − 400 = 600, and the new train becomes both available
        // and the current prefab.
        World.Do("call DepoInterface.OnBuyButtonClick");
        Assert.Equal("600", World.Text("MoneyLabel"));
        Assert.True(Stats.IsTrainAvailable(1));
        Assert.Equal(1, TrainSpawnManager.currentPrefab);
        Assert.True(ui.playButton.activeSelf);

        World.Do("call DepoInterface.OnPlayButtonClick", "call DepoInterface.OnRightButtonClick");
        Assert.True(ui.levelChooserWidget.activeSelf);
        Assert.Equal("300", World.Text("PriceLabel"));
        // The 300-priced route leaves 600 − 300 = 300; the next route costs 900, so that purchase
        // fails, Exp stays 300 and level 2 stays locked.
        World.Do("call DepoInterface.OnBuyButtonClick", "call DepoInterface.OnRightButtonClick", "call DepoInterface.OnBuyButtonClick");
        Assert.Equal(300, Stats.Exp);
        Assert.False(Stats.IsLevelAvailable(2));
        Assert.Equal("900", World.Text("PriceLabel"));
        // Stepping back selects the bought route, which sets spawner 1 as current; in game0 only
        // that spawner should hold a train.
        World.Do("call DepoInterface.OnLeftButtonClick");
        Assert.True(Stats.IsLevelAvailable(1));
        Assert.Equal(1, TrainSpawnManager.currentSpawner);
        World.Do("call DepoInterface.OnPlayButtonClick", "wait 0.1");
        Assert.Equal("game0", SceneManager.GetActiveScene().name);
        var spawners = World.Get<TrainSpawnManager>().spawners;
        Assert.NotNull(spawners[1].newTrain);
        Assert.Null(spawners[0].newTrain);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Build_time_cheats_hand_out_nothing()
    {
        World.Load("menu");
        // The keys are pressed only after the menu has settled; the asserts expect the start
        // values to be unchanged.
        World.Do("wait 1.5", "key R", "key W", "key S", "wait 0.1");
        var shop = World.Get<ShopSubway>();
        Assert.True(shop.ShopBtn.activeSelf);
        Assert.True(shop.PlusShop.enabled);
        Assert.Equal((0, 0, 15), (Stats.Exp, Stats.Silver, Stats.Gold));
        Assert.Equal("1", World.Get<StatisticPlayer>().MainLevel.text);
        Assert.False(PlayerPrefs.HasKey("passengers"));
        World.Load("game0");
        World.Do("wait 1");
        GameController.Instance.tickets = 3;
        // W is held down while R and S are pressed, so any key combination in the game scene must
        // leave tickets, speed, autobot mode and Exp unchanged.
        Input.SetKey(KeyCode.W, true);
        World.Do("key R", "key S", "wait 0.2");
        Assert.Equal(3, GameController.Instance.tickets);
        Assert.NotEqual(100f, Train.player.trainController.speed);
        Assert.False(UISpeedLeveler.autobotMode);
        Assert.Equal(0, Stats.Exp);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Ball_rolls_and_jumps_from_the_input_relative_to_the_camera()
    {
        World.Load("ball");
        var go = World.Get<Ball>().gameObject;
        // Turning the camera 90° about the vertical axis points its forward along +x, so forward
        // input should move the ball along x with no drift on z.
        Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
        World.Do("axis Vertical 1", "wait 0.5");
        Assert.True(go.transform.position.x > 0.1f);
        // Precision 3 means the values are compared rounded to three decimal places.
        Assert.Equal(0, go.transform.position.z, 3);
        Assert.Equal(0, go.GetComponent<Rigidbody>().velocity.y, 3);
        // A short wait is enough for the jump to show up as a positive vertical velocity.
        World.Do("button Jump 1", "wait 0.05");
        Assert.True(go.GetComponent<Rigidbody>().velocity.y > 0);
    }
}
