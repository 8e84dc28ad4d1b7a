namespace Facebook.Unity
{
    /// <summary>
    /// Result of a feed share request.
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post identifier.
        /// </summary>
        /// <value>The post ID.</value>
        string PostId { get; }
    }
}
