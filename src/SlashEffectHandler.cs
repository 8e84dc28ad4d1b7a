using UnityEngine;

/// <summary>
/// Holds how long a tapped button's slash effect plays; panels wait DelayTime before they change.
/// </summary>
public class SlashEffectHandler : MonoBehaviour
{
    public float DelayTime;

    // Singleton of this class
    private static SlashEffectHandler instance = null;
    public static SlashEffectHandler Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }
}
