using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Represents the result from an API request.
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the result as a list of dictionaries, if it was not already a list.
        /// if the result was already a list of dictionaries, then they are the exact same objects.
        /// </summary>
        /// <value>The result list.</value>
        IList<object> ResultList { get; }

        /// <summary>
        /// Gets the texture if the query was a profile picture request.
        /// </summary>
        /// <value>The texture.</value>
        UnityEngine.Texture2D Texture { get; }
    }
}
