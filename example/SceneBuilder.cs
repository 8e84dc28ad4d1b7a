/*
 * Builds the whole game scene in code and keeps references to the pieces Runner inspects. Build
 * makes every object through Create while the root stays inactive, fills in the components' public
 * fields, then activates the root and starts the Main playlist. Small helpers make named objects,
 * labels, images and particle holders; each label is also added to texts, the list that Show
 * filters by name. CreateLeaderboard finishes the screens with the leaderboard and login widgets
 * and a row prefab kept outside the root.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the game's one scene in code, as the engine loads it: objects made under an inactive root,
    /// public fields wired, then the root activated so that Awake and OnEnable run. Art is blank.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Create and CreateLeaderboard fill these in, and Runner then reads them. The holders tell
        /// Show which panels are visible, and crossCamera decides whether swipes go diagonal.
        /// </summary>
        public GameObject root, normalCamera, crossCamera, titleHolder, menuHolder, hudHolder, gameOverHolder, settingsPanel;
        public GameObject shopHolder, leaderboardHolder, tutorialCanvas, rain, superEffect;
        public Transform enemyParentHolder, enemyDeadHolder, cameraRig, scoreList;
        public Text swipeText, notification, username;
        public FacebookShareController facebook;
        /// <summary>
        /// Every Label adds itself here. Picture images and the score row's texts do not, so Show
        /// never finds them in this list.
        /// </summary>
        public List<Text> texts = new List<Text>();

        GameObject Obj(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            // With worldPositionStays false, the new object sits at its parent's origin, so the
            // local positions set later are measured from the parent.
            if (parent != null) go.transform.SetParent(parent, false);
            // An object made active still waits on an inactive ancestor, so nothing under the root
            // wakes until Build activates it.
            go.SetActive(active);
            return go;
        }

        Text Label(string name, Transform parent, string text = "", bool active = true)
        {
            var label = Obj(name, parent, active).AddComponent<Text>();
            label.text = text;
            texts.Add(label);
            return label;
        }

        Image Picture(string name, Transform parent, bool active = true) { return Obj(name, parent, active).AddComponent<Image>(); }

        /// <summary>An effect holder that restarts its particle child each time it shows.</summary>
        GameObject Effect(string name, Transform parent, bool active = false)
        {
            // The holder starts hidden by default while its particle child stays active. The
            // child's name ends in Particles, so Show's effect list matches only the holder names.
            var holder = Obj(name, parent, active);
            holder.AddComponent<AutoEnableParticle>();
            Obj(name + "Particles", holder.transform).AddComponent<ParticleSystem>();
            return holder;
        }

        SlashParticleItem[] SlashItems(Transform parent)
        {
            var items = new List<SlashParticleItem>();
            // The loop makes one item for every enum value from Fire to Storm inclusive, which
            // relies on those values being consecutive.
            for (var e = SlashElement.Fire; e <= SlashElement.Storm; e++)
            {
                var item = Obj(e + "Slash", parent).AddComponent<SlashParticleItem>();
                item.slashElement = e;
                // The three parts start hidden, and their names end in Part, which is how Show
                // spots them whenever they are active.
                item.slash = Obj(e + "SlashPart", item.transform, false).AddComponent<ParticleSystem>();
                item.sparks = Obj(e + "SparksPart", item.transform, false).AddComponent<ParticleSystem>();
                item.linger = Obj(e + "LingerPart", item.transform, false).AddComponent<ParticleSystem>();
                items.Add(item);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Program calls this once. The order matters because components read their wired fields
        /// when they wake: EnemySpawner's Awake, for instance, calls Reset, which copies
        /// startInterval and startSpeed into its running values, so those must be set before the
        /// root is activated.
        /// </summary>
        public static Scene Build()
        {
            var scene = new Scene();
            scene.Create();
            scene.root.SetActive(true);
            // The playlist starts only after every component under the root has woken.
            MasterAudio.StartPlaylist("Main");
            return scene;
        }

        void Create()
        {
            // The root has no parent and is created inactive, so everything built beneath it stays
            // asleep until Build activates it.
            root = Obj("Scene", null, false);
            var r = root.transform;

            Obj("SlashEffect", r).AddComponent<SlashEffectHandler>().DelayTime = 0.3f;

            // The field: the hero in the middle, spawn points on four sides, the enemy pool.
            var world = Obj("World", r).transform;
            // The hero stays at the world origin, the centre around which the spawn points and the
            // range ring are laid.
            var hero = Obj("Hero", world).AddComponent<PlayerCharacter>();
            // Each hero model gets its own Animator and sword controller. The sword's z scale runs
            // between 0.3 and 1, which is the value Show prints as sword.
            SwordElongationController Model(string name, bool active)
            {
                var model = Obj(name, hero.transform, active);
                model.AddComponent<Animator>();
                var sword = model.AddComponent<SwordElongationController>();
                sword.sword = Obj("Sword", model.transform).transform;
                sword.smallScale = new Vector3(1, 1, 0.3f);
                sword.longScale = new Vector3(1, 1, 1);
                sword.growDuration = 0.3f;
                return sword;
            }
            // Only the desert model starts active. The hero's animator and the camera rig's
            // current sword controller both point at it, so the two agree at the start.
            var longHair = Model("desertPanday", true);
            var shortHair = Model("viganPanday", false);
            var presentHair = Model("presentPanday", false);
            hero.desertPanday = longHair.gameObject;
            hero.viganPanday = shortHair.gameObject;
            hero.presentPanday = presentHair.gameObject;
            hero.animator = longHair.GetComponent<Animator>();

            var ring = Obj("RangeRing", world);
            var ringRenderer = ring.AddComponent<SpriteRenderer>();

            var spawnPoints = new List<Transform>();
            // Each point sits 6 units out and is turned to face the centre; the left one, at x -6
            // with a yaw of 90, looks along +x toward the hero. EnemySpawner indexes this array by
            // casting CharacterDirection, so the order Left, Right, Up, Down has to match that
            // enum.
            foreach (var (name, x, z, yaw) in new[] { ("SpawnPointLeft", -6f, 0f, 90f), ("SpawnPointRight", 6f, 0f, 270f), ("SpawnPointUp", 0f, 6f, 180f), ("SpawnPointDown", 0f, -6f, 0f) })
            {
                var point = Obj(name, world).transform;
                point.localPosition = new Vector3(x, 0.674f, z);
                point.localRotation = Quaternion.Euler(0, yaw, 0);
                spawnPoints.Add(point);
            }

            enemyParentHolder = Obj("Enemies", world).transform;
            enemyDeadHolder = Obj("EnemyPool", world).transform;
            // This makes a pool of ten enemies, each starting under EnemyPool 20 units below the
            // field, with a kinematic rigidbody and its own bodies and effects.
            for (int i = 0; i < 10; i++)
            {
                var enemy = Obj("Enemy" + i, enemyDeadHolder).AddComponent<EnemyController>();
                enemy.transform.localPosition = new Vector3(0, -20, 0);
                enemy.gameObject.AddComponent<Rigidbody>().isKinematic = true;
                GameObject Body(string name)
                {
                    // Only the desert body starts visible and serves as the default body; the
                    // bodies for the other three sceneries start hidden.
                    var body = Obj(name, enemy.transform, name == "EnemyDesert");
                    body.AddComponent<Animator>();
                    return body;
                }
                enemy.enemyDesert = Body("EnemyDesert");
                enemy.enemyVigan = Body("EnemyVigan");
                enemy.enemyUrban = Body("EnemyUrban");
                enemy.enemyKubo = Body("EnemyKubo");
                enemy.body = enemy.enemyDesert;
                enemy.enemyDeadHolder = enemyDeadHolder;
                // The coin and blood holders start hidden, and each enemy has its own copies.
                enemy.coinParticle = Effect("CoinEffect", enemy.transform);
                enemy.bloodParticle = Effect("BloodEffect", enemy.transform);
                var impact = Obj("ImpactEffects", enemy.transform).AddComponent<ImpactParticleController>();
                var particles = new List<GameObject>();
                // There is one impact holder per element, named like FireImpact, which Show
                // reports together with the enemy's name.
                for (var e = SlashElement.Fire; e <= SlashElement.Storm; e++) particles.Add(Effect(e + "Impact", impact.transform));
                impact.impactElementParticles = particles.ToArray();
                enemy.impactParticleController = impact;
            }

            // This is the hero's slash set; the shop preview later gets a separate set from the
            // same helper.
            var slashes = Obj("Slashes", hero.transform).AddComponent<SlashParticleController>();
            slashes.slashParticleItems = SlashItems(slashes.transform);

            // The super effect starts hidden under the hero and is handed to PowerupController
            // further down.
            superEffect = Obj("SuperFire", hero.transform, false);
            superEffect.AddComponent<ParticleSystem>();
            superEffect.AddComponent<SpinningFireIncreaser>();

            // The sceneries, in the order desert, vigan, urban, kubo, and the rain.
            var environment = Obj("Environment", r).AddComponent<EnvironmentController>();
            environment.environments = new[] { Obj("Desert", world), Obj("Vigan", world), Obj("Urban", world), Obj("Kubo", world) };
            // Only the desert and vigan sceneries are given skyboxes here.
            environment.desertSkybox = new Material("DesertSkybox");
            environment.viganSkybox = new Material("ViganSkybox");
            // The rain and its sound both start off, and Show reports each of them.
            rain = Obj("Rain", world, false);
            rain.AddComponent<ParticleSystem>();
            environment.rain = rain;
            environment.rainAudio = Obj("RainAudio", world).AddComponent<AudioSource>();
            environment.rainAudio.enabled = false;

            // The camera rig: close-up at the start, zoomed out in play; two views.
            var touch = Obj("CameraRig", r).AddComponent<ScreenTouchController>();
            cameraRig = touch.transform;
            // The zoomed-out pose sits 10 up and 8 back, pitched 50 degrees down, which Show's
            // camera pitch reads as 50. The close-up pose sits 2 up and 3 back, pitched 10.
            touch.originalPosition = new Vector3(0, 10, -8);
            touch.originalRotation = Quaternion.Euler(50, 0, 0);
            touch.closeUpPosition = new Vector3(0, 2, -3);
            touch.closeUpRotation = new Vector3(10, 0, 0);
            touch.zoomOutDuration = 1;
            touch.maxTouchTimeCounter = 1;
            touch.touchTimeCounterSpeed = 0.25f;
            touch.isCrosswise = false;
            touch.shortHairPanday = shortHair;
            touch.longHairPanday = longHair;
            touch.presentHairPanday = presentHair;
            touch.currentSwordElongationController = longHair;
            // The rig itself is placed at the zoomed-out pose here, and Show prints this position
            // as the camera.
            cameraRig.localPosition = touch.originalPosition;
            normalCamera = Obj("NormalViewCamera", cameraRig);
            normalCamera.AddComponent<Camera>();
            normalCamera.tag = "MainCamera";
            // Both cameras carry the MainCamera tag, but only the normal one starts active.
            // Runner's Swipe switches to diagonals once the cross camera is active.
            crossCamera = Obj("CrossViewCamera", cameraRig, false);
            crossCamera.AddComponent<Camera>();
            crossCamera.tag = "MainCamera";

            var gameplay = Obj("Gameplay", r).AddComponent<GameplayManager>();
            // The events are created here because HUDController's Start adds a listener to
            // onChangeGameCoin, which would fail on a null event.
            gameplay.onChangeGameCoin = new UnityEvent();
            gameplay.onGameOver = new UnityEvent();
            gameplay.spawnPoints = spawnPoints.ToArray();
            gameplay.enemyParentHolder = enemyParentHolder;
            gameplay.enemyDeadHolder = enemyDeadHolder;
            gameplay.playerAttackRange = 2.5f;
            // The two sprites are named so that Show's ring report can tell "in range" apart from
            // "not in range".
            gameplay.inRangeSprite = new Sprite { name = "InRange" };
            gameplay.notInRangeSprite = new Sprite { name = "NotInRange" };
            gameplay.rangeSpriteRenderer = ringRenderer;
            gameplay.playerRangeSprite = ring.transform;
            gameplay.NormalViewCamera = normalCamera;
            gameplay.CrossViewCamera = crossCamera;
            gameplay.dropCoinChance = 30;

            // The first random spawn comes at once, because the timer starts at 0. After that, the
            // gap starts at 2 s and shrinks by 0.05 s per spawn, reaching its floor of 0.6 s after
            // about 28 spawns. Meanwhile the speed climbs by 0.05 from 1.5 and reaches its cap of
            // 4 after 50 spawns.
            var spawner = Obj("Spawner", r).AddComponent<EnemySpawner>();
            spawner.tutorialSpeed = 2;
            spawner.startInterval = 2;
            spawner.minimumInterval = 0.6f;
            spawner.intervalDecrease = 0.05f;
            spawner.startSpeed = 1.5f;
            spawner.maximumSpeed = 4;
            spawner.speedIncrease = 0.05f;

            // The screens.
            var canvas = Obj("Canvas", r).transform;

            var settings = Obj("Settings", canvas).AddComponent<SettingsController>();
            // The settings panel starts hidden; its two labels hold the text of the sound
            // switches.
            settingsPanel = Obj("SettingsPanel", settings.transform, false);
            settings.panel = settingsPanel;
            settings.sfxText = Label("SfxButton", settingsPanel.transform);
            settings.musicText = Label("MusicButton", settingsPanel.transform);

            var title = Obj("Title", canvas).AddComponent<TitlePanel>();
            // The title holder starts hidden, 400 above the canvas centre.
            titleHolder = title.holder = Obj("TitleHolder", title.transform, false);
            titleHolder.transform.localPosition = new Vector3(0, 400, 0);
            Label("TitleText", titleHolder.transform, "SLASH");
            title.tweenSpeed = 0.5f;
            title.hidePosition = 1500;
            title.settingsController = settings;
            var flameCamera = Obj("TitleFlameCamera", canvas, false);
            flameCamera.AddComponent<Camera>();
            // The flame camera starts off. The viewport is given the UI camera and two corners on
            // the title, (-300, 150) and (300, -150), which frame a 600 by 300 box around the
            // title text.
            var viewport = flameCamera.AddComponent<UIViewport>();
            // The canvas's own camera: orthographic, one canvas unit a screen pixel, centred on the canvas.
            viewport.sourceCamera = Obj("UICamera", canvas).AddComponent<Camera>();
            // For example, a screen 600 pixels high gives an orthographic size of 300.
            viewport.sourceCamera.orthographicSize = Screen.height / 2f;
            viewport.topLeft = Obj("FlameTopLeft", titleHolder.transform).transform;
            viewport.topLeft.localPosition = new Vector3(-300, 150, 0);
            viewport.bottomRight = Obj("FlameBottomRight", titleHolder.transform).transform;
            viewport.bottomRight.localPosition = new Vector3(300, -150, 0);
            title.TitleFlameCamera = flameCamera;

            var menu = Obj("Menu", canvas).AddComponent<MenuController>();
            // Of the holders Show checks, this is the only one built active.
            menuHolder = Obj("MenuHolder", menu.transform);
            Label("PlayButton", menuHolder.transform, "PLAY");
            Label("ShopButton", menuHolder.transform, "SHOP");
            menu.holder = menuHolder;
            // The red flames sit on the canvas, not on the menu, and start off; Show prints them
            // as the title flames.
            menu.redflames = Obj("RedFlames", canvas, false).AddComponent<ParticleSystem>();

            var hud = Obj("HUD", canvas).AddComponent<HUDController>();
            hudHolder = Obj("HUDHolder", hud.transform, false);
            hud.holder = hudHolder;
            hud.scoreText = Label("Score", hudHolder.transform);
            hud.coinText = Label("Coins", hudHolder.transform);
            var power = Obj("Powerup", canvas).AddComponent<PowerupController>();
            // The power bar lives inside the HUD holder, so it hides with the HUD, while its
            // controller sits on the canvas; the bar starts empty.
            power.powerBar = Picture("PowerBar", hudHolder.transform);
            power.powerBar.fillAmount = 0;
            power.killsToFill = 10;
            power.slamDuration = 1.5f;
            power.superEffect = superEffect;

            var gameOver = Obj("GameOver", canvas).AddComponent<GameOverController>();
            gameOverHolder = Obj("GameOverHolder", gameOver.transform, false);
            gameOver.holder = gameOverHolder;
            gameOver.scoreText = Label("RoundScore", gameOverHolder.transform);
            gameOver.bestScoreText = Label("BestScore", gameOverHolder.transform);
            gameOver.coinText = Label("RoundCoins", gameOverHolder.transform);
            // The flash is a child of GameOver, not of its holder, so FlashEffectShow can show it
            // while the game-over screen is still hidden.
            gameOver.flash = Picture("Flash", gameOver.transform, false);
            gameOver.flashDuration = 0.5f;

            var tutorial = Obj("Tutorial", canvas).AddComponent<TutorialManager>();
            // The hand and the SwipePrompt label start hidden. Each from and to pair below lies
            // 400 apart on one axis, and the down rotation is 180 about z, against 0 for up.
            tutorial.hand = Obj("Hand", tutorial.transform, false).transform;
            swipeText = tutorial.swipeText = Label("SwipePrompt", tutorial.transform, "", false);
            tutorial.speed = 0.8f;
            tutorial.swipeLeftFrom = new Vector2(200, 0);
            tutorial.swipeLeftTo = new Vector2(-200, 0);
            tutorial.swipeRightFrom = new Vector2(-200, 0);
            tutorial.swipeRightTo = new Vector2(200, 0);
            tutorial.swipeUpFrom = new Vector2(0, -200);
            tutorial.swipeUpTo = new Vector2(0, 200);
            tutorial.swipeDownFrom = new Vector2(0, 200);
            tutorial.swipeDownTo = new Vector2(0, -200);
            tutorial.upRotation = new Vector3(0, 0, 0);
            tutorial.downRotation = new Vector3(0, 0, 180);

            var shop = Obj("Shop", canvas).AddComponent<ShopController>();
            // The shop holder and its hero start hidden, and Show prints the shop hero only while
            // this holder is active.
            shopHolder = shop.ShopObject = Obj("ShopHolder", shop.transform, false);
            var s = shopHolder.transform;
            shop.panday = Obj("ShopPanday", s, false);
            var shopHero = shop.panday.AddComponent<ShopPandayAnimator>();
            shopHero.animator = shop.panday.AddComponent<Animator>();
            var preview = Obj("ShopSlashes", shop.panday.transform).AddComponent<SlashParticleShopController>();
            // This is a second, separate slash set under the shop hero; its parts show up in
            // Show's effect list as ShopSlashes/FireSlashPart and so on.
            preview.slashParticleItems = SlashItems(preview.transform);
            shop.portrait = Obj("Portrait", s, false);
            shop.SkillSlots = Obj("SkillSlots", s);
            Label("SlashSlot", shop.SkillSlots.transform, "SLASH");
            Label("SuperSlot", shop.SkillSlots.transform, "SUPER");
            shop.SlashShop = Obj("SlashShop", s, false);
            Label("SlashList", shop.SlashShop.transform, "SLASH EFFECTS");
            shop.SuperShop = Obj("SuperShop", s, false);
            Label("SuperList", shop.SuperShop.transform, "SUPERS");
            shop.AttackButton = Obj("AttackButton", s, false);
            shop.SlotLayouts = Obj("SlotLayouts", s, false);
            shop.DeathSlotLayout = Obj("DeathSlotLayout", s, false);
            // The how-to-play canvas hangs from the canvas rather than the shop holder, so its
            // visibility does not depend on the shop being open.
            tutorialCanvas = shop.TutorialCanvas = Obj("TutorialCanvas", canvas, false);
            Label("HowToPlay", tutorialCanvas.transform, "SWIPE TOWARDS AN ENEMY IN THE RING");
            shop.tweenSpeed = 0.3f;

            CreateLeaderboard(canvas);
        }

        void CreateLeaderboard(Transform canvas)
        {
            var fb = facebook = Obj("Leaderboard", canvas).AddComponent<FacebookShareController>();
            // The leaderboard holder starts hidden; the score list under it is the parent whose
            // rows Show walks.
            leaderboardHolder = fb.leaderboardHolder = Obj("LeaderboardHolder", fb.transform, false);
            var l = leaderboardHolder.transform;
            fb.BlackBG = Obj("BlackBG", canvas, false);
            fb.ScoreScrollList = Obj("ScoreList", l);
            scoreList = fb.ScoreScrollList.transform;
            fb.FriendScoreButtonImage = Picture("FriendsButton", l);
            fb.WorldwideScoreButtonImage = Picture("WorldwideButton", l);
            fb.LoadingIcon = Obj("LoadingIcon", l, false);
            notification = fb.txtNotification = Label("Notification", canvas, "", false);
            // The scene starts in the logged-out look: the log-in button is on, the log-out button
            // is off and the blank picture is the profile picture. So the first Show reports "log
            // in button" and "picture BlankUser".
            fb.LogInButton = Obj("LogInButton", canvas);
            fb.LogOutButton = Obj("LogOutButton", canvas, false);
            fb.BlankUserPic = new Sprite { name = "BlankUser" };
            fb.ProfilePic = Picture("ProfilePic", canvas);
            fb.ProfilePic.sprite = fb.BlankUserPic;
            username = fb.txtUsername = Label("Username", canvas);
            fb.FriendBeatenPopUp = Obj("FriendBeatenPopUp", canvas, false);
            fb.txtFriendBeaten = Label("FriendBeatenText", fb.FriendBeatenPopUp.transform);
            fb.FriendBeatenProfilePic = Picture("FriendBeatenPic", fb.FriendBeatenPopUp.transform);

            // The prefab of one row; the engine keeps prefabs out of the scene.
            var entry = new GameObject("ScoreEntry");
            // The row's Image colour is what Show checks to mark the player's own row.
            entry.AddComponent<Image>();
            // These are made with Obj rather than Label, so they stay out of texts. Show's Find
            // reads FriendRank, FriendName and FriendScore from each row in the score list.
            foreach (var name in new[] { "FriendFBID", "FriendRank", "FriendName", "FriendScore" })
                Obj(name, entry.transform).AddComponent<Text>();
            Picture("FriendAvatar", entry.transform);
            fb.ScoreEntry = entry;
        }
    }
}
