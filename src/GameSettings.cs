/*
 * Stores the sound-effect and music switches in PlayerPrefs as 1 or 0, defaulting to on when
 * nothing is saved, and applies them to the audio system. The constructor applies the saved values
 * at once. Each setter saves to disk and then reapplies through UpdateSFX or UpdateBGM, which read
 * the getters back.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameSettings : IGameSettings
{
    private int sfx;
    private int music;

    public GameSettings()
    {
        UpdateSFX();
        UpdateBGM();
    }

    public bool SFX
    {
        get
        {
            sfx = PlayerPrefs.GetInt("SFX", 1);
            return sfx == 1;
        }
        set
        {
            if (value) {
                PlayerPrefs.SetInt("SFX", 1);
                // Keeps the rain loop in step with the switch. EnvironmentController.Instance must
                // exist before this setter runs.
                EnvironmentController.Instance.rainAudio.enabled = true;
            } else {
                PlayerPrefs.SetInt("SFX", 0);
                EnvironmentController.Instance.rainAudio.enabled = false;
            }
            PlayerPrefs.Save();
            UpdateSFX();
        }
    }

    public bool Music
    {
        get
        {
            music = PlayerPrefs.GetInt("Music", 1);
            return music == 1;
        }
        set
        {
            if (value) { PlayerPrefs.SetInt("Music", 1); }
            else { PlayerPrefs.SetInt("Music", 0); }
            PlayerPrefs.Save();
            UpdateBGM();
        }
    }

    void UpdateSFX()
    {
        if (SFX)
        {
            MAController.UnMuteSounds();
        }
        else
        {
            MAController.MuteSounds();
        }
    }

    void UpdateBGM()
    {
        if (Music)
        {
            MasterAudio.UnmutePlaylist();
        }
        else
        {
            MasterAudio.MutePlaylist();
        }
    }

}
