/*
 * Covers the shop reached from the title menu. The cases check its slide-in, the change from skill
 * slots to the slash or super list, and the attack preview. They also check leaving by button or
 * Escape, the tutorial canvas, and how bought and equipped slash parts show in play. OpenShop
 * starts the game, waits a second, clicks the shop button and keeps the ShopController singleton
 * in shop. Active turns objects into their activeSelf flags, so one Assert.Equal compares a whole
 * visible set in order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        ShopController shop;

        void OpenShop()
        {
            Start();
            runner.Wait(1);
            runner.Click("MenuController.ShopButton");
            shop = ShopController.Instance;
        }

        static bool[] Active(params GameObject[] objects) { return objects.Select(o => o.activeSelf).ToArray(); }

        [Fact]
        public void OpeningTheShopHidesTitleAndMenuAndSlidesTheShopIn()
        {
            OpenShop();
            Assert.False(scene.menuHolder.activeSelf);
            runner.Wait(0.5f);
            Assert.False(scene.titleHolder.activeSelf);
            Assert.True(scene.shopHolder.activeSelf);
            // Mid-slide the shop's y lies strictly between 1 and 1549, and 0.3 s later it rests at
            // exactly 0.
            Assert.InRange(scene.shopHolder.transform.localPosition.y, 1, 1549);
            runner.Wait(0.3f);
            Assert.Equal(0, scene.shopHolder.transform.localPosition.y, 3);
            Assert.Equal(new[] { true, false, false }, Active(shop.SkillSlots, shop.SlashShop, shop.SuperShop));
        }

        [Fact]
        public void TheSlotsGiveWayToTheSlashListOrTheSuperList()
        {
            OpenShop();
            runner.Wait(1);
            runner.Click("ShopController.OnClickSlashSlot");
            Assert.True(shop.SkillSlots.activeSelf);
            // The slots are still up right after the click; 0.3 s later they have given way to the
            // slash list, panday, portrait and attack button.
            runner.Wait(0.3f);
            Assert.Equal(new[] { false, true, true, true, true }, Active(shop.SkillSlots, shop.SlashShop, shop.panday, shop.portrait, shop.AttackButton));
            Assert.Contains("sfx_buttontap", Printed());

            runner.Click("ShopController.OnClickSuperSlot");
            Assert.Equal(new[] { false, false, true }, Active(shop.SkillSlots, shop.SlashShop, shop.SuperShop));
        }

        [Fact]
        public void TheAttackButtonPreviewsTheEquippedPartsAndDropsTapsWhileOneIsPending()
        {
            // A different element is equipped for each of slash, sparks and linger, so the preview
            // can be seen taking each part from its own element.
            GameCore.Player.Slash = SlashElement.Frost;
            GameCore.Player.Sparks = SlashElement.Water;
            GameCore.Player.Linger = SlashElement.Storm;
            OpenShop();
            runner.Wait(1);
            runner.Click("ShopController.OnClickSlashSlot");
            runner.Wait(0.5f);
            runner.Click("SlashParticleShopController.CreateSlash");
            var animator = ShopPandayAnimator.Instance.animator;
            Assert.Equal(HeroAnimationType.Attack2, (HeroAnimationType)animator.GetInteger("animation"));
            // After the animation is set back to Intro, a second tap must leave it there, because
            // the first preview is still pending.
            ShopPandayAnimator.Instance.SetAnimation(HeroAnimationType.Intro);
            runner.Click("SlashParticleShopController.CreateSlash");
            Assert.Equal(HeroAnimationType.Intro, (HeroAnimationType)animator.GetInteger("animation"));

            var items = SlashParticleShopController.Instance.slashParticleItems;
            // The particle items are indexed by the element's enum value; the slash shows only 0.3
            // s after the tap, and Frost's sparks stay off because the sparks come from Water.
            Assert.False(items[(int)SlashElement.Frost].slash.gameObject.activeSelf);
            runner.Wait(0.3f);
            Assert.True(items[(int)SlashElement.Frost].slash.gameObject.activeSelf);
            Assert.True(items[(int)SlashElement.Water].sparks.gameObject.activeSelf);
            Assert.True(items[(int)SlashElement.Storm].linger.gameObject.activeSelf);
            Assert.False(items[(int)SlashElement.Frost].sparks.gameObject.activeSelf);
        }

        [Fact]
        public void BackOrEscapeReturnsToTheSlotsAndShowsTitleMenuAndIntroPose()
        {
            foreach (var back in new[] { "button", "Escape" })
            {
                Restart();
                OpenShop();
                runner.Wait(1);
                runner.Click("ShopController.OnClickSuperSlot");
                if (back == "button") runner.Click("ShopController.OnBackClick");
                else runner.Key("Escape");
                runner.Wait(1);
                Assert.False(scene.shopHolder.activeSelf);
                // After leaving, the slots are back and the super list and panday are hidden,
                // while the title shows the hero in the intro pose at the close-up camera.
                Assert.Equal(new[] { true, false, false }, Active(shop.SkillSlots, shop.SuperShop, shop.panday));
                Assert.True(scene.titleHolder.activeSelf && scene.menuHolder.activeSelf);
                Assert.Equal(HeroAnimationType.Intro, (HeroAnimationType)PlayerCharacter.Instance.animator.GetInteger("animation"));
                Assert.Equal(ScreenTouchController.Instance.closeUpPosition, scene.cameraRig.localPosition);
            }
        }

        [Fact]
        public void TheTutorialButtonShowsTheTutorialCanvas()
        {
            OpenShop();
            runner.Wait(1);
            runner.Click("ShopController.ShowTutorial");
            Assert.True(scene.tutorialCanvas.activeSelf);
        }

        [Fact]
        public void InPlayASlashShowsOnlyBoughtPartsAndAKillShowsTheEquippedDeathParticle()
        {
            // Light slash and sparks and Arcane linger are equipped, but only Light sparks and
            // Arcane linger are bought, so the Light slash must stay hidden in play.
            GameCore.Player.Slash = SlashElement.Light;
            GameCore.Player.Sparks = SlashElement.Light;
            GameCore.Player.Linger = SlashElement.Arcane;
            GameCore.Player.DeathParticle = SlashElement.Life;
            GameCore.Player.BuySlash(SlashElement.Light, SlashPart.Sparks);
            GameCore.Player.BuySlash(SlashElement.Arcane, SlashPart.Linger);
            StartRound(tutorial: true);
            var items = SlashParticleController.Instance.slashParticleItems;
            // No slash part is shown before the first swipe.
            Assert.DoesNotContain(items, i => i.slash.gameObject.activeSelf || i.sparks.gameObject.activeSelf || i.linger.gameObject.activeSelf);

            runner.Wait(3);
            var enemy = Field().Single(e => e.IsAlive);
            // The tutorial asks for LEFT first, so this swipe kills the single waiting enemy.
            runner.Swipe("LEFT");
            Assert.False(items[(int)SlashElement.Light].slash.gameObject.activeSelf);
            Assert.True(items[(int)SlashElement.Light].sparks.gameObject.activeSelf);
            Assert.True(items[(int)SlashElement.Arcane].linger.gameObject.activeSelf);
            var impacts = enemy.impactParticleController.impactElementParticles;
            // Of the enemy's impact particles, only the one at the Life index, the equipped death
            // particle, is active.
            Assert.Equal(new[] { (int)SlashElement.Life }, Enumerable.Range(0, impacts.Length).Where(i => impacts[i].activeSelf));
        }
    }
}
