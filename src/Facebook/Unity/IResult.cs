using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// This interface represents all SDK responses. Not all properties will be set on all responses.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the error. This is null if there was no error.
        /// </summary>
        /// <value>The error.</value>
        string Error { get; }

        /// <summary>
        /// Gets the result as a dictionary of keys and values. The result type must be a dictionary for this to work.
        /// </summary>
        /// <value>The result dictionary.</value>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw result.
        /// </summary>
        /// <value>The raw result.</value>
        string RawResult { get; }

        /// <summary>
        /// Gets a value indicating whether the response was cancelled.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        bool Cancelled { get; }
    }
}
