// J20: the side-scroller's enemies, as the Player runs them: an alien that notices the player and
// attacks, and the boss with its health bar.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Drives the shooter enemies through scripted scene runs and checks the trace lines they print,
/// each prefixed by its frame number. Each script starts from SceneRun.ShooterLevel with the
/// player's start position and rotation, adds the enemy, and wires its renderer, animation and
/// collider. It then lets frames pass, has the player's CameraControlZombieRaid start shooting, and
/// runs more frames. The tests only assert that the given lines appear, so other trace output does
/// not affect them.
/// </summary>
public class ShooterEnemyTests
{
    /// <summary>
    /// The alien stands 8 units along x with StoppingDist 6, health 3, damage 2 and a coin value of
    /// 5; after 200 frames the player starts shooting for 100 more.
    /// </summary>
    static readonly string Alien = SceneRun.ShooterLevel("Scene03", "4,1,-12", "0,90,0") + """
        object Alien pos=8,0,0 : CapsuleCollider AudioSource Animation AlienControlMercenary
        object AlienSkin parent=Alien : SkinnedMeshRenderer
        set Alien.AlienControlMercenary.MyRenderer @AlienSkin.SkinnedMeshRenderer
        set Alien.AlienControlMercenary.MyAnimation @Alien.Animation
        set Alien.AlienControlMercenary.MyCollider @Alien.CapsuleCollider
        set Alien.CapsuleCollider.center 0,1,0
        set Alien.AlienControlMercenary.Bazoca 1
        set Alien.AlienControlMercenary.StoppingDist 6
        set Alien.AlienControlMercenary.DamageValue 2
        set Alien.AlienControlMercenary.MyHealth 3
        set Alien.AlienControlMercenary.EarnCoinValue 5
        frames 200
        show Alien
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 100
""";

    [Fact]
    public void TheAlienNoticesThePlayerAttacksTakesHitsAndDiesForCoinsAndAKill()
    {
        List<string> trace = SceneRun.Play(Alien);
        // The expected text spans two lines: the range notice at frame 51, followed by a second
        // line reading 1.
        Assert.Contains("   51 text SpeedUI: In Range\n      1", trace);
        Assert.Contains("   81 animation Alien plays attack2", trace);
        Assert.Contains("  106 bar TurboBar: 0.8", trace);
        // Shooting begins once frame 200 has run, so the hit at 201 and the death at 203 follow
        // within three frames, and the coin label and kill count change in the same frame as the
        // death.
        Assert.Contains("  201 animation Alien plays damage1", trace);
        Assert.Contains("  203 animation Alien plays death", trace);
        Assert.Contains("  203 text CoinsLabel: 51", trace);
        Assert.Contains("  203 text Smashes: 1 kills", trace);
    }

    /// <summary>
    /// The boss has health 4 and a HealthBar prefab for its HUD, and it stands at x 9, the position
    /// that reappears in the death sound assertion.
    /// </summary>
    static readonly string Boss = SceneRun.ShooterLevel("Scene03", "4,1,-12", "0,90,0") + """
        object UIRoot : Camera UICamera
        object HealthBar parent=Prefabs layer=5 : UIProgressBar UnitHUD
        object Boss tag=Zombie pos=9,0,0 : CapsuleCollider AudioSource Animation NavMeshAgent AimIK AlienBoss01Mercenary
        set Boss.CapsuleCollider.center 0,1,0
        object BossSkin parent=Boss : SkinnedMeshRenderer
        object BossGun parent=Boss pos=0,1.5,0.5 : ParticleEmitter
        set Boss.AlienBoss01Mercenary.MyRenderer @BossSkin.SkinnedMeshRenderer
        set Boss.AlienBoss01Mercenary.MyAnimation @Boss.Animation
        set Boss.AlienBoss01Mercenary.MyCollider @Boss.CapsuleCollider
        set Boss.AlienBoss01Mercenary.aimingSystem @Boss.AimIK
        set Boss.AlienBoss01Mercenary.GunShotMuzzle @BossGun
        set Boss.AlienBoss01Mercenary.prefab @HealthBar
        set Boss.AlienBoss01Mercenary.MyHealth 4
        frames 100
        show Boss
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 100
""";

    [Fact]
    public void TheBossHealthBarFallsWithEachHitUntilItDies()
    {
        List<string> trace = SceneRun.Play(Boss);
        // With health 4 the bar reads 1 at frame 1, 0.75 after the first hit at 101 and 0.25 at
        // 103, and the death at 104 brings the sound, a Key clone and the kill.
        Assert.Contains("    1 bar HealthBar(Clone): 1", trace);
        Assert.Contains("  101 bar HealthBar(Clone): 0.75", trace);
        Assert.Contains("  103 bar HealthBar(Clone): 0.25", trace);
        Assert.Contains("  104 sound plays DieSound at (9.0, 0.0, 0.0) at volume 1", trace);
        Assert.Contains("  104 instantiate Key(Clone)", trace);
        Assert.Contains("  104 text Smashes: 1 kills", trace);
    }

    [Fact]
    public void ARespawnedBossSpotsThePlayerAgainAndAttacks()
    {
        // Cutting the script at the first "frames 100" means the player never shoots; Respawn is
        // sent once frame 120 has run, and the warning is expected at 51 and again at 170.
        List<string> trace = SceneRun.Play(Boss.Substring(0, Boss.IndexOf("        frames 100")) + """
            frames 120
            send Boss Respawn
            frames 120
            """);
        Assert.Contains("   51 sound Boss plays WarningSound once at volume 1", trace);
        Assert.Contains("  170 sound Boss plays WarningSound once at volume 1", trace);
        Assert.Contains("  221 animation Boss plays attack2", trace);
    }
}
