// J21: escorting the engineers, as the Player runs it.
using System.Collections.Generic;
using Xunit;

public class EscortTests
{
    const string Escort = """
        level Scene08
        pref Cash 50
        object Ground pos=0,-0.5,0 scale=200,1,200 : BoxCollider
        object MainCamera tag=MainCamera pos=0,2,-10 : Camera AudioSource
        object Spawns
        object SP1 parent=Spawns pos=5,0,5
        object GC tag=GameController : AudioSource GameControllerWithListingSpawnPointsRandomizer
        set GC.GameControllerWithListingSpawnPointsRandomizer.SpawnPositionContainer @Spawns
        set GC.GameControllerWithListingSpawnPointsRandomizer.SpawnPosition [2]
        set GC.GameControllerWithListingSpawnPointsRandomizer.Probes [2]
        set GC.GameControllerWithListingSpawnPointsRandomizer.Weapons [8]
        set GC.GameControllerWithListingSpawnPointsRandomizer.OwnedWeapons [7]
        set GC.GameControllerWithListingSpawnPointsRandomizer.policechatter [9]
        object CoinGold : Animation
        set GC.GameControllerWithListingSpawnPointsRandomizer.CoinGold @CoinGold
        object Prefabs inactive
        object Grenade parent=Prefabs : Rigidbody BoxCollider AudioSource GrenadeExplosionZRaidPlayer
        object Player tag=Player pos=0,1,0 : CharacterController AudioSource LineRenderer CameraControlZombieRaid
        object Muzzle1 parent=Player pos=0.3,0.5,0.8 : ParticleEmitter
        object Muzzle2 parent=Player pos=-0.3,0.5,0.8 : ParticleEmitter
        set Player.CameraControlZombieRaid.GunShotMuzzle @Muzzle1.ParticleEmitter,@Muzzle2.ParticleEmitter
        set Player.CameraControlZombieRaid.MyCamera @MainCamera.Camera
        set Player.CameraControlZombieRaid.GameContrl @GC
        set Player.CameraControlZombieRaid.Weapons [8]
        set Player.CameraControlZombieRaid.Grenade @Grenade
        set Player.CameraControlZombieRaid.lineRenderer @Player.LineRenderer
        set GC.GameControllerWithListingSpawnPointsRandomizer.Player @Player
        object UIRoot : Camera UICamera
        object HealthBar parent=Prefabs layer=5 : UIProgressBar UnitHUD
        object Engineer pos=15,0,0 : AudioSource Animation EngineerControl
        set Engineer.EngineerControl.Player @Player
        set Engineer.EngineerControl.MyAnimation @Engineer.Animation
        set Engineer.EngineerControl.prefab @HealthBar
        set Engineer.EngineerControl.MyHealth 2
        object Laser1 layer=20 : BoxCollider
        object Laser2 layer=20 : BoxCollider
        frames 300
        show Engineer
        trigger Engineer Laser1
        frames 5
        trigger Engineer Laser2
        frames 5
""";

    const string Applause = """
        level Scene07
        pref Cash 50
        object Ground pos=0,-0.5,0 scale=200,1,200 : BoxCollider
        object MainCamera tag=MainCamera pos=0,2,-10 : Camera AudioSource
        object Spawns
        object SP1 parent=Spawns pos=5,0,5
        object GC tag=GameController : AudioSource GameControllerWithListingSpawnPointsRandomizer
        set GC.GameControllerWithListingSpawnPointsRandomizer.SpawnPositionContainer @Spawns
        set GC.GameControllerWithListingSpawnPointsRandomizer.SpawnPosition [2]
        set GC.GameControllerWithListingSpawnPointsRandomizer.Probes [2]
        set GC.GameControllerWithListingSpawnPointsRandomizer.Weapons [8]
        set GC.GameControllerWithListingSpawnPointsRandomizer.OwnedWeapons [7]
        set GC.GameControllerWithListingSpawnPointsRandomizer.policechatter [9]
        object CoinGold : Animation
        set GC.GameControllerWithListingSpawnPointsRandomizer.CoinGold @CoinGold
        object Prefabs inactive
        object Grenade parent=Prefabs : Rigidbody BoxCollider AudioSource GrenadeExplosionZRaidPlayer
        object Player tag=Player pos=0,1,0 : CharacterController AudioSource LineRenderer CameraControlZombieRaid
        object Muzzle1 parent=Player pos=0.3,0.5,0.8 : ParticleEmitter
        object Muzzle2 parent=Player pos=-0.3,0.5,0.8 : ParticleEmitter
        set Player.CameraControlZombieRaid.GunShotMuzzle @Muzzle1.ParticleEmitter,@Muzzle2.ParticleEmitter
        set Player.CameraControlZombieRaid.MyCamera @MainCamera.Camera
        set Player.CameraControlZombieRaid.GameContrl @GC
        set Player.CameraControlZombieRaid.Weapons [8]
        set Player.CameraControlZombieRaid.Grenade @Grenade
        set Player.CameraControlZombieRaid.lineRenderer @Player.LineRenderer
        set GC.GameControllerWithListingSpawnPointsRandomizer.Player @Player
        object Engineer1 pos=4,0,0 : Animation EngineerControl
        set Engineer1.EngineerControl.MyAnimation @Engineer1.Animation
        set Engineer1.EngineerControl.Player @Player
        object End layer=18 : BoxCollider EndMissionTalktoEngineers
        set End.EndMissionTalktoEngineers.Engineers @Engineer1
        frames 2
        trigger Player End
        frames 2
""";

    [Fact]
    public void TheEngineerFollowsTakesHitsTellsThePlayerOfHisDeathAndTheEngineersApplaudAtTheEnd()
    {
        List<string> trace = SceneRun.Play(Escort);
        Assert.Contains("    1 animation Engineer plays run", trace);
        Assert.Contains("  300 show Engineer: position (5.0, 0.0, 0.0) rotation (0.0, 90.0, 0.0) active true", trace);
        Assert.Contains("  301 bar HealthBar(Clone): 0.5", trace);
        Assert.Contains("  306 animation Engineer plays death", trace);
        Assert.Contains("  306 text ChasingTime: Wrecked!", trace);

        Assert.Contains("    3 animation Engineer1 plays act01", SceneRun.Play(Applause));
    }
}
