// J18: the street race with AI drivers, its coin mode and the car flip, as the Player runs them.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Builds race scenes from shared script pieces and checks what the race, HUD and flip scripts
/// print into the trace. Track lays out the level, a ground box, six waypoints, two-lap race
/// statistics, the camera, the pedals, the player's car and one AI rival. Hud points the statistics
/// display at those objects. Each test appends its own frames, calls, touches or trigger events.
/// Variants are made with string Replace on these pieces, so a Replace whose text no longer matches
/// leaves the script unchanged without failing there.
/// </summary>
public class StreetRaceTests
{
    // The opening the race scenes share: the track and its waypoints, the race, camera and pedals,
    // the player's car with playerScripts added and one AI rival. It ends in a newline.
    static string Track(string level, string playerScripts = "") => $"""
        level {level}
        pref Cash 100
        pref CurrentMission 1
        object Ground pos=0,-0.5,0 scale=1000,1,1000 : BoxCollider
        object Track : IRDSWPManager
        object WP0 parent=Track pos=0,0,20
        object WP1 parent=Track pos=0,0,120
        object WP2 parent=Track pos=60,0,170
        object WP3 parent=Track pos=120,0,120
        object WP4 parent=Track pos=120,0,20
        object WP5 parent=Track pos=60,0,-30
        object Race : IRDSStatistics
        set Race.IRDSStatistics.totalLaps 2
        object RaceCamera tag=MainCamera : Camera AudioSource IRDSCarCamera CameraControll
        object Brake tag=PedalBrake : GUITexture
        object Turbo tag=PedalTurbo pos=0.9,0.1,0 scale=0,0,1 : GUITexture
        set Turbo.GUITexture.pixelInset -60,-60,120,120
        object Player tag=Player pos=-3,0.5,0 : Rigidbody BoxCollider Drivetrain Axles IRDSCarControllInput IRDSNavigateTWaypoints IRDSCarControllerAI IRDSUnityCarAIController FlipCar MobileCarController AxisCarController{playerScripts}
        object PW1 parent=Player pos=1,-0.2,1 : Wheel
        object PW2 parent=Player pos=-1,-0.2,1 : Wheel
        object PW3 parent=Player pos=1,-0.2,-1 : Wheel
        object PW4 parent=Player pos=-1,-0.2,-1 : Wheel
        set Player.FlipCar.myWheels @PW1.Wheel,@PW2.Wheel,@PW3.Wheel,@PW4.Wheel
        set Player.IRDSCarControllInput.carPilot true
        set Player.IRDSCarControllInput.auto2 true
        set Player.IRDSCarControllerAI.driverName You
        set Player.IRDSUnityCarAIController.throttleButton.texture @Turbo.GUITexture
        set Player.MobileCarController.enabled false
        set Player.FlipCar.enabled false
        set Player.AxisCarController.enabled false
        object AI1 pos=3,0.5,0 : Rigidbody BoxCollider Drivetrain IRDSCarControllInput IRDSNavigateTWaypoints IRDSCarControllerAI IRDSUnityCarAIController
        set AI1.IRDSCarControllerAI.driverName Rival
        """ + "\n";

    // The race HUD, its statistics pointed at the two cars.
    const string Hud = """
        object HUD tag=GameController : AudioSource Stats
        set HUD.Stats.stats @Race.IRDSStatistics
        set HUD.Stats.carCamera @RaceCamera.IRDSCarCamera
        set HUD.Stats.drivers @Player.IRDSCarControllerAI,@AI1.IRDSCarControllerAI
        set HUD.Stats.playerCar @Player.IRDSCarControllerAI
        set HUD.Stats.AICar01 @AI1.IRDSCarControllerAI
        set HUD.Stats.AICar02 @AI1.IRDSCarControllerAI
        set HUD.Stats.AICar03 @AI1.IRDSCarControllerAI
        set HUD.Stats.AICar04 @AI1.IRDSCarControllerAI
        set HUD.Stats.AI01drivetrain @AI1.Drivetrain
        set HUD.Stats.AI02drivetrain @AI1.Drivetrain
        set HUD.Stats.AI03drivetrain @AI1.Drivetrain
        set HUD.Stats.AI04drivetrain @AI1.Drivetrain
        object CoinGold : Animation
        set HUD.Stats.CoinGold @CoinGold
        set HUD.Stats.Buttons Start,Menu
        """ + "\n";

    /// <summary>
    /// The race is started after 10 frames. Once 300 more frames have run, a single touch begins at
    /// 921,77, and both cars are shown before and after the next 1000 frames, followed by 2000
    /// more.
    /// </summary>
    static readonly string Race = Track("Scene01Garmetra") + Hud + """
        frames 10
        call HUD.Stats.StartRaceButtonClick
        frames 300
        show Player
        show AI1
        touch 0 921 77 began
        frames 1000
        show Player
        show AI1
        frames 2000
""";

    [Fact]
    public void TheCountdownStartsTheRaceThePlayerWinsOnLapTwoAndTheStarsAreSaved()
    {
        List<string> trace = SceneRun.Play(Race);
        // The countdown shows 3 at frame 35 and GO! at 311, the first frame after the 300 that
        // follow the start call at frame 10, and the lap and position labels are set in that same
        // frame.
        Assert.Contains("   35 text Counter: 3", trace);
        Assert.Contains("  311 text Counter: GO!", trace);
        Assert.Contains("  311 text PlayerLaps: Lap 1/ 2", trace);
        Assert.Contains("  311 text PlayerPosition: Pos 1/ 2", trace);
        Assert.Contains(" 1009 text PlayerLaps: Lap 2/ 2", trace);
        // This is the second show, 1000 frames after the touch at 310, with values printed to one
        // decimal place.
        Assert.Contains(" 1310 show AI1: position (123.8, 0.5, 92.2) rotation (0.0, 179.1, 0.0) active true", trace);
        Assert.Contains(" 1539 text HeaderLabel: You Won!", trace);
        Assert.Contains(" 1539 pref MissionStars0 = 5", trace);
        Assert.Contains(" 1539 pref TotalStars = 5", trace);
    }

    [Fact]
    public void WinningAMissionAgainAddsNoStarsBeyondTheBestSaved()
    {
        // Preset prefs mark the mission as already won with 5 stars. The run still ends in a win
        // at 1539, but no pref line may appear at all, so neither the stars nor the total are
        // written again.
        List<string> trace = SceneRun.Play(Race.Replace("pref Cash 100", "pref Cash 100\npref UnlockedMissions 1\npref MissionStars0 5\npref TotalStars 5"));
        Assert.Contains(" 1539 text HeaderLabel: You Won!", trace);
        Assert.DoesNotContain(trace, line => line.Contains(" pref "));
    }

    [Fact]
    public void WithThreeDriversEachStandingsRowShowsItsOwnDriver()
    {
        // The text ends with "object HUD tag=GameController", so replacing that same text in Hud
        // inserts AI2 just before the HUD object while keeping the HUD line.
        string third = "object AI2 pos=6,0.5,0 : Rigidbody BoxCollider Drivetrain IRDSCarControllInput IRDSNavigateTWaypoints IRDSCarControllerAI IRDSUnityCarAIController\n" +
            "set AI2.IRDSCarControllerAI.driverName Third\nobject HUD tag=GameController";
        // AI2 joins the drivers list and takes the AICar02 slot, while the other AICar slots still
        // point at AI1.
        List<string> trace = SceneRun.Play(Track("Scene01Garmetra") + Hud.Replace("object HUD tag=GameController", third)
            .Replace("drivers @Player.IRDSCarControllerAI,@AI1.IRDSCarControllerAI", "drivers @Player.IRDSCarControllerAI,@AI1.IRDSCarControllerAI,@AI2.IRDSCarControllerAI")
            .Replace("AICar02 @AI1", "AICar02 @AI2") + """
            frames 10
            call HUD.Stats.StartRaceButtonClick
            frames 301
            """);
        Assert.Contains("  311 text FirstPlayer: 1- You   00:00.00", trace);
        Assert.Contains("  311 text SecondPlayer: 2- Rival   00:00.00", trace);
        Assert.Contains("  311 text ThirdPlayer: 3- Third   00:00.00", trace);
    }

    [Fact]
    public void WithoutSteeringHelpThePlayerSteersByTilt()
    {
        // With auto2 false, the player's car gets accel 0.8,0,0 before the touch, and its pose is
        // checked at frame 460, 150 frames after the touch.
        List<string> trace = SceneRun.Play(Track("Scene01Garmetra").Replace("auto2 true", "auto2 false") + Hud + """
            frames 10
            call HUD.Stats.StartRaceButtonClick
            frames 300
            accel 0.8,0,0
            touch 0 921 77 began
            frames 150
            show Player
            """);
        Assert.Contains("  460 show Player: position (16.3, 0.5, -13.7) rotation (0.0, 194.2, 0.0) active true", trace);
    }

    /// <summary>
    /// CoinMode adds TriggerEnterSimpleScript to the player and hands the HUD an inactive Coin
    /// prefab under Prefabs.
    /// </summary>
    static readonly string CoinMode = Track("SceneCoinCollect01", " TriggerEnterSimpleScript") + Hud + """
        object Prefabs inactive
        object Coin parent=Prefabs tag=Coin : BoxCollider
        set HUD.Stats.Coin @Coin
""";

    [Fact]
    public void EachCoinCountsAndCollectingAllEndsTheRunWithFiveStarsAndTheCashSaved()
    {
        // The script holds 300 pairs of a Coin(Clone) trigger followed by one frame, so one coin
        // is collected in each frame from 311 through 610.
        string[] collect = Enumerable.Repeat(new[] { "trigger Player Coin(Clone)", "frames 1" }, 300).SelectMany(x => x).ToArray();
        List<string> trace = SceneRun.Play(".", CoinMode.Split('\n')
            .Concat(new[] { "frames 10", "call HUD.Stats.StartRaceButtonClick", "frames 300" }).Concat(collect).ToArray());

        // 300 coin clones are made, and the label starts at 104. The run ends at frame 610, with
        // five stars and Cash rising from 100 to 61600.
        Assert.Equal(300, trace.Count(line => line.Contains("instantiate Coin(Clone)")));
        Assert.Contains("  311 text CoinsLabel: 104", trace);
        Assert.Contains("  610 text HeaderLabel: Collected All", trace);
        Assert.Contains("  610 pref MissionStars0 = 5", trace);
        Assert.Contains("  610 pref Cash = 61600", trace);
    }

    /// <summary>
    /// Flip enables FlipCar and rolls the player 180 degrees about z after 5 frames. It shows the
    /// player after 50 more, then calls Flip and shows it again in that frame.
    /// </summary>
    static readonly string Flip = Track("Scene01Garmetra") + """
        object Hub tag=GameController
        set Player.FlipCar.enabled true
        set Player.IRDSCarControllerAI.driverName You
        frames 5
        set Player.Transform.localEulerAngles 0,0,180
        frames 50
        show Player
        call Player.FlipCar.Flip
        show Player
""";

    [Fact]
    public void FlipPutsACarOnItsRoofBackOnTheTrack()
    {
        List<string> trace = SceneRun.Play(Flip);
        // Before the flip, the car lies on its roof at its start spot. Afterwards it sits upright
        // at 0,2,120, which is WP1 (0,0,120) raised by 2.
        Assert.Contains("   55 show Player: position (-3.0, 0.5, 0.0) rotation (0.0, 0.0, 180.1) active true", trace);
        Assert.Contains("   55 show Player: position (0.0, 2.0, 120.0) rotation (0.0, 0.0, 0.0) active true", trace);
    }

    [Fact]
    public void AtTheFifthWaypointFlipPutsTheCarAtTheFirst()
    {
        List<string> trace = SceneRun.Play(Flip + "\n" + """
            set Player.IRDSNavigateTWaypoints.currentWaypoint 5
            call Player.FlipCar.Flip
            show Player
            """);
        // With currentWaypoint set to 5, the flip lands the car at 0,2,20, which is WP0 raised by
        // 2.
        Assert.Contains("   55 show Player: position (0.0, 2.0, 20.0) rotation (0.0, 0.0, 0.0) active true", trace);
    }
}
