/*
 * Picks one of the scene's environments at random and sets up everything that goes with it: the
 * skybox, which hero model is shown and drives the player's animator, which sword elongation
 * controller the touch code uses, the GameEnvironment value and whether rain falls.
 * ScreenTouchController.ShowPandayPosition calls RandomizeEnvironment before the intro animation,
 * so the animator and sword controller assigned here must be in place by then. Rain audio follows
 * both the rain roll and the SFX setting, and GameSettings reaches back into rainAudio through the
 * static Instance.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
    
public class EnvironmentController : MonoBehaviour
{
    public GameObject[] environments;
    public Material viganSkybox;
    public Material desertSkybox;
    public GameObject rain;
    public AudioSource rainAudio;
    public GameEnvironment gameEnvironment;

    // Singleton of this class
    private static EnvironmentController instance = null;
    public static EnvironmentController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    public void RandomizeEnvironment()
    {
        HideAllEnvironments();

        // The upper bound is exclusive, so the index can land on any entry. Only indexes 0 to 3
        // have setup below, and each of those branches turns on its own hero after
        // HideAllEnvironments has turned all three off.
        int random = Random.Range(0, environments.Length);
        environments[random].SetActive(true);

        if (random == 0) // DESERT
        {
            RenderSettings.skybox = desertSkybox;
            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.longHairPanday;
            PlayerCharacter.Instance.desertPanday.SetActive(true);
            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.desertPanday.GetComponent<Animator>();
            gameEnvironment = GameEnvironment.Desert;

            // The desert never rains: the rain object and its audio are switched off here instead
            // of rolling RainStart.
            rain.SetActive(false);
            rainAudio.enabled = false;
        }

        if (random == 1) // VIGAN
        {
            RenderSettings.skybox = viganSkybox;
            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.longHairPanday;
            PlayerCharacter.Instance.desertPanday.SetActive(true);
            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.desertPanday.GetComponent<Animator>();
            gameEnvironment = GameEnvironment.Vigan;

            RainStart();
        }

        if (random == 2) // URBAN
        {
            RenderSettings.skybox = viganSkybox;
            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.presentHairPanday;
            PlayerCharacter.Instance.presentPanday.SetActive(true);
            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.presentPanday.GetComponent<Animator>();
            gameEnvironment = GameEnvironment.Urban;

            RainStart();
        }

        if (random == 3) // KUBO
        {
            RenderSettings.skybox = viganSkybox;
            ScreenTouchController.Instance.currentSwordElongationController = ScreenTouchController.Instance.shortHairPanday;
            PlayerCharacter.Instance.viganPanday.SetActive(true);
            PlayerCharacter.Instance.animator = PlayerCharacter.Instance.viganPanday.GetComponent<Animator>();
            gameEnvironment = GameEnvironment.Kubo;

            RainStart();
        }
    }

    public void RainStart()
    {
        // Range(0, 6) gives 0 to 5, so values 0, 1 and 2 start rain, a three-in-six chance for
        // each non-desert environment.
        int random = Random.Range(0, 6);

        if (random <= 2)
        {
            rain.SetActive(true);
            HandleRainAudio();
        }
        else
        {
            rain.SetActive(false);
            rainAudio.enabled = false;
        }
    }

    public void HandleRainAudio()
    {
        // Audio is enabled only when the SFX preference is on, so a player with sound muted still
        // sees rain but hears nothing.
        if (GameCore.GameSettings.SFX)
            rainAudio.enabled = true;
        else
            rainAudio.enabled = false;
    }

    private void HideAllEnvironments()
    {
        foreach (GameObject g in environments)
            g.SetActive(false);

        // Also turns off all three hero models, so exactly one is shown after RandomizeEnvironment
        // picks an index from 0 to 3.
        PlayerCharacter.Instance.desertPanday.SetActive(false);
        PlayerCharacter.Instance.viganPanday.SetActive(false);
        PlayerCharacter.Instance.presentPanday.SetActive(false);
    }
}
