// J7 and J8: the police car chase and the AI traffic on waypoints, as the Player runs them.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Plays a police chase and an AI traffic scene in Scene01, each written as one text script, and
/// checks positions, cash, prefs and loads in their traces. The chase script taps the handbrake,
/// collides the car with the chased car, triggers the fireworks clone it makes, wrecks it on a
/// second car and taps restart. The second test cuts that script short and drops its FirstTime
/// pref. The traffic script runs an AI car over four waypoints twice, once without the rock and
/// once with it, so the two paths can be compared. At 1024 by 768 the touch points 102,77 and
/// 921,691 fall on the Handbrake and Restart textures.
/// </summary>
public class PoliceChaseTests
{
    // The police car drives a Scene01 road; the script keeps no finish of its own before the trip
    // length (100 km in Scene01), so the scene moves the car 10 km at frame 2, as driving would.
    const string Police = """
        level Scene01
        pref FirstTime True
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object MainCamera tag=MainCamera : Camera AudioSource CameraControlOld
        set MainCamera.CameraControlOld.frames [3]
        object Siren : AudioSource
        object Dust : ParticleEmitter
        object Turbo pos=0.9,0.1,0 scale=0,0,1 : GUITexture
        set Turbo.GUITexture.pixelInset -50,-50,100,100
        object Handbrake pos=0.1,0.1,0 scale=0,0,1 : GUITexture
        set Handbrake.GUITexture.pixelInset -50,-50,100,100
        object Police tag=Player pos=-2.1,0.5,0 : Rigidbody BoxCollider AudioSource Car
        object FL parent=Police pos=1,-0.1,-1.5
        object FR parent=Police pos=-1,-0.1,-1.5
        object BL parent=Police pos=1,-0.1,1.5
        object BR parent=Police pos=-1,-0.1,1.5
        set Police.Car.wheelFL @FL
        set Police.Car.wheelFR @FR
        set Police.Car.wheelBL @BL
        set Police.Car.wheelBR @BR
        set Police.Car.groundDustEffect @Dust
        set Police.Car.camera1 @MainCamera
        set Police.Car.sirensnd @Siren
        set Police.Car.turboarea @Turbo
        set Police.Car.handbreak @Handbrake
        set Police.Car.MyMaterial [17]
        set Police.Car.policechatter [9]
        object Prefabs inactive
        object xn parent=Prefabs tag=Cars : Rigidbody BoxCollider AudioSource TruckDamage2
        object FireWorks parent=Prefabs tag=Finish : BoxCollider FinishLineControl
        set Police.Car.xn @xn
        set Police.Car.FireWorks @FireWorks
        object CarA tag=Cars pos=0,0.5,-11500 : Rigidbody BoxCollider AudioSource TruckDamage2
        object CarB tag=Cars pos=0,0.5,-11600 : Rigidbody BoxCollider AudioSource TruckDamage2
        object CarC tag=Cars pos=0,0.5,-11700 : Rigidbody BoxCollider AudioSource TruckDamage2
        object Coin tag=Coin pos=0,0,-30 : BoxCollider
        object Restart pos=0.9,0.9,0 scale=0,0,1 : GUITexture GUIControlInOutDemand
        set Restart.GUITexture.pixelInset -30,-30,60,60
        set Police.Car.restart @Restart
        set Restart.GUITexture.enabled false
        object GameOver : GUITexture GUIControlInOutDemand
        set MainCamera.CameraControlOld.gameover @GameOver
        set MainCamera.CameraControlOld.restart @Restart
        object Menu pos=0.1,0.9,0 scale=0,0,1 : GUITexture GUIControlInOutDemand
        set Menu.GUITexture.enabled false
        set MainCamera.CameraControlOld.menu @Menu
        frames 2
        set Police.Transform.position -2.1,0.5,-10000
        trigger Police Coin
        touch 0 102 77 began
        frames 1
        touch 0 102 77 ended
        frames 1100
        show Police
        collide Police CarC
        frames 1
        trigger Police FireWorks(Clone)
        frames 1
        touch 0 100 100 began
        frames 1
        touch 0 100 100 ended
        frames 1
        collide Police CarA
        frames 500
        touch 0 921 691 began
        frames 30
""";

    [Fact]
    public void ThePoliceCarCollectsChangesLaneSmashesTheChasedCarFinishesAndWrecks()
    {
        // Contains ignores order, so the asserts below need not follow frame order.
        List<string> trace = SceneRun.Play(Police);

        // The coin is triggered at frame 2 and the cash label shows $5 one frame later.
        Assert.Contains("    3 text CashGUI: $5", trace);
        // After being moved to z -10000 at frame 2, the car has covered about 1219 more units by
        // frame 1103 and changed lane from x -2.1 to 2.1. It is still short of CarA at z -11500,
        // so the crash into CarC comes from the collide line that follows.
        Assert.Contains(" 1103 show Police: position (2.1, 0.5, -11219.3) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains(" 1101 sound Siren plays clip at volume 1", trace);
        Assert.Contains(" 1104 text Points3D: Smashed $64", trace);
        Assert.Contains(" 1104 instantiate FireWorks(Clone)", trace);
        Assert.Contains(" 1105 pref FloridaLevel1Stars = 1", trace);
        Assert.Contains(" 1105 pref MyCash = 69", trace);
        Assert.Contains(" 1208 text carsdestroyed: 1", trace);
        Assert.Contains(" 1233 text cashearned: $69", trace);
        Assert.Contains(" 1283 text bonus: $114", trace);
        // 183 is the 69 saved at frame 1105 plus the $114 bonus shown in the same frame.
        Assert.Contains(" 1283 pref MyCash = 183", trace);
        // The restart tap comes at frame 1607 and the reload at 1633, 26 frames later.
        Assert.Contains(" 1633 load level Scene01", trace);
    }

    [Fact]
    public void ARestartTappedOnTheFrozenFirstTutorialReloadsTheLevel()
    {
        // The removed text must match the raw string's line exactly, including its eight spaces
        // and newline. If it didn't match, Replace would change nothing and the test would run a
        // later launch instead of a first one.
        string firstRun = Police.Replace("        pref FirstTime True\n", "");
        // The script is cut just before the teleport line, keeping the setup and frames 2, so the
        // restart tap lands at frame 2. If that line were missing, IndexOf would return -1 and
        // Substring would throw.
        List<string> trace = SceneRun.Play(firstRun.Substring(0, firstRun.IndexOf("        set Police.Transform.position")) + """
            touch 0 921 691 began
            frames 1
            touch 0 921 691 ended
            frames 40
            """);
        // The load comes at frame 28, 26 frames after the tap at frame 2, the same delay as in the
        // full chase.
        Assert.Contains("   28 load level Scene01", trace);
    }

    /// <summary>
    /// Four waypoints under Route bend out to x 40 and back while heading toward negative z. Eye
    /// sits 4 units ahead of the car's centre. LayersChecked 256 is the mask for layer 8 alone,
    /// which is the rock's layer. The rock stands at x 45, near the leg from W2 to W3. The shows
    /// come at frames 100, 200, 300, 400 and 600.
    /// </summary>
    const string Traffic = """
        level Scene01
        object Ground pos=0,-0.5,0 scale=2000,1,2000 : BoxCollider
        object Route
        object W1 parent=Route pos=0,0,-60 : AutoWayPoint
        object W2 parent=Route pos=40,0,-120 : AutoWayPoint
        object W3 parent=Route pos=40,0,-220 : AutoWayPoint
        object W4 parent=Route pos=0,0,-280 : AutoWayPoint
        object AI pos=0,0.5,0 : Rigidbody AICar_Script
        set AI.Rigidbody.mass 1000
        object FL parent=AI pos=1,-0.1,-1.5
        object FR parent=AI pos=-1,-0.1,-1.5
        object BL parent=AI pos=1,-0.1,1.5
        object BR parent=AI pos=-1,-0.1,1.5
        object Eye parent=AI pos=0,0,-4
        object Dust : ParticleEmitter
        set AI.AICar_Script.wheelFL @FL
        set AI.AICar_Script.wheelFR @FR
        set AI.AICar_Script.wheelBL @BL
        set AI.AICar_Script.wheelBR @BR
        set AI.AICar_Script.groundDustEffect @Dust
        set AI.AICar_Script.ObstecleDetectionArea @Eye
        set AI.AICar_Script.LayersChecked 256
        set AI.AICar_Script.waypointContainer @Route
        object Rock layer=8 pos=45,0.5,-140 : BoxCollider
        frames 100
        show AI.AICar_Script.currentWaypoint
        show AI
        frames 100
        show AI.AICar_Script.currentWaypoint
        show AI
        frames 100
        show AI.AICar_Script.currentWaypoint
        show AI
        frames 100
        show AI.AICar_Script.currentWaypoint
        show AI
        frames 200
        show AI
""";

    [Fact]
    public void TheAiCarFollowsItsWaypointsAndSteersAwayFromAnObstacle()
    {
        // The # prefix keeps the rock out of the clear run, which is the only difference from the
        // blocked run.
        List<string> clear = SceneRun.Play(Traffic.Replace("object Rock", "# object Rock"));
        Assert.Contains("  200 show AI.AICar_Script.currentWaypoint = 1", clear);
        Assert.Contains("  400 show AI.AICar_Script.currentWaypoint = 2", clear);
        // By frame 400 the clear car has passed x 40, the x of W2, and is heading for W3 with
        // currentWaypoint 2.
        Assert.Contains("  400 show AI: position (58.5, 0.5, -168.9) rotation (0.0, 15.2, 0.0) active true", clear);

        List<string> blocked = SceneRun.Play(Traffic);
        // With the rock in place, the car ends frame 400 at x 68.0 instead of 58.5 and is turned
        // 17.2 degrees instead of 15.2, a wider path than the clear run.
        Assert.Contains("  400 show AI: position (68.0, 0.5, -170.7) rotation (0.0, 17.2, 0.0) active true", blocked);
    }
}
