// J1: the boot loader, as the Player runs the game's start (Player/Boot.scene).
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game's boot scene, read from Player/Boot.scene, through SceneRun.Play and checks when
/// and where it loads the next level. On Android it also checks what the message says while the
/// boot waits for storage or for its download. The tests run one at a time, as set for the
/// assembly, because the Android test changes static GooglePlayDownloader flags.
/// </summary>
public class BootLoaderTests
{
    static string[] BootScene()
    {
        // Climbs from the working directory to the folder that holds Game.csproj.
        string dir = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        return File.ReadAllLines(Path.Combine(dir, "Player", "Boot.scene"));
    }

    [Fact]
    public void FirstRunGoesToTheCutSceneAfterWaitTimeAndLaterRunsToTheMenu()
    {
        // Both plays share this fresh folder, so the pref written on the first run is seen by the
        // second, which then goes to the menu instead of the cut scene.
        string folder = Directory.CreateTempSubdirectory().FullName;

        List<string> first = SceneRun.Play(folder, BootScene());
        Assert.Contains("  151 pref CutSceneLoaded = 0", first);
        Assert.Contains("  151 load level CutScene01", first);
        Assert.DoesNotContain(first, line => line.Contains("load level") && !line.StartsWith("  151"));

        List<string> later = SceneRun.Play(folder, BootScene());
        Assert.Contains("  151 load level Menu", later);
        Assert.DoesNotContain(later, line => line.Contains("CutScene01"));
    }

    [Fact]
    public void OnAndroidTheMessageTellsOfMissingStorageOrTheDownloadUntilItsResourceIsThere()
    {
        try
        {
            List<string> noStorage = SceneRun.Play(".", "platform Android", "set GooglePlayDownloader.ExternalStorageAvailable false",
                "object Loader : DownloadObbExample", "frames 300");
            Assert.Contains("    1 text Message: You must have external Storage\n      To Download the game assets", noStorage);
            Assert.DoesNotContain(noStorage, line => line.Contains("load level"));

            List<string> download = SceneRun.Play(".", "platform Android", "set GooglePlayDownloader.ExternalStorageAvailable true",
                "set GooglePlayDownloader.MainOBBPresent false", "object Loader : DownloadObbExample",
                "frames 100", "resource Menu/LightmapFar-0", "frames 60");
            Assert.Contains("    1 text Message: Downloading game assets\n      please stay tuned!", download);
            Assert.Contains("  101 text Message: Download Finished!", download);
            Assert.Contains("  101 load level CutScene01", download);
        }
        finally
        {
            // These are restored even when an assertion fails, since the flags are static and
            // later plays read them.
            GooglePlayDownloader.ExternalStorageAvailable = true;
            GooglePlayDownloader.MainOBBPresent = true;
        }
    }
}
