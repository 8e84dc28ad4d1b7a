using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings panel: its SFX and Music buttons flip the switches of GameCore.GameSettings and show their
/// state.
/// </summary>
public class SettingsController : MonoBehaviour
{
    public GameObject panel;
    public Text sfxText;
    public Text musicText;

    public void ShowSettings()
    {
        panel.SetActive(true);
        ShowState();
    }

    public void HideSettings()
    {
        panel.SetActive(false);
    }

    public void SFXButton()
    {
        GameCore.GameSettings.SFX = !GameCore.GameSettings.SFX;
        ShowState();
    }

    public void MusicButton()
    {
        GameCore.GameSettings.Music = !GameCore.GameSettings.Music;
        ShowState();
    }

    void ShowState()
    {
        sfxText.text = GameCore.GameSettings.SFX ? "SFX ON" : "SFX OFF";
        musicText.text = GameCore.GameSettings.Music ? "MUSIC ON" : "MUSIC OFF";
    }
}
