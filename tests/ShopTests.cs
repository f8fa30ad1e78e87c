// J5: the truck shop and the upgrade shop, as the Player runs them.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Runs the truck shop and the upgrade shop controllers in the Store level with a preset Cash
/// preference, calling their button methods in a fixed order within a single frame. The resulting
/// trace is then compared line by line. Because Assert.Equal is used, any added, missing or
/// reordered line in the compared range fails the test.
/// </summary>
public class ShopTests
{
    [Fact]
    public void BuyingATruckTakesItsPriceAndSavesItAsTheTruckToDrive()
    {
        // Cash starts at 250000, and the script makes two GoLeft/SetCar rounds. The first buys
        // Car02 and leaves 50000, and the second finds a truck that the remaining cash can't
        // cover. BackFromCash then loads Menu on frame 2.
        List<string> trace = SceneRun.Play(".", "level Store", "pref Cash 250000",
            "object Shop : ShopControllerNGUICSharp", "set Shop.ShopControllerNGUICSharp.Missions [9]", "frames 1",
            "call Shop.ShopControllerNGUICSharp.GoLeft", "call Shop.ShopControllerNGUICSharp.SetCar",
            "call Shop.ShopControllerNGUICSharp.GoLeft", "call Shop.ShopControllerNGUICSharp.SetCar",
            "call Shop.ShopControllerNGUICSharp.BackFromCash", "frames 1");

        // The first three trace lines are skipped, and every line after them must match exactly
        // and in this order.
        Assert.Equal(new[]
        {
            "    1 text SetLabel: Buy", "    1 pref Car02 = 1", "    1 pref CurTruck = 2", "    1 active GameObject0 false",
            "    1 pref Cash = 50000", "    1 text messagelabel: You got yourself a new ride!", "    1 active internetmessage true",
            "    1 text myCash: my cash $50000", "    1 active Owned true", "    1 active Owned false",
            "    1 text messagelabel: Not enough cash! Get cash from the menu", "    2 load level Menu",
        }, trace.GetRange(3, trace.Count - 3));
    }

    [Fact]
    public void UpgradesAreBoughtTierByTierForTheCurrentTruck()
    {
        // Buying tier two first is refused. Tier one then costs 4000 (20000 to 16000) and sets
        // Nitro0102 to 15, and repeating it is refused. Tier two costs 10000 and sets Nitro0202 to
        // 25, and tier three, priced 15000, exceeds the 6000 left.
        List<string> trace = SceneRun.Play(".", "level Store", "pref Cash 20000", "pref CurTruck 2",
            "object Shop : PickupsControllerNGUICSharp", "frames 1",
            "call Shop.PickupsControllerNGUICSharp.NitroFun02", "call Shop.PickupsControllerNGUICSharp.NitroFun01",
            "call Shop.PickupsControllerNGUICSharp.NitroFun01", "call Shop.PickupsControllerNGUICSharp.NitroFun02",
            "call Shop.PickupsControllerNGUICSharp.NitroFun03");

        // Only frame-1 lines are compared, leaving out the internetmessage lines and any line
        // ending in ": $4000".
        Assert.Equal(new[]
        {
            "    1 text messagelabel: you must purchase previous upgrade/s",
            "    1 pref Nitro0102 = 15", "    1 pref Cash = 16000", "    1 text messagelabel: Upgrade is done!",
            "    1 text myCash: my cash $16000", "    1 text CostNitro: $10000", "    1 sprite Nitro01: StoreUpgradeYes",
            "    1 text messagelabel: you already have this upgrade!",
            "    1 pref Nitro0202 = 25", "    1 pref Cash = 6000", "    1 text messagelabel: Upgrade is done!",
            "    1 text myCash: my cash $6000", "    1 text CostNitro: $15000", "    1 sprite Nitro02: StoreUpgradeYes",
            "    1 text messagelabel: Not enough cash! Get cash from the menu",
        }, trace.FindAll(line => line.StartsWith("    1") && !line.Contains("internetmessage") && !line.EndsWith(": $4000")));
    }
}
