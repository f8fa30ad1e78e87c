// J19: the side-scroller shooter's player and level, as the Player runs them. The buttons the
// level's NGUI controls would press are called by the scene.
using System.Collections.Generic;
using Xunit;

public class ShooterLevelTests
{
    /// <summary>
    /// A zombie lies 8 ahead of the player, who faces +z, and a Walker is 9 behind it. A Crate with
    /// health 2 stands at z 14, and a Door stands at z 30. The player shoots with the starting
    /// weapon at frame 5, with weapon 2 at 205 and with weapon 5 at 325. It picks up the Coin at
    /// 330 and meets the Door without the key at 335. It takes the GreenKey at 337, meets the Door
    /// again at 339 and uses the key at 340. It is hit for 20 at 342.
    /// </summary>
    static readonly string Level = SceneRun.ShooterLevel("Scene03", "0,2,-10", "0,0,0") + """
        object Zombie tag=Zombie pos=0,1,8 : CharacterController NavMeshAgent Animation FirstPersonControlZombieRaid
        set Zombie.FirstPersonControlZombieRaid.MyAnim @Zombie.Animation
        set Zombie.FirstPersonControlZombieRaid.ZombieType 1
        object Walker tag=Zombie pos=0,1,-9 : CharacterController NavMeshAgent Animation FirstPersonControlZombieRaid
        set Walker.FirstPersonControlZombieRaid.MyAnim @Walker.Animation
        set Walker.FirstPersonControlZombieRaid.ZombieType 1
        object Crate tag=Barrel pos=0,1,14 : BoxCollider BoxController
        set Crate.BoxController.Health 2
        object Coin layer=12 : BoxCollider
        object GreenKey layer=26 : BoxCollider
        object Door layer=15 pos=0,1,30 : BoxCollider GateControl
        frames 5
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 200
        call Player.CameraControlZombieRaid.ChangeWeapon 2
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 120
        call Player.CameraControlZombieRaid.ChangeWeapon 5
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 5
        trigger Player Coin
        frames 5
        trigger Player Door
        frames 2
        trigger Player GreenKey
        frames 2
        trigger Player Door
        frames 1
        call Player.CameraControlZombieRaid.UseGreenKey
        frames 2
        send Player GotHit 20
        frames 300
""";

    [Fact]
    public void ThePlayerShootsIsBittenByAFarZombiePicksUpOpensTheDoorWithItsKeyAndItsDeathEndsTheLevel()
    {
        List<string> trace = SceneRun.Play(Level);
        Assert.Contains("    6 instantiate bullet(Clone)", trace);
        Assert.Contains("    6 instantiate Blood(Clone)", trace);
        // The first shot at frame 5 kills the zombie ahead by frame 10, and the Crate behind it
        // falls by frame 12.
        Assert.Contains("   10 animation Zombie plays crawlDeath", trace);
        Assert.Contains("   12 destroy Crate", trace);
        // The Walker behind the player starts walking at frame 51 and attacks at 80, where the
        // player's health bar drops to 0.9.
        Assert.Contains("   51 animation Walker plays walk", trace);
        Assert.Contains("   80 animation Walker plays Attack1", trace);
        Assert.Contains("   80 bar TurboBar: 0.9", trace);
        Assert.Contains("  205 sound Player plays riflegunsnd once at volume 1", trace);
        Assert.Contains("  325 instantiate Grenade(Clone)", trace);
        // The coin at frame 330 lifts the coin label from the level's starting Cash of 50 to 51.
        Assert.Contains("  331 text CoinsLabel: 51", trace);
        // Only one activation change of the Door appears, so meeting the Door at 335 without the
        // key and again at 339 with it changes nothing until UseGreenKey is called at 340.
        Assert.Single(trace, line => line.Contains("active Door"));
        Assert.Contains("  340 active Door false", trace);
        // The hit of 20 at frame 342 ends the level 40 frames later, and the coin total of 51 is
        // saved as Cash.
        Assert.Contains("  382 text ChasingTime: Wrecked!", trace);
        Assert.Contains("  382 pref Cash = 51", trace);
    }

    [Fact]
    public void TheEnergyZapDealsItsOwnDamageFromTheFirstShot()
    {
        List<string> trace = SceneRun.Play(SceneRun.ShooterLevel("Scene03", "0,2,-10", "0,0,0") + """
        object Zombie tag=Zombie pos=0,1,8 : CharacterController NavMeshAgent Animation FirstPersonControlZombieRaid
        set Zombie.FirstPersonControlZombieRaid.MyAnim @Zombie.Animation
        set Zombie.FirstPersonControlZombieRaid.ZombieType 1
        frames 5
        call Player.CameraControlZombieRaid.ChangeWeapon 8
        call Player.CameraControlZombieRaid.TriggerShoot true
        frames 1
""");
        // Weapon 8 kills the zombie in the same frame 5 as the shot, whereas the starting weapon
        // takes until frame 10.
        Assert.Contains("    5 animation Zombie plays crawlDeath", trace);
    }

    const string Tutorial = """
        level Scene01
        object Left inactive
        object Right inactive
        object GateTimerPanel inactive
        object WeaponsPanel inactive
        object Level inactive
        object Tutorial : TutorialControl
        set Tutorial.TutorialControl.LeftSideCont @Left
        set Tutorial.TutorialControl.RightSideCont @Right
        set Tutorial.TutorialControl.GateTimerCont @GateTimerPanel
        set Tutorial.TutorialControl.WeaponsCont @WeaponsPanel
        set Tutorial.TutorialControl.GameController @Level
        frames 1
        send Tutorial TouchHandLeft
        send Tutorial TouchHandRight
        send Tutorial Weapons
        send Tutorial GateTimer
        frames 1
""";

    [Fact]
    public void TheTutorialPromptsFollowTheirStepsAndTheLastStartsTheLevel()
    {
        // Assert.Equal checks the whole trace in order, so any extra activation or pref write
        // fails. Left is shown at frame 0. Each of the four messages at frame 1 hides the prompt
        // it belongs to and shows the next, and the last one activates Level and writes
        // TutorialDone.
        Assert.Equal(new[]
        {
            "    0 active Left true", "    1 active Right true", "    1 active Left false", "    1 active Right false",
            "    1 active WeaponsPanel true", "    1 active GateTimerPanel true", "    1 active WeaponsPanel false",
            "    1 active GateTimerPanel false", "    1 active Level true", "    1 pref TutorialDone = 0",
        }, SceneRun.Play(Tutorial));
    }
}
