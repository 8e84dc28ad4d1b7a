namespace Facebook.Unity
{
    /// <summary>
    /// A delegate which is used for all Facebook requests. Only one of the parameters should be non-null.
    /// </summary>
    /// <param name="result">The response from Facebook.</param>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
