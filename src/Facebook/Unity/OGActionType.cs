namespace Facebook.Unity
{
    /// <summary>
    /// The action type to use with an action link.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// SEND is 0, so an unset action type means SEND.
        /// </summary>
        SEND,
        ASKFOR,
        TURN,
    }
}
