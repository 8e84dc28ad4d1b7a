using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Result of an app request.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request id.
        /// </summary>
        /// <value>The request ID.</value>
        string RequestID { get; }

        /// <summary>
        /// Gets to.
        /// </summary>
        /// <value>To.</value>
        IEnumerable<string> To { get; }
    }
}
