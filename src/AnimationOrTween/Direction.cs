using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Animation direction -- whether the animation plays forwards, backwards, or just toggles.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// The sign carries the direction: -1 is backwards, +1 is forwards.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
