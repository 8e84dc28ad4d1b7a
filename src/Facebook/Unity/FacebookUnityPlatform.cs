namespace Facebook.Unity
{
    /// <summary>
    /// Represents the platform that the SDK is running on.
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// An unknown platform.
        /// </summary>
        Unknown,
        /// <summary>
        /// Android.
        /// </summary>
        Android,
        /// <summary>
        /// iOS
        /// </summary>
        IOS,
        /// <summary>
        /// WebGL.
        /// </summary>
        WebGL,
        /// <summary>
        /// Deprecated on Facebook platforms.
        /// </summary>
        WebPlayer,
    }
}
