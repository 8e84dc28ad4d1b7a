/*
 * Turns text commands into simulated player input and a text report of the scene. Run splits a
 * line and hands it to Wait, Swipe, Key, Click or Show. Each input method sets its input and then
 * advances the engine by fixed 1/60 s steps through EngineHost.Step, so the game's update code
 * sees the input on a frame of its own. Show reads the panels, labels and objects that Scene
 * exposes through its public fields, together with the game's singletons and GameCore, and returns
 * the whole report as one string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs the stand-in engine at 60 frames a second and feeds it what a player gives: touch drags, keys
    /// and button taps. `Show` tells what the player would see.
    /// </summary>
    public class Runner
    {
        /// <summary>
        /// Every command moves time only in whole steps of this size.
        /// </summary>
        public const float FrameTime = 1f / 60;
        public readonly Scene scene;

        public Runner(Scene scene) { this.scene = scene; }

        public void Wait(float seconds)
        {
            // The frame count is seconds divided by the step, rounded to the nearest whole number.
            // So wait 0.5 runs 30 steps and wait 2 runs 120, while a zero or negative time, or one
            // under half a frame, runs none.
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) EngineHost.Step(FrameTime);
        }

        /// <summary>Press, drag over three frames, release, as a finger does; diagonal in the crosswise view.</summary>
        public void Swipe(string direction)
        {
            // In the crosswise view each direction becomes a diagonal; UP, for example, becomes
            // up-left (-1, 1). Any word other than UP, RIGHT or LEFT falls through to DOWN in both
            // views.
            var step = scene.crossCamera.activeSelf
                ? direction switch { "UP" => new Vector2(-1, 1), "RIGHT" => new Vector2(1, 1), "LEFT" => new Vector2(-1, -1), _ => new Vector2(1, -1) }
                : direction switch { "UP" => new Vector2(0, 1), "RIGHT" => new Vector2(1, 0), "LEFT" => new Vector2(-1, 0), _ => new Vector2(0, -1) };
            // On an 800 by 600 screen, a normal RIGHT swipe starts at (400, 300), passes x 440,
            // 480 and 520, and ends at 520, 120 pixels from the start.
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // Each touch phase gets a frame of its own, five in all, so the game sees Began, three
            // Moved and Ended on separate updates.
            Input.SetTouch(TouchPhase.Began, start);
            EngineHost.Step(FrameTime);
            for (int i = 1; i <= 3; i++)
            {
                Input.SetTouch(TouchPhase.Moved, new Vector2(start.x + step.x * 40 * i, start.y + step.y * 40 * i));
                EngineHost.Step(FrameTime);
            }
            Input.SetTouch(TouchPhase.Ended, new Vector2(start.x + step.x * 120, start.y + step.y * 120));
            EngineHost.Step(FrameTime);
        }

        public void Key(string name)
        {
            // Enum.Parse matches the KeyCode member name including case, so an unknown name throws
            // before any frame runs.
            Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
            EngineHost.Step(FrameTime);
        }

        /// <summary>A UI button's tap: a call of a public method on the scene's component of that type.</summary>
        public void Click(string target)
        {
            // The part before the first dot names the component type and the part after it names
            // the method; a target without a dot has no parts[1].
            var parts = target.Split('.');
            // The type is looked up in the Game assembly, and the lookup throws if the type is
            // missing. Objects are searched from each root down through its descendants, and the
            // first active object that carries the component wins.
            var component = EngineHost.Roots.SelectMany(g => g.SelfAndDescendants()).Where(g => g.activeInHierarchy)
                .Select(g => g.GetComponent(Type.GetType(parts[0] + ", Game", true))).FirstOrDefault(c => c != null);
            if (component == null) throw new ArgumentException("no active " + parts[0] + " in the scene");
            // Only a public instance method with no parameters is found. Invoke wraps anything
            // that method throws in a TargetInvocationException, which is why Program prints the
            // inner exception's message.
            component.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes).Invoke(component, null);
            EngineHost.Step(FrameTime);
        }

        public void Run(string line)
        {
            // Splitting on spaces with empty entries removed lets a command carry extra or doubled
            // spaces.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without being echoed or running a
            // frame.
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                // The invariant culture makes 0.5 parse the same whatever the machine's locale.
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                // Upper-casing makes swipe left and swipe LEFT behave alike; any command missing
                // its argument throws IndexOutOfRangeException.
                case "swipe": Swipe(words[1].ToUpperInvariant()); break;
                case "key": Key(words[1]); break;
                case "click": Click(words[1]); break;
                case "show": Console.Write(Show()); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }

        public string Show()
        {
            var o = new StringBuilder();
            var player = GameCore.Player;
            o.AppendFormat(CultureInfo.InvariantCulture, "--- at {0:F2} s\n", Time.time);
            foreach (var holder in new[] { scene.titleHolder, scene.menuHolder, scene.hudHolder, scene.gameOverHolder, scene.settingsPanel, scene.shopHolder, scene.leaderboardHolder, scene.tutorialCanvas })
            {
                // A holder counts as shown only if it is active and has not slid off to the left,
                // at x of -900 or less.
                if (!holder.activeInHierarchy || holder.transform.localPosition.x <= -900) continue;
                var shown = string.Join(", ", holder.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => Describe(t.gameObject)));
                // The name drops "Holder", so TitleHolder prints as Title, while SettingsPanel and
                // TutorialCanvas print whole.
                o.AppendFormat("panel {0}: {1}\n", holder.name.Replace("Holder", ""), shown);
            }
            // Only these four labels are reported, and only when they are active and their text is
            // not empty.
            foreach (var text in scene.texts.Where(t => t.gameObject.activeInHierarchy && t.text != "" && new[] { "SwipePrompt", "Notification", "Username", "FriendBeatenText" }.Contains(t.name)))
                o.AppendFormat("{0}: {1}\n", text.name, text.text);
            // Each leaderboard row prints its rank, name and score from its child labels; a row
            // whose Image has a red channel below 0.5 is marked as the player's own.
            foreach (Transform row in scene.scoreList)
                o.AppendFormat("  row {0} {1} {2}{3}\n", Find(row, "FriendRank"), Find(row, "FriendName"), Find(row, "FriendScore"), row.GetComponent<Image>().color.r < 0.5f ? "  <- you" : "");
            foreach (Transform enemy in scene.enemyParentHolder)
            {
                var e = enemy.GetComponent<EnemyController>();
                // The distance is measured from the origin of the Enemies holder, which the scene
                // builds at the same spot as the hero.
                o.AppendFormat(CultureInfo.InvariantCulture, "enemy {0} {1} at {2:F2}{3}\n", e.name, e.characterDirection, Vector3.Distance(enemy.localPosition, Vector3.zero), e.IsAlive ? "" : " (dead)");
            }
            // Effects are found by name: the slash parts end in Part, and the per-element impact
            // holders end in Impact.
            var effects = EngineHost.Roots.SelectMany(g => g.SelfAndDescendants()).Where(g => g.activeInHierarchy && (g.name.EndsWith("Part") || g.name.EndsWith("Impact")));
            // Two levels up names the owner, so FireImpact prints as Enemy3/FireImpact and a hero
            // slash part prints as Slashes/FireSlashPart.
            if (effects.Any()) o.AppendFormat("effects: {0}\n", string.Join(", ", effects.Select(g => g.transform.parent.parent.name + "/" + g.name)));
            if (ShopPandayAnimator.Instance != null && scene.shopHolder.activeSelf)
                o.AppendFormat("shop hero: {0}\n", (HeroAnimationType)ShopPandayAnimator.Instance.animator.GetInteger("animation"));
            var fb = scene.facebook;
            o.AppendFormat("facebook: {0}, picture {1}, black background {2}, friend beaten popup {3}\n", fb.LogOutButton.activeSelf ? "log out button" : "log in button",
                fb.ProfilePic.sprite?.name, fb.BlackBG.activeSelf ? "on" : "off", fb.FriendBeatenPopUp.activeSelf ? "on" : "off");
            var hero = PlayerCharacter.Instance;
            var ring = GameplayManager.Instance.rangeSpriteRenderer;
            // For a rotation about y alone, atan2(y, w) gives half the angle in radians, and
            // multiplying by 360/π turns that into whole degrees. For example, a 90 degree yaw has
            // y and w both 0.7071, atan2 gives π/4, and the report shows 90.
            o.AppendFormat("hero: {0} {1}, facing {2:F0}, sword {3:F2}, ring {4}\n", hero.animator.gameObject.name, (HeroAnimationType)hero.animator.GetInteger("animation"),
                Math.Atan2(hero.transform.localRotation.y, hero.transform.localRotation.w) * 360 / Math.PI, ScreenTouchController.Instance.currentSwordElongationController.sword.localScale.z,
                ring.enabled ? ring.sprite?.name : "hidden");
            var env = EnvironmentController.Instance;
            // Argument 7 is the pitch, read from the rig's x rotation in the same way as the
            // facing; the built rig starts at 50.
            o.AppendFormat("scenery: {0}, skybox {1}, rain {2}, rain sound {3}, camera {4} pitch {7:F0} ({5}), title flames {6}\n", env.gameEnvironment, RenderSettings.skybox?.name, scene.rain.activeSelf ? "on" : "off",
                env.rainAudio.enabled ? "on" : "off", scene.cameraRig.localPosition, scene.crossCamera.activeSelf ? "crosswise" : "normal", MenuController.Instance.redflames.gameObject.activeSelf ? "on" : "off",
                Math.Atan2(scene.cameraRig.localRotation.x, scene.cameraRig.localRotation.w) * 360 / Math.PI);
            o.AppendFormat("sound: effects {0}, music {1}\n", MasterAudio.MixerMuted ? "muted" : "on", MasterAudio.PlaylistMuted ? "muted" : "playing");
            o.AppendFormat("state: score {0}, best {1}, coins {2}, round coins {3}, power {4:F1}, game over {5}, tutorial {6}, slow motion {7}\n", player.Score, player.BestScore, player.Coin,
                GameplayManager.GameCoin, PowerupController.Instance.powerBar.fillAmount, GameplayManager.IsGameOver, GameplayManager.IsTutorial, GameCore.IsSlowMotion);
            return o.ToString();
        }

        /// <summary>
        /// This throws if the row lacks the named child or that child has no Text.
        /// </summary>
        static string Find(Transform row, string name) { return row.Find(name).GetComponent<Text>().text; }

        static string Describe(GameObject g)
        {
            var text = g.GetComponent<Text>();
            return text != null ? g.name + " \"" + text.text + "\"" : g.name;
        }
    }
}
