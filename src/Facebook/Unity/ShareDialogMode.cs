namespace Facebook.Unity
{
    /// <summary>
    /// Mode for the Share Dialog.
    /// </summary>
    public enum ShareDialogMode
    {
        /// <summary>
        /// Automatically choose which method to share with.
        /// </summary>
        AUTOMATIC,
        /// <summary>
        /// Use the native client.
        /// </summary>
        NATIVE,
        /// <summary>
        /// Use the browser.
        /// </summary>
        WEB,
        /// <summary>
        /// Use feed sharing.
        /// </summary>
        FEED,
    }
}
