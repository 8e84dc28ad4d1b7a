/*
 * Covers the settings panel: the SFX and music switches, whether they hold across a restart of the
 * example, and the panel closing when the title goes away. Seed sets the random state before
 * Start, so the scenery, and with it the rain, comes out the same on every run. It then waits a
 * second and opens the panel.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests : GameTest
    {
        void Seed(int seed)
        {
            Random.InitState(seed);
            Start();
            runner.Wait(1);
            runner.Click("SettingsController.ShowSettings");
        }

        [Fact]
        public void SFXOffSilencesTheSoundsAndTheRain_MusicOffMutesThePlaylist()
        {
            // Seed 5 gives a rainy start, so the SFX switch can be seen turning the rain audio
            // off.
            Seed(5);
            Assert.True(scene.rain.activeSelf && EnvironmentController.Instance.rainAudio.enabled);
            runner.Click("SettingsController.SFXButton");
            Assert.Equal("SFX OFF", scene.settingsPanel.transform.Find("SfxButton").GetComponent<UnityEngine.UI.Text>().text);
            Assert.False(EnvironmentController.Instance.rainAudio.enabled);
            // The result is discarded, so the "[sound]" check below looks at output from the
            // clicks, round start and kill that follow.
            Printed();
            runner.Click("TitlePanel.TV5Button");
            runner.Click("MenuController.PlayButton");
            runner.Wait(5);
            runner.Swipe("LEFT");
            Assert.Equal(1, GameCore.Player.Score);
            // With sound effects off, no "[sound]" line appears across the clicks, the round start
            // and the kill.
            Assert.DoesNotContain("[sound]", Printed());

            runner.Click("SettingsController.ShowSettings");
            runner.Click("SettingsController.SFXButton");
            runner.Swipe("RIGHT");
            // Turning the switch back on brings the swing sound back on the next swipe.
            Assert.Contains("[sound] sfx_swordswing", Printed());

            runner.Click("SettingsController.MusicButton");
            Assert.True(MasterAudio.PlaylistMuted);
            runner.Click("SettingsController.MusicButton");
            Assert.False(MasterAudio.PlaylistMuted);
            Assert.Contains("[playlist] Main playing", Printed());
        }
    
        [Fact]
        public void TheSwitchesHoldAfterARestartOfTheExample()
        {
            RunExample("click SettingsController.ShowSettings\nclick SettingsController.SFXButton\nclick SettingsController.MusicButton\n");
            // The second RunExample sees both switches still off, which shows the settings outlast
            // a restart of the example.
            var again = RunExample("click SettingsController.ShowSettings\nshow\n");
            Assert.Contains("SfxButton \"SFX OFF\", MusicButton \"MUSIC OFF\"", again);
            Assert.Contains("sound: effects muted, music muted", again);
        }

        [Fact]
        public void HidingTheTitleHidesTheSettings()
        {
            // Both ways of leaving the title start from a Restart, so neither run inherits an open
            // panel from the other.
            foreach (var button in new[] { "MenuController.PlayButton", "MenuController.ShopButton" })
            {
                Restart();
                Seed(1);
                Assert.True(scene.settingsPanel.activeSelf);
                runner.Click(button);
                Assert.False(scene.settingsPanel.activeSelf);
            }
        }
    }
}
