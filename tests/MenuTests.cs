// J3: the main menu, its music and the device-size scripts, as the Player runs them.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Runs the menu scene at 1024 by 768 with touches aimed at its GUI textures, and checks the trace
/// for prefs, the tutorial display, level loads and music changes. Each button is placed by a
/// normalized position plus a pixel inset, and the touch points are picked to fall inside them.
/// Play is at 512,384, Store at 512,231 and Help at 921,691. The Tutorial texture covers the Play
/// point too. Other tests cover the menu car, the pause alert and the scripts that resize the HUD
/// for larger screens.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// The screen line sets the pixel size that the normalized positions scale against. The closing
    /// frames 5 lets the menu start before each test's own touches, which therefore begin at frame
    /// 5.
    /// </summary>
    static readonly string[] Menu =
    {
        "level Menu", "screen 1024 768",
        "object Music : AudioSource MusicDontDestroyOnLoad", "set Music.MusicDontDestroyOnLoad.myloop [8]",
        "object Play pos=0.5,0.5,0 scale=0,0,1 : GUITexture", "set Play.GUITexture.pixelInset -50,-25,100,50",
        "object Store pos=0.5,0.3,0 scale=0,0,1 : GUITexture", "set Store.GUITexture.pixelInset -50,-25,100,50",
        "object Help pos=0.9,0.9,0 scale=0,0,1 : GUITexture", "set Help.GUITexture.pixelInset -25,-25,50,50",
        "object Tutorial pos=0.5,0.5,0 scale=0,0,1 : GUITexture", "set Tutorial.GUITexture.pixelInset -200,-150,400,300",
        "object Menu : AudioSource MenuControl", "set Menu.MenuControl.play @Play", "set Menu.MenuControl.store @Store",
        "set Menu.MenuControl.help @Help", "set Menu.MenuControl.tutorial @Tutorial",
        "frames 5",
    };

    [Fact]
    public void OnTheFirstLaunchPlayShowsTheTutorialFirstAndTheMusicSurvivesIntoTheLevel()
    {
        // Two Help taps show the tutorial and then hide it, and the Play tap comes last. With no
        // FirstTime pref, the tutorial shows again at frame 10, and the level loads only at frame
        // 260.
        List<string> trace = SceneRun.Play(".", Menu.Concat(new[]
        {
            "touch 0 921 691 began", "frames 2", "touch 0 921 691 began", "frames 2",
            "touch 0 512 384 began", "frames 300",
        }).ToArray());

        Assert.Contains("    0 sound Music plays AudioClip0 at volume 1", trace);
        Assert.Contains("    1 pref FirstTime = 1", trace);
        Assert.Contains("    6 enabled Tutorial.GUITexture true", trace);
        Assert.Contains("    8 enabled Tutorial.GUITexture false", trace);
        Assert.Contains("   10 enabled Tutorial.GUITexture true", trace);
        Assert.Contains("  260 load level Scene01", trace);
        // The music changes track in the same frame that Scene01 loads, so the music object is
        // still playing in the new level.
        Assert.Contains("  260 sound Music plays AudioClip6 at volume 1", trace);
    }

    [Fact]
    public void LaterLaunchesLoadAtOnceAndTheStoreBringsBackTheMenuTrack()
    {
        // With FirstTime already set, a Play tap loads Scene01 on the next frame and the tutorial
        // never shows.
        List<string> play = SceneRun.Play(".", new[] { "pref FirstTime 1" }.Concat(Menu)
            .Concat(new[] { "touch 0 512 384 began", "frames 2" }).ToArray());
        Assert.Contains("    6 load level Scene01", play);

        // curmusic is set to 3 before the Store tap. The Store load at frame 31 is therefore
        // traced together with a switch back to AudioClip0.
        List<string> store = SceneRun.Play(".", new[] { "pref FirstTime 1" }.Concat(Menu)
            .Concat(new[] { "set MusicDontDestroyOnLoad.curmusic 3", "touch 0 512 231 began", "frames 30" }).ToArray());
        Assert.Contains("   31 load level Store", store);
        Assert.Contains("   31 sound Music plays AudioClip0 at volume 1", store);
    }

    [Fact]
    public void TheMenuCarDrivesInStopsAtTheCentreAndLeavesOnMoveOut()
    {
        // The car starts at x -20 and has stopped at x 0.8 by frame 30. MoveOut is sent at frame
        // 30, and the car is destroyed at frame 93.
        List<string> trace = SceneRun.Play(".", "level Menu", "object Car pos=-20,1,0 : AudioSource MenuCarMoveInOut",
            "frames 30", "show Car", "send Car MoveOut", "frames 70");

        Assert.Contains("    1 sound Car plays enginesound once at volume 1", trace);
        Assert.Contains("   30 show Car: position (0.8, 1.0, 0.0) rotation (0.0, 0.0, 0.0) active true", trace);
        Assert.Contains("   93 destroy Car", trace);
    }

    [Fact]
    public void OnlyTheAlertsOkGoesBackToTheMenu()
    {
        List<string> trace = SceneRun.Play(".", "level Scene01", "object Pause : MenuEcatrenaPause",
            "send Pause AlertClicked Cancel", "frames 30", "send Pause AlertClicked OK", "frames 30");

        // Equal over the whole trace shows that the Cancel reply at frame 0 leads to nothing. The
        // OK reply at frame 30 leads to a single load 25 frames later.
        Assert.Equal(new[] { "   55 load level Menu" }, trace);
    }

    [Fact]
    public void TheDeviceSizeScriptsPlaceAndScaleTheHudForTheScreen()
    {
        List<string> trace = SceneRun.Play(".", "level Scene01", "screen 2048 1536",
            "object Heat pos=0.8,0.3,0 scale=0,0,1 : GUITexture", "object Hud : iPadDetectCorrect",
            "set Hud.iPadDetectCorrect.HeatometerGUI @Heat", "set Hud.iPadDetectCorrect.heatometer @Heat",
            "set Hud.iPadDetectCorrect.heatometerposx 0.4",
            "object Turbo pos=0.9,0.1,0 scale=0,0,1 : GUITexture", "set Turbo.GUITexture.pixelInset -32,-32,64,64",
            "object HiRes : iPhoneHiResDetectCorrect", "set HiRes.iPhoneHiResDetectCorrect.DifGUItextures @Turbo",
            "set HiRes.iPhoneHiResDetectCorrect.Difframes [1]",
            "show Heat", "show Turbo.GUITexture.pixelInset", "show Turbo.GUITexture.texture");

        // The heatometer's y moves from 0.3 to 0.4 while its x stays at 0.8.
        Assert.Contains("    0 show Heat: position (0.8, 0.4, 0.0) rotation (0.0, 0.0, 0.0) active true", trace);
        // Each inset value is doubled, from -32,-32,64,64 to -64,-64,128,128, at twice the menu's
        // screen width and height. The texture is replaced by the one object in Difframes.
        Assert.Contains("    0 show Turbo.GUITexture.pixelInset = (x:-64.00, y:-64.00, width:128.00, height:128.00)", trace);
        Assert.Contains("    0 show Turbo.GUITexture.texture = Texture2D0 (UnityEngine.Texture2D)", trace);

        List<string> adjusted = SceneRun.Play(".", "screen 2048 1536", "object Score : GUIText",
            "object Button pos=0.5,0.5,0 scale=0,0,1 : GUITexture", "set Button.GUITexture.pixelInset 60,40,30,20",
            "object Adjust : GUITextureAutoResolutionAdjust", "show Score.GUIText.fontSize", "show Button.GUITexture.pixelInset");
        Assert.Contains("    0 show Score.GUIText.fontSize = 20", adjusted);
        // The inset 60,40,30,20 becomes 256,192,128,96. The x values grow by about 4.27 (256 over
        // 60) and the y values by 4.8 (192 over 40).
        Assert.Contains("    0 show Button.GUITexture.pixelInset = (x:256.00, y:192.00, width:128.00, height:96.00)", adjusted);
    }
}
