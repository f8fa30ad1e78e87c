// J4, J6 and J23: account registration, the bike and helicopter shops and the dual-stick
// controls, as the Player runs them.
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class AccountAndShopTests
{
    /// <summary>
    /// The first frame runs before either call. Both UserRegister calls and the three input values
    /// therefore come after it, and their results are all traced at frame 1: the first call sees
    /// empty fields and the second sees the filled ones.
    /// </summary>
    const string Register = """
        level Menu
        pref Cash 500
        reachability lan
        object Panel
        object Button
        object Reg : UserDatabaseRegistering
        set Reg.UserDatabaseRegistering.RegisterPanel @Panel
        set Reg.UserDatabaseRegistering.RegisterButton @Button
        frames 1
        call Reg.UserDatabaseRegistering.UserRegister
        set registerUsername.UIInput.value ace
        set registerPassword.UIInput.value secret
        set registerEmail.UIInput.value ace@example.com
        call Reg.UserDatabaseRegistering.UserRegister
        frames 1
""";

    [Fact]
    public void RegistrationRefusesEmptyFieldsCreatesTheAccountWithBonusCashAndRefusesTheSameNameAgain()
    {
        List<string> first = SceneRun.Play(Register);
        Assert.Contains("    1 text registerError: Enter your credentials", first);
        Assert.Contains("    1 pref Cash = 2952", first);
        Assert.Contains("    1 text registerError: Account created! Got Cash! $2952", first);
        Assert.Contains("    1 pref RegisteredUser = 0", first);
        Assert.Contains("    1 active Panel false", first);

        // Played again, the same name must be refused, the register button shown again and no pref
        // written at all, so the account from the first play has to outlast that play.
        List<string> again = SceneRun.Play(Register);
        Assert.Contains("    1 text registerError: Registration failed: The user name ace is already taken", again);
        Assert.Contains("    1 active Button true", again);
        Assert.DoesNotContain(again, line => line.Contains("pref "));

        // RegisteredUser is set from the start, and the script is cut before its first frames line
        // and given one frame alone, so UserRegister is never called. The whole trace must then be
        // just the button and panel hidden and CombuManagerGO destroyed, in that order.
        List<string> later = SceneRun.Play(".", Register.Replace("pref Cash 500", "pref Cash 500\npref RegisteredUser 0").Split('\n')
            .TakeWhile(line => !line.Contains("frames 1")).Append("frames 1").ToArray());
        Assert.Equal(new[] { "    1 active Button false", "    1 active Panel false", "    1 destroy CombuManagerGO" }, later);
    }

    /// <summary>
    /// The touch points match the textures' viewport positions on a 1024 by 768 screen. Right at
    /// (0.9, 0.5) is (921.6, 384), Buy at (0.5, 0.1) is (512, 76.8) and Menu at (0.1, 0.9) is
    /// (102.4, 691.2). With a scale of zero, each texture's area is only its 80-pixel pixelInset
    /// square around that point.
    /// </summary>
    const string BikeShop = """
        level Customise
        pref MyCash 400000
        object Truck : MenuBikeRotate
        object Right pos=0.9,0.5,0 scale=0,0,1 : GUITexture
        set Right.GUITexture.pixelInset -40,-40,80,80
        object Left pos=0.1,0.5,0 scale=0,0,1 : GUITexture
        set Left.GUITexture.pixelInset -40,-40,80,80
        object Buy pos=0.5,0.1,0 scale=0,0,1 : GUITexture
        set Buy.GUITexture.pixelInset -40,-40,80,80
        object Menu pos=0.1,0.9,0 scale=0,0,1 : GUITexture
        set Menu.GUITexture.pixelInset -40,-40,80,80
        object Cash pos=0.9,0.9,0 scale=0,0,1 : GUITexture
        set Cash.GUITexture.pixelInset -40,-40,80,80
        object Shop : Camera AudioSource CustomiseBikeControl
        set Shop.CustomiseBikeControl.truck @Truck
        set Shop.CustomiseBikeControl.RightArrow @Right.GUITexture
        set Shop.CustomiseBikeControl.LeftArrow @Left.GUITexture
        set Shop.CustomiseBikeControl.buy @Buy.GUITexture
        set Shop.CustomiseBikeControl.menu @Menu.GUITexture
        set Shop.CustomiseBikeControl.getcash @Cash.GUITexture
        set Shop.CustomiseBikeControl.MyMaterial [5]
        set Shop.CustomiseBikeControl.Stats [5]
        frames 2
        touch 0 921 384 began
        frames 2
        touch 0 512 77 began
        frames 30
        touch 0 921 384 began
        frames 2
        touch 0 512 77 began
        frames 30
        touch 0 102 691 began
        frames 30
""";

    const string HeliShop = """
        level CustomiseHeli
        pref MyCash 2000000
        
        object Right pos=0.9,0.5,0 scale=0,0,1 : GUITexture
        set Right.GUITexture.pixelInset -40,-40,80,80
        object Left pos=0.1,0.5,0 scale=0,0,1 : GUITexture
        set Left.GUITexture.pixelInset -40,-40,80,80
        object Buy pos=0.5,0.1,0 scale=0,0,1 : GUITexture
        set Buy.GUITexture.pixelInset -40,-40,80,80
        object Menu pos=0.1,0.9,0 scale=0,0,1 : GUITexture
        set Menu.GUITexture.pixelInset -40,-40,80,80
        object Cash pos=0.9,0.9,0 scale=0,0,1 : GUITexture
        set Cash.GUITexture.pixelInset -40,-40,80,80
        object Shop : Camera AudioSource CustomiseHeliControl
        set Shop.CustomiseHeliControl.RightArrow @Right.GUITexture
        set Shop.CustomiseHeliControl.LeftArrow @Left.GUITexture
        set Shop.CustomiseHeliControl.buy @Buy.GUITexture
        set Shop.CustomiseHeliControl.menu @Menu.GUITexture
        set Shop.CustomiseHeliControl.getcash @Cash.GUITexture
        set Shop.CustomiseHeliControl.Stats [5]
        frames 2
        touch 0 921 384 began
        frames 2
        touch 0 512 77 began
        frames 30
        touch 0 921 384 began
        frames 2
        touch 0 512 77 began
        frames 30
        touch 0 102 691 began
        frames 30
""";

    [Fact]
    public void TheShopsBuyWithEnoughCashRefuseWithoutAndGoBackToTheMenu()
    {
        List<string> bike = SceneRun.Play(BikeShop);
        // A touch shows on the frame after it is given. The first Right touch follows two frames
        // and is traced at 3, and the first Buy at 5 takes 300000 of the 400000, leaving 100000.
        // The second Buy, seen at 37, finds too little cash and plays the wrong click.
        Assert.Contains("    3 text curpricegui: $300000", bike);
        Assert.Contains("    5 pref MyCash = 100000", bike);
        Assert.Contains("    5 pref MyBike = 1", bike);
        Assert.Contains("   37 sound Shop plays wrongclick once at volume 1", bike);
        // The Menu touch is seen at frame 67, so the level load is expected 25 frames later.
        Assert.Contains("   92 load level Menu", bike);

        // The helicopter shop has no truck; moving to the next model is expected to create
        // Heli02(Clone) at frame 3.
        List<string> heli = SceneRun.Play(HeliShop);
        Assert.Contains("    3 instantiate Heli02(Clone)", heli);
        Assert.Contains("    5 pref MyHeli = 1", heli);
        Assert.Contains("   37 sound Shop plays wrongclick once at volume 1", heli);
    }

    /// <summary>
    /// The stick centres sit at (150, 150) and (874, 150). Zone 1 spans x 962 to 1024 and y 706 to
    /// 768, so the touch at (990, 730) falls inside it and is followed by the pause.
    /// </summary>
    const string DualStick = """
        level DualStick
        object MainCamera tag=MainCamera pos=0,5,-5 : Camera
        object Controller : TouchController
        set Controller.TouchController.sticks [2]
        set Controller.TouchController.sticks.0.center 150,150
        set Controller.TouchController.sticks.1.center 874,150
        set Controller.TouchController.touchZones [9]
        set Controller.TouchController.touchZones.0.rect 0,300,1024,468
        set Controller.TouchController.touchZones.1.rect 962,706,62,62
        object Hero : DemoDualStickShooterCharaCS
        object Game : DualStickGameController
        set Game.DualStickGameController.ctrl @Controller.TouchController
        set Game.DualStickGameController.player @Hero.DemoDualStickShooterCharaCS
        set Game.DualStickGameController.cam @MainCamera.Camera
        frames 1
        touch 0 150 150 began
        frames 1
        touch 0 250 150 moved
        frames 50
        show Hero
        show MainCamera
        touch 0 250 150 ended
        touch 1 874 150 began
        frames 1
        touch 1 974 150 moved
        frames 20
        show Hero
        touch 1 974 150 ended
        frames 1
        touch 2 990 730 began
        frames 1
        touch 2 990 730 ended
        frames 2
        touch 0 150 150 began
        frames 1
        touch 0 250 150 moved
        frames 20
        show Hero
""";

    [Fact]
    public void TheWalkStickMovesTheCharacterTheFireStickTurnsItAndFiresAndThePauseZoneStopsBoth()
    {
        // Dragging the walk stick 100 pixels right for 50 frames takes the Hero to x = 5, with the
        // camera keeping its (0, 5, -5) offset. The fire stick dragged right turns the Hero to 90
        // degrees and holds the trigger until it is let go. After the pause, the same walk drag
        // leaves the Hero where it was.
        List<string> trace = SceneRun.Play(DualStick);
        Assert.Equal(new[]
        {
            "   52 show Hero: position (5.0, 0.0, 0.0) rotation (0.0, 0.0, 0.0) active true",
            "   52 show MainCamera: position (5.0, 5.0, -5.0) rotation (0.0, 0.0, 0.0) active true",
            "   53 trigger Hero held",
            "   73 show Hero: position (5.0, 0.0, 0.0) rotation (0.0, 90.0, 0.0) active true",
            "   74 trigger Hero let go",
            "   76 enabled Controller.TouchController false", "   76 paused Hero",
            "   98 show Hero: position (5.0, 0.0, 0.0) rotation (0.0, 90.0, 0.0) active true",
        }, trace);
    }
}
