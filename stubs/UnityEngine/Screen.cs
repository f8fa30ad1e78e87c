// Stand-in for UnityEngine.Screen: the screen size and orientation, set by the host.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Settable here; Unity's width and height are read-only, from the display.
        /// </summary>
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }
}
