namespace Facebook.Unity
{
    /// <summary>
    /// Result of an access token refresh request.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the new access token.
        /// </summary>
        /// <value>The new access token.</value>
        AccessToken AccessToken { get; }
    }
}
