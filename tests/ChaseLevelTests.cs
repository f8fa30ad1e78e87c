// J9 to J12: the helicopter, bike and on-foot chases and the car swipe tutorial, as the Player runs
// them. Contacts the levels' art would make (a bullet reaching its target, the pursuer in the
// runner's way) are given by the scene.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Plays each chase level's scene script through SceneRun.Play and checks the frame at which each
/// expected event is traced. A script builds the player's vehicle or runner, its camera, sounds and
/// prefabs. It then drives the level with frames, touch, trigger, collide, send and set lines. The
/// collide and trigger lines, and the moves of the pursuer, supply the contacts the level would
/// otherwise get from its art. An event given between two frames lines is seen on the next frame,
/// so the frames expected below are sums of those lines.
/// </summary>
public class ChaseLevelTests
{
    /// <summary>
    /// The coin trigger follows ten frames, and the eight collide lines come two per frame over
    /// frames 1020 to 1023. The test expects the Target's crash on the frame after the last pair,
    /// 1024.
    /// </summary>
    const string Heli = """
        level Scene13
        pref FirstTime True
        object MainCamera tag=MainCamera : Camera AudioSource CameraControlScene013
        object Siren : AudioSource
        object Dust : ParticleEmitter
        object Prefabs inactive
        object Bullet parent=Prefabs tag=Bullet : BoxCollider BulletControl
        object Heli tag=Player pos=-2.1,10,0 : Rigidbody BoxCollider AudioSource Animation Heli
        object Gun1 parent=Heli pos=1,0,0 : AudioSource GunControl
        object Gun2 parent=Heli pos=-1,0,0 : AudioSource GunControl
        set Gun1.GunControl.Bullet @Bullet
        set Gun2.GunControl.Bullet @Bullet
        set Heli.Heli.Guns @Gun1,@Gun2
        set Heli.Rigidbody.useGravity false
        set Heli.Heli.helianimation @Heli.Animation
        set Heli.Heli.camera1 @MainCamera
        set Heli.Heli.groundDustEffect @Dust
        set Heli.Heli.sirensnd @Siren
        set Heli.Heli.MyMaterial [17]
        set Heli.Heli.policechatter [11]
        object Target tag=Cars pos=-2.1,0,-3000 : Rigidbody BoxCollider AudioSource TruckDamage3
        object Coin tag=Coin pos=0,0,-30 : BoxCollider
        frames 10
        trigger Heli Coin
        frames 1010
        show Heli
        show Target
        collide Bullet(Clone) Target
        collide Bullet(Clone) Target
        frames 1
        collide Bullet(Clone) Target
        collide Bullet(Clone) Target
        frames 1
        collide Bullet(Clone) Target
        collide Bullet(Clone) Target
        frames 1
        collide Bullet(Clone) Target
        collide Bullet(Clone) Target
        frames 200
""";

    /// <summary>
    /// Ends the helicopter level early: the Finish trigger seen on frame 11 is expected to write
    /// one star for the level.
    /// </summary>
    const string HeliFinish = """
        level Scene13
        pref FirstTime True
        object MainCamera tag=MainCamera : Camera AudioSource CameraControlScene013
        object Heli tag=Player pos=-2.1,10,0 : Rigidbody BoxCollider AudioSource Animation Heli
        object Gun1 parent=Heli : AudioSource GunControl
        set Heli.Heli.Guns @Gun1,@Gun1
        set Heli.Rigidbody.useGravity false
        set Heli.Heli.helianimation @Heli.Animation
        set Heli.Heli.camera1 @MainCamera
        set Heli.Heli.MyMaterial [17]
        set Heli.Heli.policechatter [11]
        set MainCamera.CameraControlScene013.frames [3]
        object Target tag=Cars pos=-2.1,0,-3000 : Rigidbody BoxCollider AudioSource TruckDamage3
        object Finish tag=Finish : BoxCollider FinishLineControl
        frames 10
        trigger Heli Finish
        frames 2
""";

    [Fact]
    public void TheHelicopterShootsTheChosenVehicleUntilItIsDestroyedAndTheFinishGivesStars()
    {
        // The Target starts 3000 units down the road, and the guns are expected to start firing at
        // frame 977. The cash shown at the end, and saved 50 frames after that, is the same $5 the
        // coin paid on frame 11.
        List<string> trace = SceneRun.Play(Heli);
        Assert.Contains("   11 text CashGUI: $5", trace);
        Assert.Contains("  701 sound Siren plays clip at volume 1", trace);
        Assert.Contains("  977 sound Gun1 plays clip at volume 1", trace);
        Assert.Contains("  977 instantiate Bullet(Clone)", trace);
        Assert.Contains(" 1024 sound Target plays crashbig once at volume 1", trace);
        Assert.Contains(" 1149 text cashearned: $5", trace);
        Assert.Contains(" 1199 pref MyCash = 5", trace);

        Assert.Contains("   11 pref NevadaLevel1Stars = 1", SceneRun.Play(HeliFinish));
    }

    /// <summary>
    /// Touch (512, 77) lands on Trick1 at viewport (0.5, 0.1), and (102, 77) lands on Handbrake at
    /// (0.1, 0.1). Summing the frames lines, the three touches are seen at 201, 302 and 403,
    /// BadGuy(Clone) is hit after frame 1203 and the Obstacle after frame 1223.
    /// </summary>
    const string Bike = """
        level Scene22
        pref FirstTime True
        object MainCamera tag=MainCamera : Camera AudioSource CameraControlScene022
        set MainCamera.CameraControlScene022.frames [3]
        object Siren : AudioSource
        object Dust : ParticleEmitter
        object Prefabs inactive
        object BadGuy parent=Prefabs tag=BadGuy : BoxCollider
        object Trick1 pos=0.5,0.1,0 scale=0,0,1 : GUITexture
        set Trick1.GUITexture.pixelInset -40,-40,80,80
        object Trick2 pos=0.5,0.3,0 scale=0,0,1 : GUITexture
        object Trick3 pos=0.5,0.5,0 scale=0,0,1 : GUITexture
        object Handbrake pos=0.1,0.1,0 scale=0,0,1 : GUITexture
        set Handbrake.GUITexture.pixelInset -40,-40,80,80
        object Bike tag=Player pos=-2.1,0.5,0 : Rigidbody BoxCollider AudioSource Animation Bike
        set Bike.Rigidbody.useGravity false
        set Bike.Bike.helianimation @Bike.Animation
        set Bike.Bike.camera1 @MainCamera
        set Bike.Bike.groundDustEffect @Dust
        set Bike.Bike.sirensnd @Siren
        set Bike.Bike.BadGuy @BadGuy
        set Bike.Bike.trick1button @Trick1
        set Bike.Bike.handbreak @Handbrake
        set Bike.Bike.trick2button @Trick2
        set Bike.Bike.trick3button @Trick3
        set Bike.Bike.MyMaterial [23]
        set Bike.Bike.policechatter [10]
        object Obstacle tag=Obstacle : BoxCollider
        frames 200
        show Bike.Rigidbody.velocity
        touch 0 512 77 began
        frames 1
        touch 0 512 77 ended
        frames 100
        touch 0 512 77 began
        frames 1
        touch 0 512 77 ended
        frames 100
        touch 0 102 77 began
        frames 1
        touch 0 102 77 ended
        frames 10
        show Bike
        frames 790
        collide Bike BadGuy(Clone)
        frames 20
        collide Bike Obstacle
        frames 300
""";

    [Fact]
    public void TheBikeDoesAWheelieForCashChangesLaneSmashesThePursuerAndCrashes()
    {
        // The first touch starts the wheelie at 201, and its $30 shows at 327. Ten frames after
        // the Handbrake touch, the bike is expected at x = 1.6, having started at -2.1. The siren
        // stops five frames after the pursuer is smashed, the crash plays on the frame after the
        // Obstacle hit, and the $30 is saved 175 frames later.
        List<string> trace = SceneRun.Play(Bike);
        Assert.Contains("  200 show Bike.Rigidbody.velocity = (0.0, 0.0, -50.0)", trace);
        Assert.Contains("  201 animation Bike plays BikeWhellie", trace);
        Assert.Contains("  327 text Points3D: Whellie $30", trace);
        Assert.Contains("  413 show Bike: position (1.6, 0.5, -262.0) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("  901 instantiate BadGuy(Clone)", trace);
        Assert.Contains(" 1209 sound Siren stops", trace);
        Assert.Contains(" 1224 animation Bike plays BikeCrash", trace);
        Assert.Contains(" 1399 pref MyCash = 30", trace);
    }

    /// <summary>
    /// The ground box's top is at y = 0. A default CharacterController, with height 2 centred on
    /// its origin, has its bottom at -1, so Move sets it down at 0 - (-1) = 1, the y the test
    /// expects. BadGuy(Clone) is placed at z = -400 on the runner's line after frame 761, then
    /// dropped to y = -10 after frame 998 to clear the way.
    /// </summary>
    const string Runner = """
        level Scene31
        pref FirstTime True
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object MainCamera tag=MainCamera : Camera AudioSource CameraControlScene031
        set MainCamera.CameraControlScene031.frames [3]
        object Siren : AudioSource
        object Dust : ParticleEmitter
        object Prefabs inactive
        object BadGuy parent=Prefabs tag=BadGuy : BoxCollider
        object Jump pos=0.9,0.1,0 scale=0,0,1 : GUITexture
        set Jump.GUITexture.pixelInset -40,-40,80,80
        object Man tag=Player pos=-2.1,1,0 : CharacterController AudioSource Animation Man
        set Man.Man.helianimation @Man.Animation
        set Man.Man.camera1 @MainCamera
        set Man.Man.groundDustEffect @Dust
        set Man.Man.sirensnd @Siren
        set Man.Man.BadGuy @BadGuy
        set Man.Man.turboarea @Jump
        set Man.Man.handbreak @Jump
        set Man.Man.MyMaterial [17]
        set Man.Man.policechatter [10]
        set Man.Man.jumpZSpeed 20
        set Man.Man.jumpYSpeed 8
        object Coin tag=Coin pos=0,0,-30 : BoxCollider
        frames 200
        show Man
        trigger Man Coin
        touch 0 921 77 began
        frames 1
        touch 0 921 77 ended
        frames 10
        show Man
        frames 550
        set BadGuy(Clone).Transform.position 0,1,-400
        frames 150
        show Man
        frames 87
        set BadGuy(Clone).Transform.position 0,-10,0
        frames 100
""";

    [Fact]
    public void TheRunnerCollectsJumpsAndBustsThePursuer()
    {
        // By frame 200 the runner has moved from x = -2.1 to x = 0 and reached z = -80. The jump,
        // seen at 201, lifts it to y = 2.2 by frame 211. The attack is expected at 998, the last
        // frame before the pursuer is moved away, and the siren stops five frames after it.
        List<string> trace = SceneRun.Play(Runner);
        Assert.Contains("  200 show Man: position (0.0, 1.0, -80.0) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("  201 text CashGUI: $5", trace);
        Assert.Contains("  211 show Man: position (0.0, 2.2, -84.4) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("  751 sound Siren plays clip at volume 1", trace);
        Assert.Contains("  998 animation Man plays ManAttack2", trace);
        Assert.Contains(" 1003 sound Siren stops", trace);
    }

    /// <summary>
    /// The first GoRight is sent before Tutorial01's trigger, and the test expects x to stay at 0.0
    /// at frame 110. The second GoRight, sent after the trigger, takes the car to x = -9.0 by frame
    /// 160. Each later swipe likewise follows its own trigger.
    /// </summary>
    const string Tutorial = """
        level Tutorial
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object MainCamera tag=MainCamera : Camera AudioSource Animation CameraControlPolice
        object Dust : ParticleEmitter
        object TutorialWindow inactive
        object TutorialEndWindow inactive
        object Car tag=Player pos=0,0.5,0 : Rigidbody CapsuleCollider AudioSource CarTutorial
        object FL parent=Car pos=1,-0.1,-1.5
        object FR parent=Car pos=-1,-0.1,-1.5
        object BL parent=Car pos=1,-0.1,1.5
        object BR parent=Car pos=-1,-0.1,1.5
        set Car.CarTutorial.wheelFL @FL
        set Car.CarTutorial.wheelFR @FR
        set Car.CarTutorial.wheelBL @BL
        set Car.CarTutorial.wheelBR @BR
        set Car.CarTutorial.groundDustEffect @Dust
        set Car.CarTutorial.camera1 @MainCamera
        set Car.CarTutorial.TutorialWindow @TutorialWindow
        set Car.CarTutorial.TutorialEndWindow @TutorialEndWindow
        set Car.CarTutorial.mycollider @Car.CapsuleCollider
        set Car.CarTutorial.MyMaterial [17]
        set Car.CarTutorial.policechatter [10]
        object Tutorial01 : BoxCollider
        object Tutorial02 : BoxCollider
        object Tutorial03 : BoxCollider
        object Tutorial04 : BoxCollider
        frames 100
        send Car GoRight
        trigger Car Tutorial01
        frames 10
        show Car
        send Car GoRight
        frames 50
        show Car
        trigger Car Tutorial02
        frames 10
        send Car GoLeft
        frames 50
        show Car
        trigger Car Tutorial03
        frames 10
        send Car GoDown
        frames 10
        show FL.Transform.localScale
        frames 100
        trigger Car Tutorial04
        frames 10
        send Car GoUp
        frames 300
""";

    [Fact]
    public void EachTutorialStepArmsItsSwipeAndTheLastEndsInScene01()
    {
        // GoDown, sent after frame 230, is expected to have left the front-left wheel at scale 0.5
        // by frame 240. GoUp, sent after frame 350, leads to the end window at 450 and to Scene01
        // 150 frames later.
        List<string> trace = SceneRun.Play(Tutorial);
        Assert.Contains("  101 text TutorialMessage: Swipe Right", trace);
        Assert.Contains("  110 show Car: position (0.0, 0.5, -4.1) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("  160 show Car: position (-9.0, 0.5, -45.8) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("  220 show Car: position (-0.1, 0.5, -88.5) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("  240 show FL.Transform.localScale = (0.5, 0.5, 0.5)", trace);
        Assert.Contains("  341 text TutorialMessage: Swipe Up", trace);
        Assert.Contains("  450 active TutorialEndWindow true", trace);
        Assert.Contains("  600 load level Scene01", trace);
    }
}
