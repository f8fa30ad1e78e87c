// J21: escorting the engineers, as the Player runs it.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Plays two shooter scenes built on SceneRun.ShooterLevel and checks their traces. In the first,
/// an engineer walks along, is hit twice and dies. In the second, reaching the End object with the
/// engineers wins the level.
/// </summary>
public class EscortTests
{
    /// <summary>
    /// The engineer starts at x 15 with MyHealth 2 and gets the HealthBar object to clone. Each of
    /// the two layer 20 laser triggers comes five frames apart, after 300 frames of walking.
    /// </summary>
    static readonly string Escort = SceneRun.ShooterLevel("Scene08", "0,2,-10", "0,0,0") + """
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

    /// <summary>
    /// Results is wired in as the controller's GameOverMenu, so the trace shows its activation when
    /// the won level ends. The coin is triggered two frames before End.
    /// </summary>
    static readonly string Applause = SceneRun.ShooterLevel("Scene07", "0,2,-10", "0,0,0") + """
        object Engineer1 pos=4,0,0 : Animation EngineerControl
        set Engineer1.EngineerControl.MyAnimation @Engineer1.Animation
        set Engineer1.EngineerControl.Player @Player
        object End layer=18 : BoxCollider EndMissionTalktoEngineers
        set End.EndMissionTalktoEngineers.Engineers @Engineer1
        object Coin layer=12 : BoxCollider
        object Results inactive
        set GC.GameControllerWithListingSpawnPointsRandomizer.GameOverMenu @Results
        frames 2
        trigger Player Coin
        frames 2
        trigger Player End
        frames 260
""";

    [Fact]
    public void TheEngineerFollowsTakesHitsTellsThePlayerOfHisDeathAndTheWonLevelEndsWithApplauseCashSavedAndTheResults()
    {
        List<string> trace = SceneRun.Play(Escort);
        Assert.Contains("    1 animation Engineer plays run", trace);
        // By frame 300 the engineer has moved from x 15 to x 5.
        Assert.Contains("  300 show Engineer: position (5.0, 0.0, 0.0) rotation (0.0, 90.0, 0.0) active true", trace);
        // After the first laser hit the bar reads 0.5, half of the health of 2.
        Assert.Contains("  301 bar HealthBar(Clone): 0.5", trace);
        Assert.Contains("  306 animation Engineer plays death", trace);
        Assert.Contains("  306 text ChasingTime: Wrecked!", trace);

        List<string> applause = SceneRun.Play(Applause);
        Assert.Contains("    5 animation Engineer1 plays act01", applause);
        // ShooterLevel sets Cash to 50 before this scene's own lines. Cash is saved in the same
        // frame as the applause animation.
        Assert.Contains("    5 pref Cash = 51", applause);
        Assert.Contains("  256 active Results true", applause);
    }
}
