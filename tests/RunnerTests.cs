// J13 to J16: the two-car race, the helicopter and motorbike lane runners and the weapon runner,
// as the Player runs them. The remote opponent's network messages, the swipes a gesture component
// would send and the contacts the levels' art would make are given by the scene.
using System.Collections.Generic;
using Xunit;

public class RunnerTests
{
    /// <summary>
    /// The two-car race scene. It puts the Enemy and the Player side by side at x 7.137651 and
    /// -7.137651, both with the Waypoint at z -400 as their target. It lets 100 frames run and
    /// shows the Player, then sends the remote car's message and shows the Enemy one frame later.
    /// After another 100 frames the Player enters the Finish trigger, at frame 201, and 200 more
    /// frames let the end-of-race results appear.
    /// </summary>
    const string Race = """
        level Multiplayer
        pref MyCash 100
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object MainCamera tag=MainCamera : Camera AudioSource CameraControlOld
        set MainCamera.CameraControlOld.frames [3]
        object Siren : AudioSource
        object Dust : ParticleEmitter
        object Turbo pos=0.9,0.1,0 scale=0,0,1 : GUITexture
        set Turbo.GUITexture.pixelInset -60,-60,120,120
        object Gear pos=0.1,0.1,0 scale=0,0,1 : GUITexture
        set Gear.GUITexture.pixelInset -40,-40,80,80
        object Waypoint pos=0,0,-400
        object Enemy pos=7.137651,0.5,0 : Rigidbody BoxCollider AudioSource CarEnemyMultiPlayer
        set Enemy.Rigidbody.mass 1000
        object EFL parent=Enemy pos=1,-0.1,-1.5
        object EFR parent=Enemy pos=-1,-0.1,-1.5
        object EBL parent=Enemy pos=1,-0.1,1.5
        object EBR parent=Enemy pos=-1,-0.1,1.5
        set Enemy.CarEnemyMultiPlayer.wheelFL @EFL
        set Enemy.CarEnemyMultiPlayer.wheelFR @EFR
        set Enemy.CarEnemyMultiPlayer.wheelBL @EBL
        set Enemy.CarEnemyMultiPlayer.wheelBR @EBR
        set Enemy.CarEnemyMultiPlayer.waypoint @Waypoint
        set Enemy.CarEnemyMultiPlayer.MyMaterial [12]
        object Player tag=Player pos=-7.137651,0.5,0 : Rigidbody BoxCollider AudioSource CarMultiPlayer
        object FL parent=Player pos=1,-0.1,-1.5
        object FR parent=Player pos=-1,-0.1,-1.5
        object BL parent=Player pos=1,-0.1,1.5
        object BR parent=Player pos=-1,-0.1,1.5
        set Player.CarMultiPlayer.wheelFL @FL
        set Player.CarMultiPlayer.wheelFR @FR
        set Player.CarMultiPlayer.wheelBL @BL
        set Player.CarMultiPlayer.wheelBR @BR
        set Player.CarMultiPlayer.groundDustEffect @Dust
        set Player.CarMultiPlayer.camera1 @MainCamera
        set Player.CarMultiPlayer.sirensnd @Siren
        set Player.CarMultiPlayer.turboarea @Turbo
        set Player.CarMultiPlayer.handbreak @Gear
        set Player.CarMultiPlayer.waypoint @Waypoint
        set Player.CarMultiPlayer.MyMaterial [12]
        object SpeedNeedle : RotatableGuiItem
        object HeatNeedle : RotatableGuiItem2
        set Player.CarMultiPlayer.mphNeedle @SpeedNeedle
        set Player.CarMultiPlayer.mphNeedle2 @HeatNeedle
        object Finish tag=Finish : BoxCollider
        touch 0 921 77 began
        frames 100
        show Player
        send Enemy drivervalue -30,-20
        frames 1
        show Enemy
        frames 100
        trigger Player Finish
        frames 200
""";

    [Fact]
    public void TheRaceShowsPositionsAndTheFinishGivesCashAndStars()
    {
        // Each trace line starts with the frame number, right-aligned in five characters, when the
        // event happened, so the frame of every assertion below is the sum of the scene's
        // preceding frames commands.
        List<string> trace = SceneRun.Play(Race);
        // The gear label is already written by frame 1, before any command after the opening touch
        // has run.
        Assert.Contains("    1 text MyGear: Gear: 1", trace);
        Assert.Contains("  100 show Player: position (-7.1, 0.5, -28.0) rotation (0.0, 0.0, 0.0) active true", trace);
        // By frame 101 the Enemy has moved to z -30.4, just after its drivervalue message was sent
        // at frame 100.
        Assert.Contains("  101 show Enemy: position (7.1, 0.5, -30.4) rotation (0.0, 0.0, 0.0) active true", trace);
        // At frame 101 the Enemy at z -30.4 is further toward the Waypoint at z -400 than the
        // Player at -28.0, and the race position reads 2.
        Assert.Contains("  101 text myposition: Pos:2", trace);
        // Five frames later the position reads 1, so the race position is recomputed while both
        // cars keep moving.
        Assert.Contains("  106 text myposition: Pos:1", trace);
        // The Finish trigger fires at frame 201, and the earned cash appears 51 frames later.
        Assert.Contains("  252 text cashearned: $500", trace);
        // The saved cash starts from the scene's MyCash of 100 and is written at frame 302, fifty
        // frames after the earned-cash label.
        Assert.Contains("  302 pref MyCash = 683", trace);
        Assert.Contains("  302 log: myvalueconverted = 3", trace);
    }

    [Fact]
    public void TheRemoteWinsBonusIsTheShareOfCarsDestroyed()
    {
        // The win variant replaces the Finish trigger with two messages to the Player at frame
        // 201, a CarDamaged and then a WinNow carrying won. The Replace calls match whole scene
        // lines, including their eight-space indent and newline, so a change to the Race text's
        // indentation would leave the scene unchanged.
        string win = Race.Replace("        trigger Player Finish\n", "        send Player CarDamaged\n        send Player WinNow won\n");
        // Two objects tagged Cars are inserted before the touch line, so they exist from the start
        // of the race.
        List<string> trace = SceneRun.Play(win.Replace("        touch 0", "        object Rival1 tag=Cars\n        object Rival2 tag=Cars\n        touch 0"));
        // With the two Cars-tagged rivals, the bonus label reads $8333 at frame 301.
        Assert.Contains("  301 text bonus: $8333", trace);
        // The bonus of 8333 is added to the starting MyCash of 100, giving 8433.
        Assert.Contains("  301 pref MyCash = 8433", trace);
        // With no tagged car the win divides by no zero, and its stats end.
        Assert.Contains("  301 enabled stars.GUITexture true", SceneRun.Play(win));
    }

    /// <summary>
    /// The helicopter lane runner. The Heli starts at height 10 with gravity off and switches lanes
    /// on a GoRight at frame 100. It collects a Coin at 150 and a magnet pickup at 700, shows the
    /// spawned CoinMagnite clone at 900, and hits a Cars-tagged Truck at 950.
    /// </summary>
    const string HeliRunner = """
        level HeliRunner
        object MainCamera tag=MainCamera : Camera AudioSource Animation CameraControlPolice
        object Dust : ParticleEmitter
        object Prefabs inactive
        object CoinMagnite parent=Prefabs tag=Coin : BoxCollider CoinMagnetHeli
        object Heli tag=Player pos=0,10,0 : Rigidbody BoxCollider AudioSource Animation CarHeli
        set Heli.Rigidbody.useGravity false
        set Heli.CarHeli.HeliFan @Heli.Animation
        set Heli.CarHeli.camera1 @MainCamera
        set Heli.CarHeli.groundDustEffect @Dust
        set Heli.CarHeli.CoinMagnite @CoinMagnite
        set Heli.CarHeli.MyMaterial [12]
        set Heli.CarHeli.policechatter [11]
        object Road : GroundReplacementHeli
        set Road.GroundReplacementHeli.StraightGrounds [3]
        set Road.GroundReplacementHeli.BrokenGrounds [1]
        set Road.GroundReplacementHeli.GroundPool [11]
        set Road.GroundReplacementHeli.Obsticles [10]
        object Police : AudioSource PoliceControlHeli
        set Heli.CarHeli.RoadController @Road
        set Heli.CarHeli.Police @Police
        object Coin tag=Coin pos=0,10,-30 : BoxCollider
        object Magnet tag=PickUpMagnitize : BoxCollider
        object Truck tag=Cars : BoxCollider
        frames 100
        show Heli
        send Heli GoRight
        frames 50
        show Heli
        trigger Heli Coin
        frames 550
        trigger Heli Magnet
        frames 200
        show CoinMagnite(Clone)
        show Heli
        frames 50
        collide Heli Truck
        frames 300
""";

    /// <summary>
    /// The motorbike runner follows the helicopter's steps with a ground under it. It adds a GoUp
    /// call at frame 150 and a GoLeft message at 250, so a jump and a return across lanes can be
    /// checked between the coin and the magnet.
    /// </summary>
    const string BikeRunner = """
        level BikeRunner
        object MainCamera tag=MainCamera : Camera AudioSource Animation CameraControlPolice
        object Dust : ParticleEmitter
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object Prefabs inactive
        object CoinMagnite parent=Prefabs tag=Coin : BoxCollider CoinMagnetMotorBike
        object Bike tag=Player pos=0,0.5,0 : Rigidbody BoxCollider AudioSource Animation CarMotorBike
        set Bike.CarMotorBike.myAnimation @Bike.Animation
        set Bike.CarMotorBike.camera1 @MainCamera
        set Bike.CarMotorBike.groundDustEffect @Dust
        set Bike.CarMotorBike.CoinMagnite @CoinMagnite
        set Bike.CarMotorBike.MyMaterial [12]
        set Bike.CarMotorBike.policechatter [11]
        object Road : GroundReplacementMotorBike
        set Road.GroundReplacementMotorBike.StraightGrounds [3]
        set Road.GroundReplacementMotorBike.BrokenGrounds [1]
        set Road.GroundReplacementMotorBike.GroundPool [11]
        set Road.GroundReplacementMotorBike.Obsticles [10]
        object Police : AudioSource PoliceControlBike
        set Bike.CarMotorBike.RoadController @Road
        set Bike.CarMotorBike.Police @Police
        object Coin tag=Coin pos=0,10,-30 : BoxCollider
        object Magnet tag=PickUpMagnitize : BoxCollider
        object Truck tag=Cars : BoxCollider
        frames 100
        show Bike
        send Bike GoRight
        frames 50
        show Bike
        trigger Bike Coin
        call Bike.CarMotorBike.GoUp
        frames 25
        show Bike
        frames 75
        send Bike GoLeft
        frames 50
        show Bike
        frames 400
        trigger Bike Magnet
        frames 200
        show CoinMagnite(Clone)
        show Bike
        frames 50
        collide Bike Truck
        frames 300
""";

    [Fact]
    public void TheLaneRunnersChangeLaneJumpCollectMagnetizeAndSaveTheirCashWhenTheyCrash()
    {
        List<string> heli = SceneRun.Play(HeliRunner);
        // After GoRight at frame 100, the Heli is one lane to the side at x -7.0 by frame 150, and
        // has dropped from 10 to 8.0 in height.
        Assert.Contains("  150 show Heli: position (-7.0, 8.0, -24.1) rotation (0.0, 0.0, 0.0) active true", heli);
        // The coin touched at frame 150 raises the coin counter to 5 on the next frame.
        Assert.Contains("  151 text CoinsGUI: 5", heli);
        // The magnet touched at frame 700 spawns a copy of the inactive CoinMagnite prefab 51
        // frames later.
        Assert.Contains("  751 instantiate CoinMagnite(Clone)", heli);
        // The crash at frame 950 leads to the coin total of 5 being saved as Cash at frame 1126.
        Assert.Contains(" 1126 pref Cash = 5", heli);

        List<string> bike = SceneRun.Play(BikeRunner);
        // The bike stays on the ground at height 0.5 after its lane change to x -7.0.
        Assert.Contains("  150 show Bike: position (-7.0, 0.5, -17.1) rotation (0.0, 0.0, 0.0) active true", bike);
        Assert.Contains("  151 text CoinsGUI: 5", bike);
        // Twenty-five frames after GoUp, the bike is at height 1.9, above its ground height of
        // 0.5.
        Assert.Contains("  175 show Bike: position (-7.0, 1.9, -26.9) rotation (0.0, 0.0, 0.0) active true", bike);
        // The GoLeft at frame 250 brings the bike back to about x 0 by frame 300.
        Assert.Contains("  300 show Bike: position (-0.1, 1.6, -90.1) rotation (0.0, 0.0, 0.0) active true", bike);
        Assert.Contains("  900 show CoinMagnite(Clone): position (-0.1, 2.1, -704.9) rotation (0.0, 0.0, 0.0) active true", bike);
        // The bike's crash saves the same Cash of 5 at the same frame as the helicopter's.
        Assert.Contains(" 1126 pref Cash = 5", bike);
    }

    /// <summary>
    /// The weapon runner. The saved Weapon starts at 9 and the Player's first Shoot fires at frame
    /// 2. The rocket's clone hits the Enemy at frame 5. At frame 65 the weapon is switched to 6 and
    /// fired again, and a Rock is added at z 130. The jet pack is flown at frame 265 and the Runner
    /// is shown at 285.
    /// </summary>
    const string Weapons = """
        level WeaponRunner
        pref Weapon 9
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object MainCamera tag=MainCamera : Camera AudioSource
        object Prefabs inactive
        object Rocket parent=Prefabs : Rigidbody BoxCollider AudioSource RocketControlPlayer
        object Grenade parent=Prefabs : Rigidbody BoxCollider AudioSource GrenadeExplosion
        object Runner tag=Player pos=0,1,0 : CharacterController AudioSource Animation LineRenderer PlayerControl
        set Runner.PlayerControl.MyAnimation @Runner.Animation
        set Runner.PlayerControl.rocket @Rocket.Rigidbody
        set Runner.PlayerControl.Grenade @Grenade.Rigidbody
        set Runner.PlayerControl.Obsticles [3]
        set Runner.PlayerControl.Enemies [3]
        set Runner.PlayerControl.Cones [3]
        set Runner.PlayerControl.items [22]
        set Runner.PlayerControl.warbottextures [20]
        set Runner.PlayerControl.Level2Obsticles [3]
        set Runner.PlayerControl.Level3Enemies [3]
        object Enemy tag=Enemy pos=0,1,8 : CharacterController AudioSource Animation EnemyControl
        object Wall tag=DeathCollider pos=0,1,30 : BoxCollider
        object Cone tag=DeathCollider pos=0,1,300 : BoxCollider
        frames 2
        send Runner Shoot
        frames 3
        collide Rocket(Clone) Enemy
        frames 60
        set Runner.PlayerControl.weapon 6
        send Runner Shoot
        object Rock tag=DeathCollider pos=3,1,130 : BoxCollider
        frames 200
        send Runner FlyJetPack
        frames 20
        show Runner
""";

    /// <summary>
    /// The bot scene gives the Runner no rocket or grenade and adds an EnemyBotControl in place of
    /// the EnemyControl, so the only shots come from the bot.
    /// </summary>
    const string Bot = """
        level WeaponRunner
        object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider
        object MainCamera tag=MainCamera : Camera AudioSource
        object Runner tag=Player pos=0,1,0 : CharacterController AudioSource Animation LineRenderer PlayerControl
        set Runner.PlayerControl.MyAnimation @Runner.Animation
        set Runner.PlayerControl.Obsticles [3]
        set Runner.PlayerControl.Enemies [3]
        set Runner.PlayerControl.Cones [3]
        set Runner.PlayerControl.items [22]
        set Runner.PlayerControl.warbottextures [20]
        set Runner.PlayerControl.Level2Obsticles [3]
        set Runner.PlayerControl.Level3Enemies [3]
        object Bot tag=Enemy pos=0,1,8 : CharacterController AudioSource Animation EnemyBotControl
        frames 200
""";

    [Fact]
    public void TheWeaponRunnerBlowsUpEnemiesAndObstaclesFliesTheJetPackAndDiesToABot()
    {
        List<string> trace = SceneRun.Play(Weapons);
        // The rocket clone appears in the same frame as the Shoot message.
        Assert.Contains("    2 instantiate Rocket(Clone)", trace);
        // The frame-5 collision plays the Enemy's death animation one frame later, and the Wall at
        // z 30 is destroyed in that same frame.
        Assert.Contains("    6 animation MyAnimation plays death", trace);
        Assert.Contains("    6 destroy Wall", trace);
        // The cash label reads $18 after the enemy and the Wall are destroyed at frame 6.
        Assert.Contains("    6 text CashGUI: $18", trace);
        // After the switch to weapon 6 at frame 65, the Shoot makes a Grenade clone in place of a
        // rocket.
        Assert.Contains("   65 instantiate Grenade(Clone)", trace);
        Assert.Contains("  216 destroy Rock", trace);
        // Destroying the Rock at frame 216 raises the cash label from $18 to $26 on the next
        // frame.
        Assert.Contains("  217 text CashGUI: $26", trace);
        Assert.Contains("  266 destroy Cone", trace);
        // Twenty frames after FlyJetPack, the Runner is at height 3.0 and z 94.2, above its start
        // height of 1.
        Assert.Contains("  285 show Runner: position (0.0, 3.0, 94.2) rotation (0.0, 0.0, 0.0) active true", trace);

        List<string> bot = SceneRun.Play(Bot);
        // The bot's shot appears at frame 40 as a lowercase rocket clone, which the scene never
        // defined, and the Runner's death plays at 60.
        Assert.Contains("   40 instantiate rocket(Clone)", bot);
        Assert.Contains("   60 animation Runner plays death_02", bot);
        // A run that ends in the bot's kill shows $0 earned, 100 frames after the death.
        Assert.Contains("  160 text cashearned: $0", bot);
    }
}
