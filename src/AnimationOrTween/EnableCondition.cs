using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// What to do if the tweener happens to be disabled.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, so it is the default for an unset field.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
