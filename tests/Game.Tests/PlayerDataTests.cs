/*
 * Checks PlayerData and GameSettings directly, without building a scene. The tests cover change
 * listeners on score, best score and coin; purchases kept per element and part; what survives a
 * Restart; and how stored sound settings mute MasterAudio. Each test gets a new data folder from
 * GameTest.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerDataTests : GameTest
    {
        [Fact]
        public void ScoreAboveBestRaisesBestAndListenersFireOnChange()
        {
            var player = new PlayerData();
            int scores = 0, bests = 0, coins = 0;
            player.OnScoreChangedAddListener(() => scores++);
            player.OnBestScoreChangedAddListener(() => bests++);
            player.OnCoinChangedAddListener(() => coins++);

            // Setting 5 twice fires the score listener once, so it fires only on an actual change;
            // the best score follows to 5.
            player.Score = 5;
            player.Score = 5;
            Assert.Equal((5, 1, 1), (player.BestScore, scores, bests));

            // Setting 0 and then 3 makes two more score changes, three in all. Neither passes the
            // best of 5, so bests stays at 1.
            player.Score = 0;
            player.Score = 3;
            Assert.Equal((5, 3, 1), (player.BestScore, scores, bests));

            player.Coin += 4;
            Assert.Equal((4, 1), (player.Coin, coins));
        }

        [Fact]
        public void PurchasesAreKeptPerElementAndPart()
        {
            var player = new PlayerData();
            // Flags are kept per pair: buying Frost with Sparks leaves Frost with Slash and Fire
            // with Sparks unbought.
            player.BuySlash(SlashElement.Frost, SlashPart.Sparks);
            player.BuyDeathParticle(SlashElement.Earth);

            Assert.True(player.IsSlashBought(SlashElement.Frost, SlashPart.Sparks));
            Assert.False(player.IsSlashBought(SlashElement.Frost, SlashPart.Slash));
            Assert.False(player.IsSlashBought(SlashElement.Fire, SlashPart.Sparks));
            Assert.True(player.IsDeathParticleBought(SlashElement.Earth));
            Assert.False(player.IsDeathParticleBought(SlashElement.Frost));
        }

        [Fact]
        public void CoinBestScoreAndPurchasesSurviveARestart()
        {
            var player = new PlayerData();
            player.Coin = 12;
            player.Score = 9;
            player.Linger = SlashElement.Storm;
            player.BuySlash(SlashElement.Storm, SlashPart.Linger);

            // After Restart, a new PlayerData gets back the coin, best score, Linger and the
            // purchase, while Score starts again at 0.
            Restart();
            var again = new PlayerData();
            Assert.Equal((12, 9, 0, SlashElement.Storm), (again.Coin, again.BestScore, again.Score, again.Linger));
            Assert.True(again.IsSlashBought(SlashElement.Storm, SlashPart.Linger));
        }

        [Fact]
        public void SettingsReadOnWhenUnsetAndAStoredZeroMutes()
        {
            var fresh = new GameSettings();
            Assert.True(fresh.SFX && fresh.Music);
            Assert.False(MasterAudio.MixerMuted || MasterAudio.PlaylistMuted);

            // A stored 0 turns each setting off, and building GameSettings applies this to
            // MasterAudio at once, so the sound played afterwards prints nothing.
            PlayerPrefs.SetInt("SFX", 0);
            PlayerPrefs.SetInt("Music", 0);
            var stored = new GameSettings();
            Assert.False(stored.SFX || stored.Music);
            Assert.True(MasterAudio.MixerMuted && MasterAudio.PlaylistMuted);
            MAController.PlaySFX(SFXList.sfx_coinappear);
            Assert.DoesNotContain("sfx_coinappear", Printed());
        }
    }
}
