// J17: the truck chase-smash game with the truck and upgrades bought in the shop.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Plays the truck chase-smash level through SceneRun.Play and checks exact lines in the trace it
/// returns. Both tests start from the shared Level lines. Prefs are put in front of Level so they
/// hold before the scene objects are made. Commands are added after it to step frames and to fire
/// triggers, collisions and messages. The first test follows the chosen truck from spawn to the
/// game-over menu. The second sends five smash messages and checks which counters get saved and
/// that the next mission unlocks.
/// </summary>
public class ChaseSmashTests
{
    static readonly string[] Level =
    {
        "level Scene01", "pref Cash 100", "pref CurTruck 2", "pref CurrentMission 1",
        "object Ground pos=0,-0.5,0 scale=40,1,100000 : BoxCollider",
        "object Prefabs inactive",
        "object Truck1 parent=Prefabs tag=Player : Rigidbody BoxCollider Drivetrain Axles Arcader AudioSource MobileCarController",
        "object Truck2 parent=Prefabs tag=Player : Rigidbody BoxCollider Drivetrain Axles Arcader AudioSource MobileCarController",
        "object Rival parent=Prefabs : Rigidbody BoxCollider AudioSource Cardamage2",
        "set Rival.Cardamage2.vehicle [1]", "set Rival.Cardamage2.mycolors [12]",
        "set Rival.Cardamage2.PointsToGive 10", "set Rival.Cardamage2.IsSuspect true",
        "object Traffic tag=Cars pos=3.5,0.5,5000 : BoxCollider",
        "object Brake tag=PedalBrake : GUITexture", "object Turbo tag=PedalTurbo : GUITexture",
        "object MainCamera tag=MainCamera : Camera AudioSource", "object CoinGold : Animation", "object GameOverMenu inactive",
        "object Radar pos=0,50,0 : RadarSimpleFollowPlayer", "set Radar.RadarSimpleFollowPlayer.isCamera true",
        "object Coin tag=Coin pos=0,0,300 : BoxCollider",
        "object GC tag=GameController : AudioSource GameController",
        "set GC.GameController.PlayerCars @Truck1,@Truck2", "set GC.GameController.Rivals @Rival,@Rival",
        "set GC.GameController.Probes [1]", "set GC.GameController.PoliceCars [1]", "set GC.GameController.policechatter [9]",
        "set GC.GameController.Cars [19]", "set GC.GameController.CoinGold @CoinGold", "set GC.GameController.Radar @Radar",
        "set GC.GameController.GameOverMenu @GameOverMenu",
    };

    [Fact]
    public void TheChosenTruckDrivesWithItsUpgradesSmashesTheRivalAndEndsWhenWrecked()
    {
        // The three upgrade prefs come before Level so they are already set when the scene starts.
        // The show lines then read the brake, grip and power values the chosen truck ended up
        // with. The frame steps add up to 1551, which leaves room for the game-over menu at frame
        // 1503.
        List<string> trace = SceneRun.Play(".", new[] { "pref Brakes0202 1", "pref Wheels0402 1", "pref Nitro0302 1" }.Concat(Level)
            .Concat(new[]
            {
                "frames 1", "show Truck2(Clone).Axles.frontAxle.brakeFrictionTorque", "show Truck2(Clone).Arcader.gripHelperStrength",
                "trigger Truck2(Clone) Coin", "frames 1103", "show Truck2(Clone).Drivetrain.powerMultiplier", "frames 47", "show Radar",
                "collide Truck2(Clone) Rival(Clone)", "frames 100", "send GC ChangeHealth 10.0", "frames 300",
            }).ToArray());

        // Each trace line starts with its frame number right-aligned in five characters, so the
        // expected strings must match the spacing as well as the text.
        Assert.Contains("    0 instantiate Truck2(Clone)", trace);
        Assert.Contains("    1 show Truck2(Clone).Axles.frontAxle.brakeFrictionTorque = 600", trace);
        Assert.Contains("    1 show Truck2(Clone).Arcader.gripHelperStrength = 9", trace);
        Assert.Contains("    2 text CoinsLabel: 101", trace);
        Assert.Contains(" 1103 instantiate Rival(Clone)", trace);
        // The power value is read one frame after the 1103-frame step, once the rival clone
        // exists.
        Assert.Contains(" 1104 show Truck2(Clone).Drivetrain.powerMultiplier = 1.6", trace);
        Assert.Contains(" 1151 show Radar: position (0.0, 50.0, 940.8) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains(" 1152 text CashLabel: Got 20 Coin/s", trace);
        Assert.Contains(" 1152 text Smashes: Smashed 1/5", trace);
        Assert.Contains(" 1252 text ChasingTime: Wrecked!", trace);
        // Cash is saved in the same frame that the wreck is reported, well before the game-over
        // menu turns on at 1503.
        Assert.Contains(" 1252 pref Cash = 161", trace);
        Assert.Contains(" 1503 active GameOverMenu true", trace);
    }

    [Fact]
    public void TheFifthSmashOfTheFirstMissionUnlocksTheNextAndOnlyNewBestsCount()
    {
        // Both counters start at 3. All five SmashedSuspect messages are sent before any frame
        // runs, so every save they cause lands in frame 0.
        List<string> trace = SceneRun.Play(".", new[] { "pref MissionDefeats0 3", "pref TotalDefeats 3" }.Concat(Level)
            .Concat(Enumerable.Repeat("send GC SmashedSuspect", 5)).ToArray());

        // Keeping only the pref lines lets Equal check the whole sequence of saves: each counter
        // rises twice, to 4 and then 5, UnlockedMissions is written once, and the last three
        // messages save nothing.
        List<string> saves = trace.FindAll(line => line.Contains(" pref "));
        Assert.Equal(new[]
        {
            "    0 pref TotalDefeats = 4", "    0 pref MissionDefeats0 = 4",
            "    0 pref TotalDefeats = 5", "    0 pref MissionDefeats0 = 5", "    0 pref UnlockedMissions = 1",
        }, saves);
        // The expected label text holds a newline and indentation inside the string, so the one
        // trace line carries both parts of the label.
        Assert.Contains("    0 text CashLabel: Unlocked\n      New Level", trace);
    }
}
