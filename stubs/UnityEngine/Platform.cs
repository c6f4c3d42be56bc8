// Stand-in for the Unity engine: the screen and the application's platform.
namespace UnityEngine
{
    /// <summary>
    /// A screen size in pixels.
    /// </summary>
    public struct Resolution
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// The device's screen.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// A 1920 x 1080 screen.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
    }

    /// <summary>
    /// The platforms the game tells apart.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The game runs as on an Android device.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>
        /// Logs the address that a device would open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
