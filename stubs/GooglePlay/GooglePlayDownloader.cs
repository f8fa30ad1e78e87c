// Stand-in for the Google Play expansion-file (OBB) downloader plug-in: a device and store service,
// answered for this machine. It is on Android only where Application.platform says so; whether
// there is external storage and whether the main OBB is already there are settings the host
// changes; FetchOBB starts no download (the host registers the downloaded resources itself).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool ExternalStorageAvailable = true;
    public static bool MainOBBPresent = true;

    public static bool RunningOnAndroid() => Application.platform == RuntimePlatform.Android;

    public static string GetExpansionFilePath() =>
        ExternalStorageAvailable ? Path.Combine(Path.GetTempPath(), "obb") : null;

    public static string GetMainOBBPath(string expansionFilePath) =>
        MainOBBPresent ? Path.Combine(expansionFilePath, "main.obb") : null;

    public static void FetchOBB() => Trace.Write("download of the game's OBB started");
}
