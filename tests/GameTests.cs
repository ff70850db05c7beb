// The game scenes as the host plays them: round start, driving, fines, stations, the round's end,
// pause, cameras and lights, the event train and the scenery; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// xUnit creates a new GameTests for every test, so World.Fresh runs once before each one; the
    /// settings a test changes, such as PlayerPrefs keys or TrainSpawnManager.currentSpawner, are
    /// made after it and before the scene loads.
    /// </summary>
    public GameTests() { World.Fresh(); }

    /// <summary>
    /// Read on every use rather than cached, so after a scene load they give the new scene's player
    /// train and controller.
    /// </summary>
    static Train P { get { return Train.player; } }
    static GameController Gc { get { return GameController.Instance; } }

    // Runs frames until the condition holds, at most max seconds.
    static bool Until(Func<bool> done, float max = 30)
    {
        // The condition is tested before every step, so one that already holds returns true
        // without running a frame; the limit is counted on Time.unscaledTime, so with max 30 it
        // gives up once more than 30 unscaled seconds have passed since the call.
        for (float end = Time.unscaledTime + max; !done(); EngineLoop.Step())
            if (Time.unscaledTime > end) return false;
        return true;
    }

    // The round as the host starts it: the four start switches and the second the cut scene takes.
    static void Switches() { World.Do("call Tumbler.Click", "call Tumbler.Click", "call Tumbler.Click", "call Tumbler.Click", "wait 1"); }
    /// <summary>
    /// Tests that need other settings for the round, such as the train choice, the spawner or the
    /// sound, set them before calling this, ahead of the load.
    /// </summary>
    static void Begin() { World.Load("game0"); Switches(); }

    // Lever up until the train has stopped by itself at the next station.
    static void ToStation()
    {
        World.Do("slide Handle 0.8");
        // Both parts are needed: currentStation is already set while the train is still rolling
        // in, as the station test shows by waiting for it first and for canMove to drop
        // afterwards.
        Assert.True(Until(() => P.currentStation != null && !P.canMove));
    }

    // Doors open, the waiting passengers board, doors shut.
    static void Board() { World.Do("click DoorsButton", "wait 7", "click DoorsButton", "wait 1"); }

    /// <summary>
    /// Builds a trigger box 4 wide, 4 high and length deep around z, raised so it spans y 0 to 4:
    /// length 30 at the train's z reaches 15 ahead and 15 behind. The collider is added before T,
    /// and callers run this inside EngineLoop.Build.
    /// </summary>
    static T Trigger<T>(string name, float z, float length = 2) where T : Component
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(0, 0, z);
        var c = g.AddComponent<Collider>();
        c.isTrigger = true; c.size = new Vector3(4, 4, length); c.center = new Vector3(0, 2, 0);
        return g.AddComponent<T>();
    }

    [Fact]
    public void Round_starts_with_the_chosen_train_and_skin_then_the_start_switches_hand_over_the_cab()
    {
        // Train 1 is chosen before the load; its holder takes 40 passengers, as asserted below.
        PlayerPrefs.SetInt("playerTrain", 1);
        var skin = new Texture2D(4, 4);
        // Assert.Same compares references, so the Body material must carry this very texture
        // object, not a copy.
        SkinSave.SetSkin(skin);
        World.Load("game0");
        Assert.Equal(40, P.holder.capacity);
        Assert.Contains(P, Gc.trains);
        Assert.Same(skin, P.transform.Find("Body").GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
        var cut = StartCutScene.Instance; var next = EndGameNextButton.Instance; var tutor = World.Get<Tutorial>();
        Assert.True(cut.StartCamera.activeSelf && !Gc.UI[0].activeSelf);
        Assert.True(next.SkipBtn == null && next.CanvasCustom.activeSelf && next.slidersIm.All(i => i.enabled));
        Assert.Equal(Localizator.GetString("menu_text_1"), World.Text("Warning"));
        Assert.True(tutor.speedLeverUIAnimation.activeSelf && tutor.speedLeverGOAnimation.activeSelf);
        // Each switch lights its own tP lamp while operation counts 1, 2, 3 and then stays at 3
        // for the fourth switch, as Math.Min(i + 1, 3) gives.
        for (int i = 0; i < 4; i++)
        {
            World.Do("call Tumbler.Click");
            Assert.True(cut.tP[i].enabled);
            Assert.Equal(Math.Min(i + 1, 3), cut.operation);
            if (i != 2) continue;
            // The lever before the fourth switch leaves the start sequence running.
            World.Do("slide Handle 0.5", "wait 0.1");
            // cut != null goes through UnityEngine.Object's == operator, which treats a destroyed
            // object as null, so this checks that the start sequence object is still alive.
            Assert.True(cut != null && cut.StartCamera.activeSelf);
            World.Do("slide Handle 0");
        }
        // Timed from the fourth switch: the first cut camera shows at 1 s, the lenses by 2.6 s and
        // the second cut camera by 4.1 s.
        World.Do("wait 1");
        Assert.True(cut.CamsCut[0].activeSelf && !cut.StartCamera.activeSelf && !cut.MainCam.activeSelf && !cut.Lenses.activeSelf);
        World.Do("wait 1.6");
        Assert.True(cut.Lenses.activeSelf);
        World.Do("wait 1.5");
        Assert.True(!cut.CamsCut[0].activeSelf && cut.CamsCut[1].activeSelf);
        World.Do("slide Handle 0.5");
        // cut == null holds because the cut scene object has been destroyed and Object's == counts
        // a destroyed object as null; its fields stay readable through the C# reference, so
        // MainCam and CamsCut can still be checked.
        Assert.True(cut == null && cut.MainCam.activeSelf && cut.CamsCut.All(c => !c.activeSelf) && Gc.UI[0].activeSelf);
        World.Do("wait 2");
        // Two seconds after the lever moved, the lever hint animations are off.
        Assert.False(tutor.speedLeverUIAnimation.activeSelf || tutor.speedLeverGOAnimation.activeSelf);
        Assert.Null(World.Text("Warning"));
        // Checked last so that an error recorded in any earlier frame fails the test even when
        // every state asserted above matched; the other tests end the same way.
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Throttle_drives_the_train_through_the_endless_tunnel_and_the_other_engines_keep_pace()
    {
        Begin();
        var route = RouteController.Instance; var way = WayController.Instance;
        // Kept to check at the end that the first block was either returned under ListTransform
        // with its model hidden or moved ahead.
        var first = way.CurrentBlock[0];
        TrainController other = null; TrainEngine lever = null; TrainEngineRelease level = null;
        // Three extra trains are built in one go: one driven by a TrainController, one by a
        // TrainEngine reading the player's lever slider, and one at height 10 by a
        // TrainEngineRelease with fixY. All start at z 0, so their z is the distance they cover.
        EngineLoop.Build(() =>
        {
            var g = new GameObject("OtherTrain");
            g.AddComponent<Rigidbody>().isKinematic = true;
            g.AddComponent<Train>().canMove = true;
            other = g.AddComponent<TrainController>();
            other.follower = route;
            lever = new GameObject("LeverTrain").AddComponent<TrainEngine>();
            lever.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            lever.follower = route; lever.acceleration = 1;
            lever.speedUI = Gc.Handle.GetComponent<UnityEngine.UI.Slider>();
            var high = new GameObject("HighTrain");
            high.transform.position = new Vector3(0, 10, 0);
            high.AddComponent<Rigidbody>().isKinematic = true;
            high.AddComponent<Train>().canMove = true;
            level = high.AddComponent<TrainEngineRelease>();
            level.follower = route; level.target = route.target; level.fixY = true;
        });
        float z = P.transform.position.z;
        World.Do("slide Handle 0.8", "wait 3");
        float speed = P.trainController.speed;
        // After 3 s at 0.8 the player's speed lies between 15 and 25.6; the lines below use it as
        // the reference.
        Assert.InRange(speed, 15, 25.6f);
        // Speed times 3.6 turns metres per second into km/h, printed with one decimal and a line
        // break: 20 gives "72.0\n".
        Assert.Equal((speed * 3.6f).ToString("0.0") + "\n", GameObject.Find("Speedometer").GetComponent<TextMesh>().text);
        var cab = CabineInteractive.Instance;
        // The gauges are fractions of speed: at 20, SpeedLeft shows 20 / 32 = 0.625 and Voltage
        // shows 20 / 64 = 0.3125, to three decimals.
        Assert.Equal(speed / 32, cab.SpeedLeft.fillAmount, 3);
        Assert.Equal(speed / 64, cab.Voltage.fillAmount, 3);
        Assert.True(route.cur >= 2 && route.target.position.z > P.transform.position.z);
        // The TrainController train matches exactly and the lever train to within 0.1, and both
        // travelled as far as the player did since z was read, to within 0.5.
        Assert.Equal(speed, other.speed);
        Assert.Equal(speed, lever.speed, 0.1);
        Assert.Equal(P.transform.position.z - z, other.transform.position.z, 0.5);
        Assert.Equal(P.transform.position.z - z, lever.transform.position.z, 0.5);
        // A train held at its height drives level; past half lever the action cameras ride higher.
        Assert.Equal(10, level.transform.position.y, 3);
        Assert.Equal(0, level.transform.forward.y, 3);
        Assert.All(P.trainUserController.actionCamPos, tw => Assert.Equal(0.07f, tw.to.y, 3));
        // Seven seconds in all at 0.8 brings the first station block into the laid track.
        World.Do("wait 4");
        Assert.Contains(way.StationBlock[0], way.CurrentBlock);
        Assert.Equal(1, way.StationsCount);
        // On this spawner the event train stays off: its trigger is disabled and its minimap
        // hidden.
        Assert.False(World.Get<EventTrain>().enemyTrainTrigger.enabled || World.Get<EventTrain>().minimap.activeSelf);
        // The first block has either gone back under ListTransform with its model hidden or been
        // moved ahead beyond z 250.
        Assert.True(first.transform.parent == way.ListTransform ? !first.Model.activeSelf : first.transform.position.z > 250);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Speedometer_shows_mph_once_the_menu_switched_to_it()
    {
        World.Load("menu");
        // The unit switch is made in the menu scene and must still hold after game0 loads.
        World.Do("call MenuController.Check");
        Begin();
        World.Do("slide Handle 0.8", "wait 3");
        // 2.237 turns metres per second into miles per hour: 20 gives "44.7\n".
        Assert.Equal((P.trainController.speed * 2.237f).ToString("0.0") + "\n", GameObject.Find("Speedometer").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void Speed_signs_turns_and_fines_then_the_ticket_limit_loses_the_round()
    {
        Begin();
        var way = WayController.Instance; var mgr = TrainSpeedControlManager.Instance; var signs = SignsVizualizer.Instance;
        way.LenghtTunnel = 1000; way.LenghtLinear = 1; // no stations, every other block a turn
        World.Do("slide Handle 0.8", "wait 1");
        Assert.True(signs.fast.activeSelf && !signs.slow.activeSelf && !signs.stationStop.activeSelf);
        // Before any station is near, the fast sign shows and the limit reads 110.
        Assert.Equal("110", World.Text("SpeedLimit"));
        // Starts the station approach towards a point 100 ahead of the train along its forward:
        // the prepare sign comes within 0.1 s, then the stop sign with a limit of 50 within 5 s.
        mgr.StartRecomendation(P.transform.position + P.transform.forward * 100);
        World.Do("wait 0.1");
        Assert.True(signs.stationPrepare.activeSelf && !signs.fast.activeSelf);
        Assert.True(Until(() => signs.stationStop.activeSelf, 5));
        Assert.Equal("50", World.Text("SpeedLimit"));
        mgr.StopRecomendation();
        // With the approach stopped and a turn every other block, a turn lowers the limit to 60
        // and leaving it restores 110.
        Assert.True(Until(() => P.mood.isTurn));
        Assert.Equal(60, P.mood.speedLimit);
        Assert.True(Until(() => !P.mood.isTurn));
        Assert.Equal(110, P.mood.speedLimit);
        Assert.Equal(0, Gc.tickets);
        // A limit of one ticket makes the first fine end the round 0.1 s later, as a loss with the
        // controls faded to alpha 0.
        Gc.maxTickets = 1;
        World.Do("slide Handle 1");
        Assert.True(Until(() => Gc.tickets == 1));
        World.Do("wait 0.1");
        Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
        Assert.True(UICoinCounter.Instance.GameOver && Gc.FinishStatus);
        Assert.Equal(0, Gc.ControlsWidget.alpha);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Station_stop_doors_open_passengers_board_then_ride_off_at_the_next_and_the_train_departs()
    {
        Begin();
        World.Do("slide Handle 0.8");
        Assert.True(Until(() => P.currentStation != null));
        var st = P.currentStation;
        Assert.Equal("Station0", st.name);
        Assert.True(st.HasAnyPassangersToGoToTrain());
        // Twenty passengers wait at the first station; the counts below all follow from this 20.
        Assert.Equal(20, Object.FindObjectsOfType<PassangerController>().Length);
        Assert.True(Until(() => !P.canMove));
        World.Do("wait 0.1");
        // Exactly 0, not just slow, 0.1 s after canMove dropped; the lever is hidden too.
        Assert.Equal(0, P.trainController.speed);
        Assert.False(Gc.Handle.activeSelf);
        Assert.NotNull(GameObject.Find("DoorsButton"));
        Assert.InRange(RenderSettings.ambientIntensity, 0, 0.05f);
        World.Do("click DoorsButton");
        Assert.Equal(new Vector3(0, 0, 52), P.transform.position);
        Assert.Equal(Vector3.zero, st.transform.position);
        // After seven seconds with the doors open, the station camera has replaced the cab camera
        // and only the left doors are open. All 20 have boarded, so the in-train count, the
        // transferred count and the holder's list each read 20.
        World.Do("wait 7");
        var cab = P.trainUserController.camInside.gameObject;
        Assert.True(st.stationCamera.gameObject.activeSelf && !cab.activeSelf);
        Assert.True(DoorsController.Instance.isLeftDoorsOpen() && !DoorsController.Instance.isRightDoorsOpen());
        Assert.Equal(20, Gc.passangersInTrain);
        Assert.Equal(20, Gc.passangersTransfered);
        Assert.Equal(20, P.holder.passangers.Count);
        Assert.Equal("20", World.Text("Passengers"));
        Assert.False(st.HasAnyPassangersToGoToTrain());
        World.Do("call PeopleInTrain.CheckPeopleAfter");
        // With 20 aboard, CheckPeopleAfter leaves 8 of the cab's passenger models showing.
        Assert.Equal(8, P.holder.GetComponent<PeopleInTrain>().peopleInTrain.Count(g => g.activeSelf));
        // One second after the doors button is pressed again, the lever is back, the train may
        // move and it is marked out of the station. The cab camera has also returned, and no
        // station respawn is queued.
        World.Do("click DoorsButton", "wait 1");
        Assert.True(Gc.Handle.activeSelf && P.canMove && TrainSpeedControlManager.Instance.outOfStation);
        Assert.True(cab.activeSelf && !st.stationCamera.gameObject.activeSelf);
        Assert.Empty(RespawnController.Instance.StationResp);
        Assert.True(Until(() => DoorsController.Instance.isClosedDoors(), 5));
        World.Do("slide Handle 0.8");
        Assert.True(Until(() => P.currentStation == null, 10));
        Assert.True(P.trainController.speed > 1);
        // ToList copies the riders, so the list keeps them after they leave the holder and after
        // they are destroyed.
        var riders = P.holder.passangers.ToList();
        ToStation();
        Assert.Equal("Station1", P.currentStation.name);
        World.Do("click DoorsButton");
        // All 20 leave within 5 s of the doors opening at Station1.
        Assert.True(Until(() => Gc.passangersInTrain == 0, 5));
        World.Do("wait 0.3");
        // An x below 0 is the left side; the exits test checks for x above 0 when only the right
        // doors open.
        Assert.All(riders, r => Assert.True(r.state == PassangerController.PState.goindOutside && r.transform.position.x < 0));
        Assert.DoesNotContain(riders[0], P.holder.passangers);
        // After 8 s the next 20 have boarded: 20 are in the train and 20 + 20 = 40 have been
        // transferred over the two stops.
        World.Do("wait 8");
        Assert.Equal(20, Gc.passangersInTrain);
        Assert.Equal(40, Gc.passangersTransfered);
        // r == null uses UnityEngine.Object's operator, which counts a destroyed passenger as
        // null, so this waits until every rider has been destroyed.
        Assert.True(Until(() => riders.All(r => r == null), 15));
        Assert.Null(EngineLoop.LastError);
    }

    // From the 4th stop on the same station model comes round again: the riders from the stop
    // before still all get off, and every waiting passenger boards.
    [Fact]
    public void Every_stop_lets_off_the_last_riders_and_boards_all_who_wait()
    {
        Begin();
        // The first station's spawner gives the number expected aboard after every stop.
        int waiting = WayController.Instance.StationBlock[0].GetComponentInChildren<PassangerSpawner>().NumPeoples;
        var stops = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            ToStation();
            stops.Add(P.currentStation.name);
            World.Do("click DoorsButton", "wait 7");
            // The count equals waiting only if all the riders from the stop before got off and
            // every waiting passenger got on: with 20 waiting, 20 off and 20 on leaves 20.
            Assert.Equal(waiting, Gc.passangersInTrain);
            World.Do("click DoorsButton", "wait 1");
        }
        Assert.Equal(new[] { "Station0", "Station1", "Station2", "Station1", "Station1", "Station1" }, stops);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Passengers_wait_inside_the_platform_of_a_turned_station()
    {
        World.Load("game0");
        var block = WayController.Instance.StationBlock[0];
        // Turned 40 degrees about y, so the platform box's axes no longer line up with world x and
        // z.
        block.transform.rotation = Quaternion.Euler(0, 40, 0);
        var spawner = block.GetComponentInChildren<PassangerSpawner>();
        var box = spawner.col;
        foreach (var p in spawner.SpawnPassangers(0, block.GetComponent<Station>()))
        {
            // Each passenger's position is taken into the box's local frame and measured from its
            // center. InverseTransformPoint divides by lossyScale, so the result compares directly
            // with half of size. Height is not checked.
            var local = box.transform.InverseTransformPoint(p.transform.position) - box.center;
            Assert.True(Mathf.Abs(local.x) <= box.size.x / 2 && Mathf.Abs(local.z) <= box.size.z / 2);
        }
    }

    [Fact]
    public void End_station_opens_the_choose_window_then_the_round_pays_out_continues_and_returns_to_the_menu()
    {
        // Line 1 ends at its third station.
        World.Load("game1"); Switches();
        // Two stops with boarding come first; the third stop, the line's end, then counts the trip
        // on arrival, before any door is opened.
        ToStation(); Board(); ToStation(); Board();
        Assert.Equal(0, Gc.tripsNow);
        ToStation();
        Assert.Equal(1, Gc.tripsNow);
        // Console output is captured only around the doors click and restored in finally, so an
        // exception there does not leave later output redirected.
        var log = new StringWriter(); var console = Console.Out;
        Console.SetOut(log);
        try { World.Do("click DoorsButton"); } finally { Console.SetOut(console); }
        Assert.Contains("numP=", log.ToString());
        // ChooseWindow.DoneWork ends the round: 40 passengers at 8 exp and 5 silver each give 320
        // exp and 200 silver.
        World.Do("wait 8", "call ChooseWindow.DoneWork");
        var coins = UICoinCounter.Instance; var sounds = World.Get<WinLooseSounds>();
        Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
        Assert.Equal(320, Stats.Exp);
        Assert.Equal(200, Stats.Silver);
        Assert.Equal(40, Stats.TotalPassangers);
        Assert.Equal(new[] { 1, 40, 0 }, new[] { "trips", "passengers", "tickets" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { "40", "0", "+320", "+200" }, new[] { coins.passangersLabel, coins.ticketsLabel, coins.expLabel, coins.silverLabel }.Select(l => l.text));
        Assert.True(sounds.win.gameObject.activeSelf && !sounds.loose.gameObject.activeSelf);
        Assert.Equal(0, Gc.ControlsWidget.alpha);
        // Timer and clock must not change over 1.5 s while the result window is shown, and must
        // move again after ResumeGame.
        string time = World.Text("Timer"), clock = GameObject.Find("Clock").GetComponent<TextMesh>().text;
        World.Do("wait 1.5");
        Assert.Equal(time, World.Text("Timer"));
        Assert.Equal(clock, GameObject.Find("Clock").GetComponent<TextMesh>().text);
        // Resuming returns to InGame with winNow set, the win sound off, the controls at alpha 1
        // and the transfer count reset to 0.
        World.Do("call GameController.ResumeGame", "wait 1.5");
        Assert.Equal(NGameMenu.NGameMenuState.InGame, NGameMenu.Instance.State);
        Assert.True(NGameMenu.Instance.winNow && !sounds.win.gameObject.activeSelf);
        Assert.Equal(1, Gc.ControlsWidget.alpha);
        Assert.Equal(0, Gc.passangersTransfered);
        Assert.NotEqual(time, World.Text("Timer"));
        Assert.NotEqual(clock, GameObject.Find("Clock").GetComponent<TextMesh>().text);
        World.Do("call EndGameNextButton.NextLevel");
        // NextLevel must reach the menu scene within Until's default 30 s.
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "menu"));
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Pause_stops_time_hides_the_controls_and_mutes_the_sound_until_resumed()
    {
        Begin();
        World.Do("slide Handle 0.8", "wait 2");
        var shower = World.Get<NGameMenuStateShower>(); var next = EndGameNextButton.Instance;
        var ambience = GameObject.Find("Ambience").GetComponent<AudioSource>();
        Assert.True(shower.objects.All(o => !o.activeSelf) && !ambience.mute);
        World.Do("call NGameMenu.OnPauseButton_Click");
        // Train z and timer text are read once paused; two seconds later both must be unchanged,
        // with timeScale at 0.
        float z = P.transform.position.z; string time = World.Text("Timer");
        World.Do("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(z, P.transform.position.z);
        Assert.Equal(time, World.Text("Timer"));
        Assert.True(shower.objects.All(o => o.activeSelf) && ambience.mute);
        Assert.False(MusicPlayer.Instance.gameObject.activeSelf || MenuMusic.Instance.gameObject.activeSelf);
        Assert.False(next.CanvasCustom.activeSelf || next.CanvasStart.activeSelf || next.slidersIm.Any(i => i.enabled));
        World.Do("call NGameMenu.OnResumeButton_Click", "wait 1");
        Assert.Equal(1, Time.timeScale);
        // Moving more than 10 further in the second after resuming shows that the lever's speed
        // came back with time.
        Assert.True(P.transform.position.z > z + 10);
        Assert.NotEqual(time, World.Text("Timer"));
        Assert.True(shower.objects.All(o => !o.activeSelf) && !ambience.mute);
        Assert.True(MusicPlayer.Instance.gameObject.activeSelf && next.CanvasCustom.activeSelf && next.slidersIm.All(i => i.enabled));
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Camera_buttons_switch_between_cab_station_and_extra_cameras()
    {
        Begin();
        var c = P.trainUserController;
        World.Do("slide Handle 0.8", "wait 0.1");
        Assert.Same(GameObject.Find("CameraButton"), c.cameraGUIButton);
        World.Do("click CameraButton");
        Assert.True(c.camInside.gameObject.activeSelf);
        // A static switch, set back to false below so that the ChangeCamButton disappears again.
        TrainUserControls.enableOtherCams = true;
        World.Do("wait 0.1");
        Assert.Same(GameObject.Find("ChangeCamButton"), c.guiCam);
        // 0 is the main camera, 1 to 3 the extra ones, then round again.
        for (int i = 1; i <= 5; i++)
        {
            World.Do("click ChangeCamButton");
            // Only CamObjects[i % 4] is on, and never index 0: i = 4 gives 4 % 4 = 0, so all four
            // are off, and i = 5 wraps to 1.
            Assert.Equal(Enumerable.Range(0, 4).Select(k => k != 0 && k == i % 4), c.CamObjects.Select(o => o.activeSelf));
        }
        Assert.True(c.MainCam.activeSelf);
        TrainUserControls.enableOtherCams = false;
        World.Do("wait 0.1");
        Assert.False(c.guiCam.activeSelf);
        ToStation();
        var station = P.currentStation.stationCamera.gameObject;
        World.Do("click CameraButton");
        // At a station the button swaps the cab camera for the station camera and shows the train
        // model instead of the cab.
        Assert.True(station.activeSelf && !c.camInside.gameObject.activeSelf && c.trainMesh.activeSelf && !c.camKabina.activeSelf);
        World.Do("click CameraButton");
        Assert.True(!station.activeSelf && c.camInside.gameObject.activeSelf);
        // SwitchCamera sets the animator's Click bool first; the cab camera stays on, and the
        // station camera only shows after the 0.5 s wait.
        World.Do("call TrainUserControls.SwitchCamera");
        Assert.True(c.camAnim.GetBool("Click") && c.camInside.gameObject.activeSelf);
        World.Do("wait 0.5");
        Assert.True(station.activeSelf);
        CameraSwitcher inside = null, rainy = null;
        // A trigger 30 long centred on the train covers it at once: within 0.1 s switching is
        // locked, the cab camera is forced on and the rain is hidden.
        EngineLoop.Build(() => { inside = Scenes.Fill(Trigger<CameraSwitcher>("CamsOff", P.transform.position.z, 30)); });
        World.Do("wait 0.1");
        Assert.True(c.camInside.gameObject.activeSelf && !station.activeSelf && !c.canSwitchCamera && !inside.rain.activeSelf);
        // setState true, with the rain hidden beforehand, shows the opposite case: switching is
        // allowed again and the rain is shown.
        EngineLoop.Build(() => { rainy = Scenes.Fill(Trigger<CameraSwitcher>("CamsOn", P.transform.position.z, 30)); rainy.setState = true; rainy.rain.SetActive(false); });
        World.Do("wait 0.1");
        Assert.True(c.canSwitchCamera && rainy.rain.activeSelf);
        // A drag across the screen orbits the camera: 100 px right turns it 25 degrees.
        var orbit = World.Get<TCamera>();
        Input.SetMousePosition(new Vector3(100, 100, 0)); Input.SetMouseButton(0, true);
        World.Do("wait 0.1");
        Input.SetMousePosition(new Vector3(200, 150, 0));
        World.Do("wait 0.1");
        Input.SetMouseButton(0, false);
        Assert.Equal(25, orbit.tBase.eulerAngles.y, 1);
        // The same drag went 50 px up and turned the pivot 5 degrees about x, so the orbit turns
        // 0.25 degrees a pixel across and 0.1 a pixel up.
        Assert.Equal(5, orbit.pivot.localRotation.eulerAngles.x, 1);
        var look = World.Get<LookAtEr>(); var map = World.Get<Minimap>();
        Assert.Same(P.transform, look.target.parent);
        // Placed 10 to the +x side of its target, so after a frame it must face along -x, with
        // forward.x at -1.
        look.transform.position = look.target.position + new Vector3(10, 0, 0);
        Minimap small = null;
        EngineLoop.Build(() => { small = Scenes.Fill(new GameObject("SmallMap").AddComponent<Minimap>()); small.position = new Vector2(0.2f, 0.2f); small.size = 0.2f; });
        World.Do("wait 0.1");
        Assert.Equal(-1, look.transform.forward.x, 3);
        // Both minimap cameras stay hidden here: the scene's one and the one just built.
        Assert.False(map.cam.gameObject.activeSelf || small.cam.gameObject.activeSelf);
        Assert.Equal(new Rect(72, 504, 144, 144), small.cam.pixelRect);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Cab_lights_switch_at_the_lights_trigger_light_zones_and_stations()
    {
        Begin();
        var c = P.trainUserController; var lights = World.Get<TrainLights>();
        // tunnelIntensity is watched below until it reaches 3, the same value as the
        // stationIntensity set here.
        lights.stationIntensity = 3;
        var zone = World.Get<LightZone>();
        Assert.True(c.Lights.All(l => l.activeSelf) && GameObject.Find("LightsOn") != null);
        // At half lever the LightsOn object is gone within 5 s, leaving the cab lights off.
        World.Do("slide Handle 0.5");
        Assert.True(Until(() => GameObject.Find("LightsOn") == null, 5));
        Assert.True(c.Lights.All(l => !l.activeSelf));
        // tunnelIntensity passes through 3 within 10 s and is 6.4 once the light zone object is
        // destroyed, with all projectors on.
        Assert.True(Until(() => lights.tunnelIntensity == 3, 10));
        Assert.True(Until(() => zone == null, 5));
        Assert.Equal(6.4f, lights.tunnelIntensity);
        Assert.True(lights.Projectors.All(p => p.activeSelf));
        ToStation();
        // At the station the projectors go off and onStation is set; after leaving, they come back
        // on.
        Assert.True(lights.onStation && lights.Projectors.All(p => !p.activeSelf));
        Board();
        World.Do("slide Handle 0.8");
        Assert.True(Until(() => P.currentStation == null));
        World.Do("wait 0.1");
        Assert.True(!lights.onStation && lights.Projectors.All(p => p.activeSelf));
        Assert.Null(EngineLoop.LastError);
    }

    // On the depot's second route: stopped at the signal, the oncoming train leaves at the siding.
    [Theory, InlineData(false), InlineData(true)]
    public void Event_train_shows_stop_comes_on_and_hitting_it_loses_the_round(bool stop)
    {
        // Spawner 1 is set before the load; with it the event train trigger starts enabled and
        // activated.
        TrainSpawnManager.currentSpawner = 1;
        Begin();
        var ev = World.Get<EventTrain>(); var sem = Semaphore.Instance;
        Assert.True(ev.enemyTrainTrigger.enabled && ev.enemyTrainTrigger.activated);
        Assert.True(sem.Go.Concat(sem.Stop).All(l => !l.activeSelf) && !ev.minimap.activeSelf);
        World.Do("slide Handle 0.6");
        Assert.True(Until(() => ev.minimap.activeSelf, 10));
        // Single throws unless exactly one train other than the player exists.
        var oncoming = Object.FindObjectsOfType<Train>().Single(t => t != P);
        Assert.True(sem.Stop.All(l => l.activeSelf) && sem.Go.All(l => !l.activeSelf));
        Assert.Same(oncoming.transform, ev.enemyTrainTrigger.criteria);
        float z = oncoming.transform.position.z;
        World.Do("wait 0.5");
        // The oncoming train moves 7.5 towards -z in 0.5 s, which is 15 a second, to within 0.35.
        Assert.Equal(z - 7.5f, oncoming.transform.position.z, 0.35);
        if (stop)
        {
            // With the lever at 0, the oncoming train is gone within 10 s, the go lights show and
            // the minimap hides. Driving on, go[0] turns off within 15 s and the round is still
            // running.
            World.Do("slide Handle 0");
            Assert.True(Until(() => oncoming == null, 10));
            Assert.True(sem.Go.All(l => l.activeSelf) && !ev.minimap.activeSelf);
            World.Do("slide Handle 0.6");
            Assert.True(Until(() => !sem.Go[0].activeSelf, 15));
            World.Do("wait 2");
            Assert.Equal(NGameMenu.NGameMenuState.InGame, NGameMenu.Instance.State);
        }
        else
        {
            // Keeping the lever at 0.6 meets the oncoming train, and the round is lost within 10
            // s.
            Assert.True(Until(() => NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss, 10));
            Assert.True(UICoinCounter.Instance.GameOver && Gc.FinishStatus);
        }
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Scenery_scripts_walk_switch_recolour_pulse_and_clear_up()
    {
        Begin();
        var worker = World.Get<WorkerController>(); var tex = ChangeTexture.Instance; var stop = World.Get<StationStopPointVizualizer>();
        var from = worker.worker.transform.position;
        var rnd = World.Get<RandomActivator>(); var sky = World.Get<SkyBoxSetter>(); var sound = GameObject.Find("DepartSound");
        CutSceneItem cut = null;
        // Built here so that its camera list can be stepped by hand below.
        EngineLoop.Build(() => cut = Scenes.Fill(new GameObject("Cut").AddComponent<CutSceneItem>()));
        World.Get<BlackScreenController>().alpha = 0.7f;
        // Stopped so that isPlaying later shows a new Play: AudioSource.Stop clears the flag, and
        // only Play, PlayOneShot or OnEnable set it.
        SoundPlayer.Instance.source.Stop();
        // With distanceDestroy at 40, the depot object is destroyed within 5 s after driving off.
        DepoDestroyer.Instance.distanceDestroy = 40;
        Assert.Same(P.transform, DepoDestroyer.Instance.Player);
        World.Do("wait 0.4");
        // Some but not all of the RandomActivator items are active after 0.4 s.
        Assert.InRange(rnd.Items.Count(l => l.activeSelf), 1, 29);
        Assert.Equal(0.7f, World.Get<BlackScreenController>().texture.alpha);
        Assert.Equal(worker.worker.speed, worker.animControl.GetFloat("Forward"), 3);
        // The worker covers 1.4 in the 0.4 s waited, which is 3.5 a second, and its animator's
        // Forward equals its speed.
        Assert.Equal(1.4f, Vector3.Distance(from, worker.worker.transform.position), 0.1);
        // Wall and floor textures, on materials 3 and 4 of the station, follow a cycle of four:
        // the fifth pass, i = 4, is back at index 0.
        for (int i = 0; i <= 4; i++)
        {
            Assert.Same(tex.textureWall[i % 4], tex.Station.sharedMaterials[3].GetTexture("_MainTex"));
            Assert.Same(tex.textureFloor[i % 4], tex.Station.sharedMaterials[4].GetTexture("_MainTex"));
            tex.ChangeColor();
        }
        Assert.Same(sky.day, RenderSettings.skybox);
        // Each call enables exactly one of the four cameras, in the order 0, 1, 2, 0.
        foreach (var k in new[] { 0, 1, 2, 0 })
        {
            cut.SelectRandomCam();
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i == k), cut.listCameras.Select(c => c.enabled));
        }
        cut.OffCam();
        Assert.True(cut.listCameras.All(c => !c.enabled));
        Assert.False(SoundPlayer.Instance.source.isPlaying);
        World.Do("slide Handle 0.8");
        // The DepartSound object is destroyed within 10 s of moving off, and the sound player is
        // then playing.
        Assert.True(Until(() => sound == null, 10));
        Assert.True(SoundPlayer.Instance.source.isPlaying);
        // The skybox changes from the day material to the night one within 5 s.
        Assert.True(Until(() => RenderSettings.skybox == sky.night, 5));
        Assert.True(Until(() => GameObject.Find("Depot") == null, 5));
        // Waits for a moment between 0.2 and 0.6 into a 2 s cycle, where the stop point's alpha is
        // 0.2 + 0.8 × (t mod 2): at 0.5 into the cycle, that is 0.6.
        Assert.True(Until(() => Time.timeSinceLevelLoad % 2 > 0.2f && Time.timeSinceLevelLoad % 2 < 0.6f, 3));
        Assert.Equal(0.2f + 0.8f * (Time.timeSinceLevelLoad % 2), stop.mat.color.a, 0.01);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Auto_stop_and_end_of_line_triggers_halt_the_train()
    {
        Begin();
        AutoStopTrigger auto = null;
        // An armed auto-stop trigger at z 70 lies ahead, and EndLevelTrain is moved to z 150
        // beyond it.
        EngineLoop.Build(() => { auto = Trigger<AutoStopTrigger>("AutoStop", 70); auto.Activated = true; });
        World.Get<EndLevelTrain>().transform.position = new Vector3(0, 0, 150); // the buffer stop, as if ahead
        World.Do("slide Handle 0.8");
        Assert.True(Until(() => !P.canMove, 15));
        World.Do("wait 0.1");
        // The train stopped short of z 150 with the trigger disarmed, the lever hidden, endLevel
        // still false and speed 0, so the halt came from the auto-stop trigger.
        Assert.True(P.transform.position.z < 150 && !auto.Activated && !Gc.Handle.activeSelf && !Gc.endLevel);
        Assert.Equal(0, P.trainController.speed);
        // Lever and train are restarted by hand; the next halt is the end of line, which sets
        // endLevel before the train stops.
        World.Do("call GameController.EnableSpeed", "call GameController.StartTrain", "slide Handle 0.8");
        Assert.True(Until(() => Gc.endLevel, 15));
        Assert.True(Until(() => !P.canMove, 15));
        Assert.False(Gc.Handle.activeSelf);
        Assert.Null(EngineLoop.LastError);
    }

    [Fact]
    public void Fines_come_after_the_first_delay_then_each_delay_and_dropping_below_the_limit_restarts_the_first()
    {
        // Train 2 is chosen here; with both block lengths at 1000, no station or turn comes up
        // during the test.
        PlayerPrefs.SetInt("playerTrain", 2);
        Begin();
        var way = WayController.Instance; var mgr = TrainSpeedControlManager.Instance;
        way.LenghtTunnel = way.LenghtLinear = 1000;
        float since = 0;
        Func<float> elapsed = () => Time.timeSinceLevelLoad - since;
        World.Do("slide Handle 1");
        Assert.True(Until(() => mgr.isOverSpeeding));
        // Timed from the moment overspeeding starts: the first ticket comes at 3 s and the second
        // at 8 s, so 5 s after the first.
        since = Time.timeSinceLevelLoad;
        Assert.True(Until(() => Gc.tickets == 1));
        Assert.InRange(elapsed(), 2.95f, 3.05f);
        Assert.True(Until(() => Gc.tickets == 2));
        Assert.InRange(elapsed(), 7.9f, 8.1f);
        // Dropping to half lever ends the overspeed; speeding again restarts the 3 s first delay
        // rather than continuing the 5 s one.
        World.Do("slide Handle 0.5");
        Assert.True(Until(() => !mgr.isOverSpeeding));
        World.Do("slide Handle 1");
        Assert.True(Until(() => mgr.isOverSpeeding));
        since = Time.timeSinceLevelLoad;
        Assert.True(Until(() => Gc.tickets == 3));
        Assert.InRange(elapsed(), 2.95f, 3.05f);
    }

    // 8 exp and 5 silver (train 0) a passenger less 5 a ticket, never below 0; won at the target: the
    // tutorial's (30) for a round from the menu, the train's (10) for a depot spawner; lost when the game is over.
    [Theory]
    [InlineData(-1, 30, 0, false, 240, 150, NGameMenu.NGameMenuState.Win)]
    [InlineData(-1, 29, 0, false, 232, 145, NGameMenu.NGameMenuState.Loss)]
    [InlineData(0, 10, 0, false, 80, 50, NGameMenu.NGameMenuState.Win)]
    [InlineData(0, 9, 1, false, 67, 40, NGameMenu.NGameMenuState.Loss)]
    [InlineData(0, 2, 5, false, 0, 0, NGameMenu.NGameMenuState.Loss)]
    [InlineData(0, 12, 0, true, 96, 60, NGameMenu.NGameMenuState.Loss)]
    public void Round_reward_and_win_threshold(int spawner, int passengers, int tickets, bool over, int exp, int silver, NGameMenu.NGameMenuState state)
    {
        // Stats start from 100 exp and 10 silver, so the asserts add the payout to these.
        Stats.Exp = 100; Stats.Silver = 10;
        TrainSpawnManager.currentSpawner = spawner;
        World.Load("game0");
        // Set straight on the controller after the load, without playing the round.
        Gc.passangersTransfered = passengers; Gc.tickets = tickets;
        UICoinCounter.Instance.GameOver = over;
        // DoneWork is called twice, yet each row expects one payout only. For example, 9
        // passengers and 1 ticket give 9 × 8 - 5 = 67 exp and 9 × 5 - 5 = 40 silver, while 2
        // passengers with 5 tickets give 16 - 25 and 10 - 25, both held at 0.
        World.Do("call ChooseWindow.DoneWork", "call ChooseWindow.DoneWork");
        Assert.Equal(100 + exp, Stats.Exp);
        Assert.Equal(10 + silver, Stats.Silver);
        // The state follows the target and game over: 29 against a target of 30 loses, and 12
        // against a target of 10 still loses once GameOver is set, though it keeps its pay.
        Assert.Equal(state, NGameMenu.Instance.State);
        Assert.Equal(tickets, PlayerPrefs.GetInt("tickets"));
    }

    [Fact]
    public void Riders_leave_only_through_the_exits_on_the_open_side()
    {
        Begin();
        ToStation(); Board();
        var st = WayController.Instance.StationBlock[1].GetComponent<Station>();
        // The second station's block gets only right doors, so its exits are on the +x side.
        st.leftDoors = false; st.rightDoors = true;
        ToStation();
        var riders = P.holder.passangers.ToList();
        Assert.Equal(20, riders.Count);
        World.Do("click DoorsButton");
        Assert.True(Until(() => riders.All(r => r.state == PassangerController.PState.goindOutside), 5));
        World.Do("wait 0.3");
        // The right doors are open and the left ones closed, and every rider ends at an x above 0.
        Assert.True(DoorsController.Instance.isRightDoorsOpen() && DoorsController.Instance.isClosedDoors(DoorsController.Instance.leftDoors.ToArray()));
        Assert.All(riders, r => Assert.True(r.transform.position.x > 0));
    }

    [Fact]
    public void Station_announcements_stay_silent_with_the_sound_off()
    {
        // Sound is turned off before the load: the announcement clip is chosen but never played.
        PlayerPrefs.SetInt("soundEnabled", 0);
        Begin();
        ToStation(); Board();
        var info = Informator.Instance;
        Assert.Same(info.StationEnd, info.ItemAudio.clip);
        Assert.False(info.ItemAudio.isPlaying);
    }

    // The start lays every start block from a pool of four; a turn due with no turn blocks is laid straight.
    [Fact]
    public void Tunnel_is_laid_from_a_small_pool_and_without_turn_blocks()
    {
        World.Load("game0");
        var way = WayController.Instance;
        // RemoveRange(4, 2) drops the entries at indices 4 and 5; after 1.5 s, 3 blocks are laid
        // and 1 entry stays in frontTunnel, the four of the pool.
        way.frontTunnel.RemoveRange(4, 2);
        World.Do("wait 1.5");
        Assert.Equal(3, way.CurrentBlock.Count);
        Assert.Single(way.frontTunnel);
        // With no turn blocks and a straight length of 0, the next block is a turn that is due; it
        // is laid straight from the last frontTunnel entry, giving 4 blocks and an empty
        // frontTunnel.
        way.turnTunnel.Clear(); way.LenghtLinear = 0;
        way.RespawnTunnel();
        Assert.Equal(4, way.CurrentBlock.Count);
        Assert.Empty(way.frontTunnel);
        Assert.Null(EngineLoop.LastError);
    }

    [Theory]
    [InlineData(10, 100, 3)]
    [InlineData(10, 200, 2)]
    [InlineData(10, 201, 1)]
    [InlineData(1, 0, 3)]
    [InlineData(0, 0, 1)]
    public void Level_stars_from_passengers_against_bad_points(int passengers, float bad, int stars)
    {
        LevelProgress lp = null;
        // Only counts go in; this test loads no scene.
        EngineLoop.Build(() => lp = new GameObject("Progress").AddComponent<LevelProgress>());
        for (int i = 0; i < passengers; i++) lp.AddPassanger();
        lp.AddBadPoints(bad);
        // For 10 passengers, 200 bad points still give 2 stars and 201 give 1. With no passengers
        // the result is 1 star even with no bad points, while a single passenger with none gives
        // 3.
        Assert.Equal(stars, lp.CalculateStars());
    }
}
