// Runs scene lines with the Player, as `dotnet run --project Player` does, and returns the trace.
using System.Collections.Generic;

static class SceneRun
{
    public static List<string> Play(string folder, params string[] scene)
    {
        var trace = new List<string>();
        new Player.Scene(folder, trace.Add).Run(scene);
        return trace;
    }

    /// A scene written as one text, a command a line.
    public static List<string> Play(string scene) => Play(".", scene.Split('\n'));

    /// The opening J19 to J22's scenes share: ground, camera, spawn points, the level controller
    /// and the shooting player, turned to playerRot. It ends in a newline, for the scene's own lines.
    public static string ShooterLevel(string level, string camera, string playerRot) => $"""
        level {level}
        pref Cash 50
        object Ground pos=0,-0.5,0 scale=200,1,200 : BoxCollider
        object MainCamera tag=MainCamera pos={camera} : Camera AudioSource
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
        object Player tag=Player pos=0,1,0 rot={playerRot} : CharacterController AudioSource LineRenderer CameraControlZombieRaid
        object Muzzle1 parent=Player pos=0.3,0.5,0.8 : ParticleEmitter
        object Muzzle2 parent=Player pos=-0.3,0.5,0.8 : ParticleEmitter
        set Player.CameraControlZombieRaid.GunShotMuzzle @Muzzle1.ParticleEmitter,@Muzzle2.ParticleEmitter
        set Player.CameraControlZombieRaid.MyCamera @MainCamera.Camera
        set Player.CameraControlZombieRaid.GameContrl @GC
        set Player.CameraControlZombieRaid.Weapons [8]
        set Player.CameraControlZombieRaid.Grenade @Grenade
        set Player.CameraControlZombieRaid.lineRenderer @Player.LineRenderer
        set GC.GameControllerWithListingSpawnPointsRandomizer.Player @Player
        """ + "\n";
}
