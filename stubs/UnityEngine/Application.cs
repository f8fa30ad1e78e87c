// Stand-in for UnityEngine.Application: levels (loaded at the end of the frame by the host loop),
// and the platform and network reachability the host sets (this machine: Linux, on a LAN).
namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName => Host.levelName;
        public static int loadedLevel => Host.LevelIndex(Host.levelName);
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        // The Player only plays; there is no editor.
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void LoadLevel(string name) => Host.LoadLevel(name);
        public static void LoadLevel(int index) => Host.LoadLevel(Host.LevelAt(index));
        public static AsyncOperation LoadLevelAsync(string levelName) => Host.LoadLevel(levelName);
    }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }
}
