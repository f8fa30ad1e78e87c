// J22: the space level, as the Player runs it.
using System.Collections.Generic;
using Xunit;

public class SpaceLevelTests
{
    /// <summary>
    /// The player faces +x here (rotation 0,90,0) and the camera sits at x 5. Rock2 is only 6 ahead
    /// of the player and Rock is 30 ahead. A generator at x 12 spawns the inactive UFO prefab,
    /// whose score value is 7. The player fires once at frame 600.
    /// </summary>
    static readonly string Space = SceneRun.ShooterLevel("Scene09", "5,1,-15", "0,90,0") + """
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
        // Rock2, close by, hits the player by frame 176, so the health bar drops to 0.7 and Rock2
        // is destroyed in that frame.
        Assert.Contains("  176 bar TurboBar: 0.7", trace);
        Assert.Contains("  176 destroy Rock2", trace);
        Assert.Contains("  191 sound Ship plays TakeOffSound at volume 1", trace);
        // The shot at frame 600 destroys the Zombie-tagged Rock two frames later.
        Assert.Contains("  602 destroy Rock", trace);
        Assert.Contains("  701 instantiate UFO(Clone)", trace);
        // The UFO clone made at frame 701 dies on the next frame, and its EarnScoreValue of 7
        // becomes the coin label, with the kill count at 1.
        Assert.Contains("  702 text CashLabel: Got 7 Coins", trace);
        Assert.Contains("  702 text Smashes: 1 kills", trace);
    }

    [Fact]
    public void ASaucersRifleHurtsThePlayerInRange()
    {
        List<string> trace = SceneRun.Play(SceneRun.ShooterLevel("Scene09", "5,1,-15", "0,90,0") + """
        object Ship tag=PlayerCar
        object Saucer tag=Zombie pos=5,1,0 : BoxCollider AudioSource UFOControlSpaceCraze
        set Saucer.UFOControlSpaceCraze.Bazoca Rifle
        set Saucer.UFOControlSpaceCraze.shootrange 20
        set Saucer.UFOControlSpaceCraze.DamageValue 3
        set Saucer.UFOControlSpaceCraze.ProbabilityFactor -1
        frames 154
""");
        // A saucer 5 away, inside its shoot range of 20 and armed with a Rifle, brings the
        // player's health bar to 0.7 by frame 153.
        Assert.Contains("  153 bar TurboBar: 0.7", trace);
    }
}
