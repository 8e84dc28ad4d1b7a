using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Non-looping animation's disable condition -- what to do after the animation finishes playing.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Values mirror Direction: -1 is reverse, 0 is none, 1 is forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
