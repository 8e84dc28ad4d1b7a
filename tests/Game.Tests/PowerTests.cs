/*
 * Checks the power bar and the super it unlocks. Both cases drive a round only through runner
 * swipes and waits, and read the results from the controller singletons. The first case reads the
 * bar at the start of a round and again after one kill. The second fills the bar with automatic
 * swipes, then follows the super from slow motion through the field-wide kill and back to normal
 * play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PowerTests : GameTest
    {
        [Fact]
        public void KillsFillTheBarOnTheHUD()
        {
            StartRound();
            var bar = PowerupController.Instance.powerBar;
            Assert.True(bar.gameObject.activeInHierarchy);
            // The start value of 0.4 goes with the opening score of 4 that RoundTests asserts
            // after StartRound, and one kill lifts it to 0.5, a tenth per kill.
            Assert.Equal(0.4f, bar.fillAmount, 3);
            runner.Swipe(WaitForEnemyInRange().characterDirection.ToString());
            Assert.Equal(0.5f, bar.fillAmount, 3);
        }

        [Fact]
        public void AFullBarRunsTheSuperThatKillsTheWholeFieldInSlowMotion()
        {
            StartRound();
            GameplayManager.Instance.automaticSwipe = true;
            while (GameCore.Player.Score < 9) runner.Wait(0.02f);
            GameplayManager.Instance.automaticSwipe = false;
            runner.Wait(1);
            var last = WaitForEnemyInRange();
            int coins = GameplayManager.GameCoin;
            // The result is discarded; the call comes just before the swipe whose sound output the
            // Contains checks below look for.
            Printed();
            runner.Swipe(last.characterDirection.ToString());

            Assert.True(GameCore.IsSlowMotion);
            Assert.Contains("sfx_barfull", Printed());
            Assert.Equal(HeroAnimationType.Slam, (HeroAnimationType)PlayerCharacter.Instance.animator.GetInteger("animation"));
            var others = Field().Where(e => e.IsAlive).ToList();
            Assert.NotEmpty(others);
            var walker = others[0];
            float before = walker.transform.localPosition.magnitude;
            runner.Swipe(walker.characterDirection.ToString());
            Assert.True(walker.IsAlive);
            runner.Wait(0.5f);
            // Within 0.5 s the walker closes in by only 0.01 to 0.2 units, which is how the slow
            // motion shows up as distance.
            Assert.InRange(before - walker.transform.localPosition.magnitude, 0.01f, 0.2f);
            float radius = scene.superEffect.GetComponent<ParticleSystem>().shape.radius;
            Assert.InRange(radius, 0.5f, 2.7f);

            runner.Wait(1);
            Assert.All(others, e => Assert.False(e.IsAlive));
            // At least one coin comes from the swipe that filled the bar, plus one per enemy the
            // super killed; the score check below follows the same sum, 10 plus the field.
            Assert.True(GameplayManager.GameCoin >= coins + 1 + others.Count);
            Assert.Contains("sfx_explosion", Printed());
            Assert.False(GameCore.IsSlowMotion || scene.superEffect.activeSelf);
            Assert.Equal(0, PowerupController.Instance.powerBar.fillAmount);
            Assert.True(GameCore.Player.Score >= 10 + others.Count);

            runner.Wait(2);
            Assert.Contains(Field(), e => e.IsAlive);
            Assert.False(GameplayManager.IsGameOver);
        }
    }
}
