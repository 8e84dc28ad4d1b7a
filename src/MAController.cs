using DarkTonic.MasterAudio;

/// <summary>
/// Plays and mutes the game's sound effects through MasterAudio. Each SFXList name is a sound group.
/// </summary>
public static class MAController
{
    public static void PlaySFX(SFXList sfx)
    {
        MasterAudio.PlaySoundAndForget(sfx.ToString());
    }

    public static void MuteSounds()
    {
        MasterAudio.MixerMuted = true;
    }

    public static void UnMuteSounds()
    {
        MasterAudio.MixerMuted = false;
    }
}
