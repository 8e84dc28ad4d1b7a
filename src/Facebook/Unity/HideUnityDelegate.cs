namespace Facebook.Unity
{
    /// <summary>
    /// A delegate for when Unity is hidden/shown.
    /// </summary>
    /// <param name="isUnityShown">Whether unity is hidden or shown</param>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
