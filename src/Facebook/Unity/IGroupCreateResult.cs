namespace Facebook.Unity
{
    /// <summary>
    /// Result of a group creation request.
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the group identifier.
        /// </summary>
        /// <value>The group identifier.</value>
        string GroupId { get; }
    }
}
