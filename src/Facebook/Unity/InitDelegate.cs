namespace Facebook.Unity
{
    /// <summary>
    /// A delegate for when the SDK has finished initializing.
    /// </summary>
    public delegate void InitDelegate();
}
