/*
 * Walks a round from the title screen to game over and a fresh start, including automatic swipe
 * run through RunExample and the scenery picked at start. Time and input come only from runner
 * waits, clicks, swipes and keys. Results are read from the scene references and controller
 * singletons. Many assertions sit between two waits on purpose, because they check a state that
 * only exists inside that window of time.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RoundTests : GameTest
    {
        [Fact]
        public void StartSlidesTheTitleInAfterTheSlashDelayOverTheIntroCloseUp()
        {
            Start();
            // At 0.2 s the title is still hidden, and by 0.5 s it has appeared; its y lies
            // strictly between 401 and 1499 while it slides, and it settles at exactly 400 a
            // second later.
            runner.Wait(0.2f);
            Assert.False(scene.titleHolder.activeSelf);
            runner.Wait(0.3f);
            Assert.True(scene.titleHolder.activeSelf);
            Assert.InRange(scene.titleHolder.transform.localPosition.y, 401, 1499);
            runner.Wait(1);
            Assert.Equal(400, scene.titleHolder.transform.localPosition.y, 3);
            Assert.True(MenuController.Instance.redflames.gameObject.activeSelf);
            var flameCamera = TitlePanel.Instance.TitleFlameCamera.GetComponent<Camera>();
            var rect = flameCamera.rect;
            // The rect is passed as the failure message so a broken check shows the viewport, and
            // each of its edges must fall within the 0..1 viewport range.
            Assert.True(flameCamera.enabled && rect.width > 0 && rect.height > 0, rect.ToString());
            Assert.All(new[] { rect.x, rect.y, rect.x + rect.width, rect.y + rect.height }, v => Assert.InRange(v, 0, 1));

            var env = EnvironmentController.Instance;
            Assert.Single(env.environments, e => e.activeSelf);
            var hero = PlayerCharacter.Instance;
            // Exactly one of desertPanday, viganPanday and presentPanday is active, just as
            // exactly one environment is.
            Assert.Single(new[] { hero.desertPanday, hero.viganPanday, hero.presentPanday }, m => m.activeSelf);
            Assert.True(hero.animator.gameObject.activeSelf);
            Assert.Equal(HeroAnimationType.Intro, (HeroAnimationType)hero.animator.GetInteger("animation"));
            var touch = ScreenTouchController.Instance;
            Assert.Equal(touch.currentSwordElongationController.smallScale, touch.currentSwordElongationController.sword.localScale);
            Assert.Equal(touch.closeUpPosition, scene.cameraRig.localPosition);
            Assert.False(GameplayManager.Instance.rangeSpriteRenderer.enabled);
        }

        [Fact]
        public void TheTV5ButtonOpensItsURL()
        {
            Start();
            // The button's only visible effect here is an "[open url]" line in the printed output.
            runner.Click("TitlePanel.TV5Button");
            Assert.Contains("[open url] http://www.broadcaster.example", Printed());
        }

        [Fact]
        public void PlayZoomsOutAfterItsDelayThenShowsTheRingAndTheHUD()
        {
            Start();
            runner.Wait(0.5f);
            runner.Click("MenuController.PlayButton");
            // Right after the click, at least one of title and menu must already be hidden.
            Assert.False(scene.titleHolder.activeSelf && scene.menuHolder.activeSelf);
            // At 2.8 s the camera is still at the close-up and the HUD is hidden; 1.5 s later the
            // rig is back at its original position and rotation, the sword is long, and the range
            // sprite and HUD are up.
            runner.Wait(2.8f);
            Assert.Equal(ScreenTouchController.Instance.closeUpPosition, scene.cameraRig.localPosition);
            Assert.False(scene.hudHolder.activeSelf);
            runner.Wait(1.5f);
            var sword = ScreenTouchController.Instance.currentSwordElongationController;
            Assert.Equal(ScreenTouchController.Instance.originalPosition, scene.cameraRig.localPosition);
            Assert.Equal(ScreenTouchController.Instance.originalRotation.x, scene.cameraRig.localRotation.x, 3);
            Assert.Equal(sword.longScale, sword.sword.localScale);
            Assert.Contains("sfx_swordstretch", Printed());
            Assert.True(GameplayManager.Instance.rangeSpriteRenderer.enabled && scene.hudHolder.activeSelf);
        }

        [Fact]
        public void TheTutorialAsksEachDirectionInTurnThenSpawningStarts()
        {
            StartRound(tutorial: true);
            runner.Wait(1.5f);
            // Each pair names the direction asked for and a wrong direction swiped first, which
            // must leave the single waiting enemy alive.
            foreach (var (asked, wrong) in new[] { ("LEFT", "UP"), ("RIGHT", "LEFT"), ("UP", "DOWN"), ("DOWN", "RIGHT") })
            {
                runner.Wait(3);
                Assert.Equal("Swipe " + asked, scene.swipeText.text);
                var waiting = Field().Single(e => e.IsAlive);
                Assert.Equal(asked, waiting.characterDirection.ToString());
                runner.Swipe(wrong);
                Assert.True(waiting.IsAlive);
                runner.Swipe(asked);
                Assert.False(waiting.IsAlive);
            }
            Assert.False(scene.swipeText.gameObject.activeSelf);
            Assert.False(GameplayManager.IsTutorial);
            // The four tutorial kills give a score of 4; three seconds later regular spawning has
            // put at least two enemies on the field.
            Assert.Equal(4, GameCore.Player.Score);
            runner.Wait(3);
            Assert.True(Field().Count(e => e.IsAlive) >= 2);
        }

        [Fact]
        public void ASwipeKillsTheClosestEnemyInRangeOnlyInItsDirection()
        {
            StartRound();
            // A drop chance of 100 lets the kill below be checked for exactly one extra coin.
            GameplayManager.Instance.dropCoinChance = 100;
            runner.Wait(0.02f);
            Assert.Equal("NotInRange", GameplayManager.Instance.rangeSpriteRenderer.sprite.name);
            int coins = GameplayManager.GameCoin;
            var enemy = WaitForEnemyInRange();
            runner.Wait(0.02f);
            Assert.Equal("InRange", GameplayManager.Instance.rangeSpriteRenderer.sprite.name);
            // Picks a direction the enemy is not in, DOWN for an UP enemy and UP for any other, so
            // the missed swipe leaves the score at 4.
            var wrong = enemy.characterDirection == CharacterDirection.UP ? "DOWN" : "UP";
            Printed();
            runner.Swipe(wrong);
            Assert.True(enemy.IsAlive);
            Assert.Equal(4, GameCore.Player.Score);

            runner.Swipe(enemy.characterDirection.ToString());
            Assert.False(enemy.IsAlive);
            Assert.Equal((5, coins + 1), (GameCore.Player.Score, GameplayManager.GameCoin));
            Assert.True(enemy.coinParticle.activeSelf);
            Assert.Contains("sfx_coinappear", Printed());
            // Just after the kill the camera rig is away from its original position.
            Assert.NotEqual(ScreenTouchController.Instance.originalPosition, scene.cameraRig.localPosition);
            Assert.Equal("5", HUDController.Instance.scoreText.text);

            // Switching to the crosswise view turns on the cross camera, and a swipe still kills
            // in that view.
            runner.Click("GameplayManager.ChangeView");
            Assert.True(scene.crossCamera.activeSelf && ScreenTouchController.Instance.isCrosswise);
            enemy = WaitForEnemyInRange();
            runner.Swipe(enemy.characterDirection.ToString());
            Assert.False(enemy.IsAlive);
        }

        [Fact]
        public void AnEnemyThatReachesTheHeroEndsTheRoundAndPlayAgainStartsAFreshOne()
        {
            StartRound();
            // Waits up to 400 steps of 0.05 s, 20 s in all, for an enemy to reach the hero.
            for (int i = 0; i < 400 && !GameplayManager.IsGameOver; i++) runner.Wait(0.05f);
            Assert.True(GameplayManager.IsGameOver);
            Assert.Equal(HeroAnimationType.Dead, (HeroAnimationType)PlayerCharacter.Instance.animator.GetInteger("animation"));
            Assert.True(GameOverController.Instance.flash.gameObject.activeSelf);
            Assert.False(scene.gameOverHolder.activeSelf);
            // The enemy count is kept so that the check after the 1.6 s wait can show the field
            // was left as it was when the round ended.
            int onField = scene.enemyParentHolder.childCount;

            runner.Wait(1.6f);
            Assert.Equal(onField, scene.enemyParentHolder.childCount);
            Assert.True(scene.gameOverHolder.activeSelf && scene.menuHolder.activeSelf);
            Assert.False(scene.hudHolder.activeSelf);
            var texts = scene.texts.Where(t => t.transform.parent.gameObject == scene.gameOverHolder).Select(t => t.text);
            // The game-over holder's texts, in scene order, must read 4, 4 and the round's coins,
            // and those coins are also stored as the player's coins.
            Assert.Equal(new[] { "4", "4", GameplayManager.GameCoin.ToString() }, texts);
            Assert.Equal(GameplayManager.GameCoin, GameCore.Player.Coin);

            runner.Click("MenuController.PlayButton");
            Assert.False(GameplayManager.IsGameOver || scene.gameOverHolder.activeSelf);
            // Right after Play, every enemy on the field is alive and more than 5 units from the
            // center.
            Assert.All(Field(), e => Assert.True(e.IsAlive && e.transform.localPosition.magnitude > 5));
            runner.Wait(1.1f);
            Assert.True(scene.hudHolder.activeSelf);
            Assert.Equal("0", HUDController.Instance.scoreText.text);
            runner.Wait(1);
            Assert.True(PlayerCharacter.Instance.IsAlive && !GameplayManager.IsGameOver);
        }

        [Fact]
        public void AutomaticSwipeSlashesEnemiesInRangeByItself()
        {
            var shown = RunExample("wait 1\nclick MenuController.PlayButton\nwait 30\nshow\n", "--automatic-swipe --seed 5");
            // The regex takes the score from the "state:" line of the show output, which must also
            // report that the game is not over and not in the tutorial; the score must end above
            // 4.
            var state = Regex.Match(shown, @"state: score (\d+), .* game over False, tutorial False,");
            Assert.True(state.Success, shown);
            Assert.True(int.Parse(state.Groups[1].Value) > 4, shown);
        }

        [Fact]
        public void EachStartPicksAScenery_NeverRainInTheDesert_RainSoundOnlyWithSFX()
        {
            var seen = new System.Collections.Generic.HashSet<string>();
            // Seeds 0 to 11 run with sound effects on and seeds 12 to 23 with the SFX preference
            // set to 0, so rain audio may be on only when it rains in the first half.
            for (int seed = 0; seed < 24; seed++)
            {
                Restart();
                if (seed >= 12) PlayerPrefs.SetInt("SFX", 0);
                Random.InitState(seed);
                Start();
                runner.Wait(0.05f);
                var env = EnvironmentController.Instance;
                bool raining = scene.rain.activeSelf;
                // Each run records the environment name, with " rain" added when rain shows, so
                // the checks after the loop can see which combinations turned up.
                seen.Add(env.gameEnvironment + (raining ? " rain" : ""));
                Assert.Equal(env.gameEnvironment == GameEnvironment.Desert ? "DesertSkybox" : "ViganSkybox", RenderSettings.skybox.name);
                Assert.Equal(raining && seed < 12, env.rainAudio.enabled);
            }
            // Across the 24 seeds the desert never rains, but plain desert, some rain, and a dry
            // non-desert scene each appear at least once.
            Assert.DoesNotContain("Desert rain", seen);
            Assert.Contains("Desert", seen);
            Assert.Contains(seen, s => s.EndsWith(" rain"));
            Assert.Contains(seen, s => s != "Desert" && !s.EndsWith(" rain"));
        }
    }
}
