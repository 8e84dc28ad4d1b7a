namespace Facebook.Unity
{
    /// <summary>
    /// HTTP method to use for Graph API calls.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// GET is 0, so an unset HttpMethod means GET.
        /// </summary>
        GET,
        POST,
        DELETE,
    }
}
