// J22: the space level, as the Player runs it.
using System.Collections.Generic;
using Xunit;

public class SpaceLevelTests
{
    const string Space = """
        level Scene09
        pref Cash 50
        object Ground pos=0,-0.5,0 scale=200,1,200 : BoxCollider
        object MainCamera tag=MainCamera pos=5,1,-15 : Camera AudioSource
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
        object Player tag=Player pos=0,1,0 rot=0,90,0 : CharacterController AudioSource LineRenderer CameraControlZombieRaid
        object Muzzle1 parent=Player pos=0.3,0.5,0.8 : ParticleEmitter
        object Muzzle2 parent=Player pos=-0.3,0.5,0.8 : ParticleEmitter
        set Player.CameraControlZombieRaid.GunShotMuzzle @Muzzle1.ParticleEmitter,@Muzzle2.ParticleEmitter
        set Player.CameraControlZombieRaid.MyCamera @MainCamera.Camera
        set Player.CameraControlZombieRaid.GameContrl @GC
        set Player.CameraControlZombieRaid.Weapons [8]
        set Player.CameraControlZombieRaid.Grenade @Grenade
        set Player.CameraControlZombieRaid.lineRenderer @Player.LineRenderer
        set GC.GameControllerWithListingSpawnPointsRandomizer.Player @Player
        object Ship tag=PlayerCar : AudioSource SpaceShipThrutleControl
        object Flame1 : MeshRenderer
        set Ship.SpaceShipThrutleControl.ThrutleMaterials @Flame1.MeshRenderer
        set Ship.SpaceShipThrutleControl.MyAudio @Ship.AudioSource
        object UFO parent=Prefabs tag=Zombie : BoxCollider AudioSource UFOControlSpaceCraze
        set UFO.UFOControlSpaceCraze.EarnScoreValue 7
        object Generator pos=12,1,0 : EnemyGenerator
        set Generator.EnemyGenerator.Prefabs @UFO
        set Ship.SpaceShipThrutleControl.EnemyGenerators @Generator
        object Rock tag=Zombie pos=30,1,0 : BoxCollider AstroidControl
        object Rock2 pos=6,1,0 : BoxCollider AstroidControl
        frames 600
        show Player
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 150
""";

    [Fact]
    public void TheShipTakesOffAsteroidsHitOrAreShotAndTheGeneratorsUfoDiesForCoinsAndAKill()
    {
        List<string> trace = SceneRun.Play(Space);
        Assert.Contains("  176 bar TurboBar: 0.7", trace);
        Assert.Contains("  176 destroy Rock2", trace);
        Assert.Contains("  191 sound Ship plays TakeOffSound at volume 1", trace);
        Assert.Contains("  602 destroy Rock", trace);
        Assert.Contains("  701 instantiate UFO(Clone)", trace);
        Assert.Contains("  702 text CashLabel: Got 7 Coins", trace);
        Assert.Contains("  702 text Smashes: 1 kills", trace);
    }
}
