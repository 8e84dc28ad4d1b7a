/*
 * Internal result type that adds a callback identifier string to IResult's members.
 */
namespace Facebook.Unity
{
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }
}
