// The host's builder of the level scenes (build index 1 to 3), laid out as the editor would: the
// world (ground, path, build spots, base), the prefabs of enemies, towers, menus and effects, the
// controller with its managers, the pools, the waves, the HUD and spells, the end panels, the
// loadout overlay and the tutorial hints. The three levels differ in their waves.
using System;
using System.Collections.Generic;
using System.Linq;
using FSG.MeshAnimator;
using PathologicalGames;
using SmartLocalization.Editor;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// Builds one level scene in a single pass from Build(index), with every prefab parked under
    /// the inactive Prefabs holder and the live objects in the scene root or on the canvas.
    /// Catalog.Towers drives the tower menus, the four-level tower prefabs, the build menu's icons
    /// and the loadout entries, while Styles supplies each kind's combat stats. The order of calls
    /// matters: NewScene comes first, the menus come before the tower prefabs that point at them,
    /// SaveOnLoad exists before Loadout looks it up, and the Tutorial made by Loadout is handed to
    /// Hints. The index is stored on lvl and decides how many waves Waves builds.
    /// </summary>
    static class LevelScene
    {
        /// <summary>How each kind of tower fights: style, what it may target, damage, range.</summary>
        static readonly Dictionary<string, (Tower.TowerType style, Tower.TowerTypeAttack attack, int damage, float range)> Styles =
            new Dictionary<string, (Tower.TowerType, Tower.TowerTypeAttack, int, float)>
            {
                // Keyed by the same kind strings as Catalog.Towers, and TowerPrefab reads
                // Styles[kind] directly, so a kind missing here throws KeyNotFoundException. The
                // style decides which child objects TowerPrefab builds, and the range becomes
                // Tower.maxDist; for the hammer it also places the hammer and sizes its trigger.
                ["crossbow"] = (Tower.TowerType.Shoot, Tower.TowerTypeAttack.Both, 30, 9),
                ["acid"] = (Tower.TowerType.Shoot, Tower.TowerTypeAttack.Both, 35, 9),
                ["fire"] = (Tower.TowerType.Shoot, Tower.TowerTypeAttack.Walk, 20, 8),
                ["cannon"] = (Tower.TowerType.Shoot, Tower.TowerTypeAttack.Walk, 40, 9),
                ["rocket"] = (Tower.TowerType.Shoot, Tower.TowerTypeAttack.Both, 50, 11),
                ["laser"] = (Tower.TowerType.ShootLazer, Tower.TowerTypeAttack.Both, 35, 9),
                ["crystal"] = (Tower.TowerType.RarticleSystem, Tower.TowerTypeAttack.Both, 50, 8),
                ["tesla"] = (Tower.TowerType.LineRender, Tower.TowerTypeAttack.Both, 60, 8),
                ["gatling"] = (Tower.TowerType.MachineGun, Tower.TowerTypeAttack.Both, 60, 9),
                ["hammer"] = (Tower.TowerType.Hammer, Tower.TowerTypeAttack.Walk, 100, 6),
            };

        /// <summary>
        /// The route in order: Waypoint1..Waypoint5 are made from these points, waves spawn at the
        /// first, (-30,0,10), and the base sits on the last, (30,0,-10).
        /// </summary>
        static readonly Vector3[] PathPoints = { new Vector3(-30, 0, 10), new Vector3(-10, 0, 10), new Vector3(-10, 0, -10), new Vector3(20, 0, -10), new Vector3(30, 0, -10) };
        /// <summary>
        /// The four build spots in the scene; the first one is also the spot the tutorial's arrow
        /// hint points at.
        /// </summary>
        static readonly Vector3[] Spots = { new Vector3(-15, 0, 5), new Vector3(-5, 0, 5), new Vector3(-5, 0, -5), new Vector3(15, 0, -5) };

        /// <summary>
        /// The kind string must match an enum member's name exactly, case included, or Enum.Parse
        /// throws ArgumentException; it is used for the TowerType enums of TowerUpgrade,
        /// BuildButton, UpgradeBtn and Arrow, so "rocket" must be a member name there even though
        /// the display name is "Launcher".
        /// </summary>
        static T Parse<T>(string kind) { return (T)Enum.Parse(typeof(T), kind); }

        static AnimationClip[] MenuClips()
        {
            // A fresh pair is made on each call so every menu owns its own clips; the second clip
            // fires DestroyObj at 0.2, its full length.
            return new[] { new AnimationClip("BES_IN", 0.2f), new AnimationClip("OUT", 0.2f, false, ("DestroyObj", 0.2f)) };
        }

        public static void Build(int index)
        {
            // Must run first: it sets Build.Prefabs, and every later Go(..., Prefabs) would
            // otherwise receive the previous scene's holder or null.
            NewScene();
            Transform canvas = Go("Canvas", null, tag: "ConvasInGame").Add<Canvas>().transform;
            Go("Floating", canvas);
            Go("MovePosotion", canvas, 1100, 680, tag: "MovePosotion");
            // Starts hidden and is handed to lvl below as its loading object.
            GameObject loading = Label("Loading", canvas, active: false).gameObject;
            loading.Add<LocalizedText>(t => t.localizedKey = "loading");
            GameObject cam = Go("Main Camera", null, 0, 50, 0, tag: "MainCamera");
            cam.Add<Camera>(c => c.orthographicSize = 20);
            cam.Add<BitBenderGames.TouchInputController>();
            cam.Add<CameraMove>();
            cam.Add<Audio>();
            // Created before Loadout, which finds this instance with FindObjectOfType and gives it
            // the tower entries.
            Go("SaveOnLoad", null).Add<SaveOnLoad>();
            Catalog.Prices();
            // The level keeps its build index, the hidden loading label and a starting purse of
            // 200.
            Go("Level", null).Add<lvl>(l => { l.LevelIndex = index; l.loading = loading; l.money = 200; });

            // The world.
            Go("Ground", null, 0, -0.5f, 0).Add<BoxCollider>(b => b.size = new Vector3(80, 1, 50));
            PathManager path = Go("Path", null).Add<PathManager>();
            // Each waypoint becomes a child of the path, named from 1, so waypoints[i] is
            // PathPoints[i].
            path.waypoints = PathPoints.Select((p, i) => Go("Waypoint" + (i + 1), path.transform, p.x, p.y, p.z).transform).ToArray();
            Vector3 end = PathPoints.Last();
            // The base stands on the last waypoint, where the route ends.
            GameObject home = Go("Base", null, end.x, end.y, end.z);
            // The trigger box is 2 high with its centre raised by 1, so it runs from the ground up
            // to 2.
            home.Add<BoxCollider>(b => { b.size = new Vector3(3, 2, 3); b.center = new Vector3(0, 1, 0); b.isTrigger = true; });
            home.Add<MainTower>();
            GameObject tree = Go("Tree", null, 0, 0, 14);
            tree.Add<BoxCollider>(b => { b.size = new Vector3(2, 4, 2); b.center = new Vector3(0, 2, 0); });
            tree.Clips(new AnimationClip("Click", 0.5f));
            tree.Add<TapObject>();
            // A template spot under Prefabs at the origin, given to TowerManager as TriggerTower;
            // the four real spots are separate objects in the scene root.
            GameObject spot = BuildSpot(Prefabs, "TriggerTower", Vector3.zero);
            GameObject[] spots = Spots.Select((p, i) => BuildSpot(null, "Spot" + (i + 1), p)).ToArray();

            // The controller: its managers reach each other with GetComponent.
            GameObject controller = Go("GameController", null);
            // The money-on-kill label is itself a prefab under Prefabs, given to EnemyManager.
            controller.Add<EnemyManager>(e => e.MoneyKillObj = Label("MoneyKill", Prefabs).gameObject.Add<MoneyKill>().gameObject);
            // Menus are built before the prefabs because each tower prefab stores its kind's menu;
            // ToDictionary would throw on a repeated kind.
            var towerMenus = Catalog.Towers.ToDictionary(t => t.kind, t => TowerMenu(t.kind, t.name));
            // Each value holds the kind's four levels, with index 0 being the first level that the
            // build menu places.
            var towers = Catalog.Towers.ToDictionary(t => t.kind, t => TowerPrefabs(t.kind, t.name, towerMenus[t.kind]));
            controller.Add<TowerManager>(m =>
            {
                m.Projector = Go("Range", Prefabs).Add<Projector>().gameObject;
                m.ParticleUpgrade = Effect("UpgradeEffect", 1);
                m.TriggerTower = spot;
                // Five sprites, named upgrade1 to upgrade5.
                m.UpgradeNumberSprite = Enumerable.Range(1, 5).Select(n => new Sprite("upgrade" + n)).ToArray();
                m.ParticleBuff = Effect("BoostEffect", 0);
            });
            // Built after the tower prefabs, since every build button stores a level-one prefab
            // from this dictionary.
            controller.Add<TriggerTower>(t => { t.ConvasTower = BuildMenu(towers); t.ParticleBuild = Effect("BuildEffect", 1); });

            // The pools.
            foreach (string pool in new[] { "Enemy", "Tower", "Arrow" }) Go(pool, null).Add<SpawnPool>(p => p.poolName = pool);
            // The UI pool lives on the canvas, unlike the three pools in the scene root.
            GameObject uiPool = Go("UI", canvas);
            uiPool.Add<SpawnPool>(p => p.poolName = "UI");
            GameObject exitButton = Go("Button_exit", uiPool.transform);
            exitButton.Add<Image>();
            // Button_Exit is added inside the call and its ClickBtn becomes the button's only
            // listener.
            exitButton.Add<Button>().onClick.AddListener(exitButton.Add<Button_Exit>().ClickBtn);

            // Hud also builds the waves, because the wave markers sit on the canvas it lays out.
            Hud(canvas, index, path);
            EndPanels(canvas);
            // Loadout returns the Tutorial component it creates, which Hints then fills with its
            // hint objects.
            Tutorial tutorial = Loadout(canvas);
            Hints(canvas, tutorial, spots[0].transform);
        }

        static GameObject BuildSpot(Transform parent, string name, Vector3 p)
        {
            // Every spot, the template included, carries the TriggerTower tag.
            GameObject go = Go(name, parent, p.x, p.y, p.z, tag: "TriggerTower");
            // The 2x1x2 box has its centre raised by 0.5, so its bottom rests on the ground at
            // y=0.
            go.Add<BoxCollider>(b => { b.size = new Vector3(2, 1, 2); b.center = new Vector3(0, 0.5f, 0); });
            go.Add<MeshRenderer>();
            go.Add<TowerBuild>();
            return go;
        }

        /// <summary>
        /// Particle prefabs under Prefabs; a lifetime of 0 is passed for the meteor and boost
        /// effects.
        /// </summary>
        static GameObject Effect(string name, float lifetime)
        {
            return Go(name, Prefabs).Add<ParticleSystem>(p => p.lifetime = lifetime).gameObject;
        }

        static GameObject EnemyPrefab(string name, Enemy.EnemyType type, DeathEnemy.TypeEnemy death, float health, int money, int damage, float speed)
        {
            GameObject go = Go(name, Prefabs, tag: "Enemy");
            // Flying enemies get a Body raised to y=3 with the animated Model inside it, so a
            // Dragon's mesh floats three units above its collider; walkers animate on the root
            // itself.
            if (type == Enemy.EnemyType.Fly) Go("Model", Go("Body", go.transform, 0, 3, 0).transform).Add<MeshAnimator>();
            else go.Add<MeshAnimator>();
            go.Add<SphereCollider>(c => { c.radius = 0.6f; c.center = new Vector3(0, 0.6f, 0); });
            go.Add<splineMove>(m => m.speed = speed);
            go.Add<DeathEnemy>(d => d.type = death);
            Enemy enemy = go.Add<Enemy>(e => { e.type = type; e.health = health; e.MoneyKill = money; e.Damage = damage; });
            // The three debuff objects start hidden as children of the enemy.
            enemy.debuff.FireDebuff = Go("Fire", go.transform, active: false);
            enemy.debuff.PoisonDebuff = Go("Poison", go.transform, active: false);
            enemy.debuff.SpeedDebuff = Go("Slow", go.transform, active: false);
            return go;
        }

        /// <summary>A tower kind's four levels, each upgrading into the next.</summary>
        static GameObject[] TowerPrefabs(string kind, string name, GameObject menu)
        {
            // Four slots for MaxLevel 3: the levels numbered 0 to 3.
            var levels = new GameObject[Catalog.MaxLevel + 1];
            // Filled from the top level down so each level's next prefab already exists: level 3
            // gets null, level 2 gets levels[3], and so on down to level 0.
            for (int level = Catalog.MaxLevel; level >= 0; level--)
                levels[level] = TowerPrefab(kind, name, level, level < Catalog.MaxLevel ? levels[level + 1] : null, menu);
            return levels;
        }

        static GameObject TowerPrefab(string kind, string name, int level, GameObject next, GameObject menu)
        {
            var s = Styles[kind];
            // The level number is one-based in the name, so a crossbow yields Crossbow1 to
            // Crossbow4.
            GameObject go = Go(name + (level + 1), Prefabs, tag: "Tower");
            go.Add<BoxCollider>(b => { b.size = new Vector3(2, 3, 2); b.center = new Vector3(0, 1.5f, 0); });
            Tower tower = go.Add<Tower>(t =>
            {
                t.Damage = s.damage;
                t.maxDist = s.range;
                t.towerType = s.style;
                t.towerTypeAttack = s.attack;
                // Only crystal towers freeze, though every tower gets the same freeze time and
                // percentage.
                t.freezing.on = kind == "crystal";
                t.freezing.time = 2;
                t.freezing.speedInPrecent = 30;
            });
            go.Add<TowerUpgrade>(u =>
            {
                u.upgrades.ViewTower = next;
                // upgradeNumber runs from 0 to 3, and the top level's empty ViewTower marks the
                // end of the chain.
                u.upgradeNumber = level;
                u.UpgradeUI = menu;
                u.towerType = Parse<TowerUpgrade.TowerType>(kind);
                u.countUpgrade = Catalog.MaxLevel;
            });
            // A looping one-second clip firing Attack at 0.5 and AttackEnd at 0.9; it is made for
            // every style, but only the turret branch attaches it.
            var attack = new AnimationClip("attack", 1, true, ("Attack", 0.5f), ("AttackEnd", 0.9f));
            switch (s.style)
            {
                case Tower.TowerType.Shoot:
                case Tower.TowerType.ShootLazer:
                    // The turret sits 2 up; its Rotate child holds a single fire point one unit
                    // ahead.
                    GameObject turret = Go("Turret", go.transform, 0, 2, 0);
                    turret.Clips(attack);
                    turret.Add<Shoot>();
                    tower.Rotate = Go("Rotate", turret.transform);
                    tower.StartFire = new[] { Go("FirePoint", tower.Rotate.transform, 0, 0, 1).transform };
                    // Laser towers get a beam instead of a projectile, so only the plain shooters
                    // (crossbow, acid, fire, cannon, rocket) get an arrow prefab.
                    if (s.style == Tower.TowerType.ShootLazer) tower.Lazer = Beam("Lazer", go.transform);
                    else tower.arrow = ArrowPrefab(kind);
                    break;
                case Tower.TowerType.LineRender:
                    tower.LineRender = Beam("Beam", go.transform);
                    break;
                case Tower.TowerType.RarticleSystem:
                    tower.RarticleSystem = Go("Stream", go.transform, 0, 2, 0, active: false);
                    tower.RarticleSystem.Add<ParticleSystem>();
                    break;
                // The gatling uses a short 0.2 looping clip on the root, with no events, and fires
                // along a line renderer.
                case Tower.TowerType.MachineGun:
                    go.Clips(new AnimationClip("attack", 0.2f, true));
                    tower.Rotate = Go("Rotate", go.transform, 0, 2, 0);
                    tower.LineRender = Beam("Bullets", go.transform);
                    break;
                case Tower.TowerType.Hammer:
                    // The hammer rests 5 up and half the range ahead on z, 3 for a range of 6, so
                    // its trigger of radius 3 spans z from 0 to 6, matching the range.
                    tower.Hammer = Go("Hammer", Go("Pivot", go.transform).transform, 0, 5, s.range / 2);
                    // Strike and Lift at 0.5 and 0.9 are picked up by HammerSwing, moving the
                    // hammer between heights 1 and 5.
                    tower.Hammer.Clips(new AnimationClip("attack", 1, true, ("Strike", 0.5f), ("Particle", 0.5f), ("Lift", 0.9f)));
                    tower.Hammer.Add<HammerSwing>();
                    tower.Hammer.Add<SphereCollider>(c => { c.radius = s.range / 2; c.isTrigger = true; });
                    tower.Hammer.Add<HammerTrigger>(h => { h.particle = Effect("HammerEffect", 0.5f); h.point = tower.Hammer.transform; });
                    break;
            }
            return go;
        }

        static GameObject Beam(string name, Transform parent)
        {
            // Beams start hidden 2 up, with an End child that marks the far point.
            GameObject go = Go(name, parent, 0, 2, 0, active: false);
            go.Add<LineRenderer>();
            Go("End", go.transform);
            return go;
        }

        /// <summary>Arrows, burning arrows, and shells that burst with splash damage where they land.</summary>
        static GameObject ArrowPrefab(string kind)
        {
            GameObject go = Go(kind + "Arrow", Prefabs);
            Arrow arrow = go.Add<Arrow>(a =>
            {
                // All projectiles share speed 6 and damageRadius 20; only the fire kind sets the
                // fire flag.
                a.speed = 6;
                a.typeTower = Parse<TowerUpgrade.TowerType>(kind);
                a.fire = kind == "fire";
                a.damageRadius = 20;
            });
            // Only cannon and rocket shells carry a burst: a particle prefab with a radius-3
            // trigger and SphereDamage, set as onGroundParticle.
            if (kind == "cannon" || kind == "rocket")
            {
                GameObject burst = Effect(kind + "Burst", 0.5f);
                burst.Add<SphereCollider>(c => { c.radius = 3; c.isTrigger = true; });
                burst.Add<SphereDamage>();
                arrow.onGroundParticle = burst;
            }
            return go;
        }

        /// <summary>The build menu: a slot per chosen tower with its build button and price, or a lock.</summary>
        static GameObject BuildMenu(Dictionary<string, GameObject[]> towers)
        {
            GameObject go = Go("BuildMenu", Prefabs);
            go.Clips(MenuClips());
            BuildInEmptySpace menu = go.Add<BuildInEmptySpace>();
            // Type and Towers are the same array of four slots, at x -150, -50, 50 and 150.
            menu.Type = menu.Towers = Enumerable.Range(0, 4).Select(i => Go("Slot" + (i + 1), go.transform, -150 + 100 * i, 0)).ToArray();
            // Each slot gets a lock label plus a hidden icon for every catalog kind, so four slots
            // yield forty build buttons.
            foreach (GameObject slot in menu.Towers)
            {
                Label("Lock", slot.transform, "locked").gameObject.Add<Empty>();
                foreach (var t in Catalog.Towers)
                {
                    GameObject icon = Go(t.name, slot.transform, active: false);
                    icon.Add<Empty>();
                    Label("Price", icon.transform);
                    Go("Button", icon.transform).Add<Image>().gameObject.Add<BuildButton>(b =>
                    {
                        // Building always places the kind's first level; higher levels come only
                        // through ViewTower upgrades.
                        b.Tower = towers[t.kind][0];
                        b.towerType = Parse<BuildButton.TowerType>(t.kind);
                    });
                }
            }
            return go;
        }

        /// <summary>A built tower's menu: upgrade with its price, sell for 30% of it.</summary>
        static GameObject TowerMenu(string kind, string name)
        {
            GameObject go = Go(name + "Menu", Prefabs);
            go.Clips(MenuClips());
            go.Add<DestUpgrade>();
            TowerMenu menu = go.Add<TowerMenu>();
            // Upgrade sits 60 above the menu's centre and Sale 60 below it.
            menu.upgrade_btn = Go("Upgrade", go.transform, 0, 60);
            Go("Icon", menu.upgrade_btn.transform).Add<Image>();
            UpgradeBtn upgrade = menu.upgrade_btn.Add<UpgradeBtn>(u => { u.towerType = Parse<UpgradeBtn.TowerType>(kind); u.MaxUpgarde = new Sprite("max"); });
            upgrade.CanUpgrade = Go("CanUpgrade", upgrade.transform);
            upgrade.CanUpgrade.Add<Image>();
            // Index 0 is the price shown when an upgrade is possible, and index 1 the one under
            // the hidden CantUpgrade state.
            upgrade.texts[0] = Label("Price", upgrade.CanUpgrade.transform);
            upgrade.CantUpgrade = Go("CantUpgrade", upgrade.transform, active: false);
            Go("Icon", upgrade.CantUpgrade.transform).Add<Image>(i => i.sprite = new Sprite("locked"));
            upgrade.texts[1] = Label("Price", upgrade.CantUpgrade.transform);
            menu.Sale = Go("Sale", go.transform, 0, -60);
            menu.Sale.Add<Image>();
            DestroyTower sale = menu.Sale.Add<DestroyTower>(d => d.priceText = Label("Price", menu.Sale.transform));
            // The sell button's only listener is DestroyTower.Destroy, on the same object that
            // holds its price label.
            menu.Sale.Add<Button>().onClick.AddListener(sale.Destroy);
            return go;
        }

        static GameObject Marker(Transform parent, string name)
        {
            // Markers start hidden; each has a fill image and an arrow child.
            GameObject go = Go(name, parent, active: false);
            go.Add<Image>();
            Go("Fill", go.transform).Add<Image>();
            Go("Arrow", go.transform);
            go.Add<MarcerWave>();
            // The TapWaveStart is added inside the call; its wave is filled in later by Waves,
            // once the wave exists.
            go.Add<Button>().onClick.AddListener(go.Add<TapWaveStart>().Tap);
            return go;
        }

        /// <summary>The waves of a level: two in the first, three in the others.</summary>
        static void Waves(Transform markers, int index, PathManager path)
        {
            // Stats in order: health, money on kill, damage, speed; the catapult is the slowest
            // and toughest.
            GameObject orc = EnemyPrefab("Orc", Enemy.EnemyType.Walk, DeathEnemy.TypeEnemy.orc, 100, 10, 10, 4);
            GameObject dragon = EnemyPrefab("Dragon", Enemy.EnemyType.Fly, DeathEnemy.TypeEnemy.dragon, 80, 15, 15, 5);
            GameObject catapult = EnemyPrefab("Catapult", Enemy.EnemyType.Walk, DeathEnemy.TypeEnemy.catapult, 200, 25, 30, 2.5f);
            // The enemy order for waves one to three; only the first index+1 of them are used.
            var orders = new[] { new[] { orc, orc, dragon }, new[] { orc, catapult, dragon, orc }, new[] { catapult, dragon, orc, dragon } };
            Vector3 start = PathPoints[0];
            // All waves share one spawn point at the route's first waypoint.
            Transform spawn = Go("Spawn", null, start.x, start.y, start.z).transform;
            // The count is min(index+1, 3): level 1 gets 2 waves, and levels 2 and 3 both get 3,
            // since min(4, 3) is 3.
            for (int i = 0; i < Math.Min(index + 1, orders.Length); i++)
            {
                GameObject marker = Marker(markers, "Marker" + (i + 1));
                Wave wave = Go("Wave" + (i + 1), null).Add<Wave>(w =>
                {
                    w.waves.idWave = i + 1;
                    w.waves.OrderEnemy = orders[i];
                    // The first wave starts after 1, later ones after 40.
                    w.waves.startTime = i == 0 ? 1 : 40;
                    w.waves.TimeWave = 2;
                    // Two per enemy, matching TimeWave, so a three-enemy wave gives 6.
                    w.waves.timeAllWave = 2 * orders[i].Length;
                    w.pointResp = spawn;
                    w.Path = path;
                    w.EnemieMarcker = marker;
                });
                // Links the marker back to its wave, closing the loop started in Marker.
                marker.GetComponent<TapWaveStart>().wave = wave;
            }
            // Created after every Wave object has been built.
            Go("WaveManager", null).Add<WaveManager>();
        }

        /// <summary>
        /// Hands back the cooldown image and the hidden timer label so the caller can put them on
        /// its spell component.
        /// </summary>
        static GameObject Spell(Transform parent, string name, out Image image, out Text timer)
        {
            GameObject go = Go(name, parent);
            image = Go("Cooldown", go.transform).Add<Image>();
            timer = Label("Timer", go.transform, active: false);
            return go;
        }

        /// <summary>The in-game GUI: labels, gauges, spells and controls, and the wave markers.</summary>
        static void Hud(Transform canvas, int index, PathManager path)
        {
            // Top, Spells and Controls are Panels made active, each with a MoveUI, under this
            // MoveUIManager.
            Transform gui = Go("InGameGui", canvas).Add<MoveUIManager>().transform;
            Transform top = Panel("Top", gui, true).transform;
            top.gameObject.Clips(new AnimationClip("HIT", 0.3f));
            Label("Health", Go("HealthBox", top).transform, "", 100, 680).gameObject.Add<Health>();
            Label("Money", top, "", 300, 680).gameObject.Add<Money>();
            Transform bar = Go("Waves", top, 500, 680).transform;
            // The first text is the passed count and the second the total.
            bar.gameObject.Add<WavesBar>().waveText = new[] { Label("Passed", bar), Label("Total", bar) };
            bar.gameObject.Add<RadialBar>(r => { r.Ground = Go("Ground", bar).Add<Image>(); r.Arrow = (RectTransform)Go("Arrow", bar).transform; });

            Transform spells = Panel("Spells", gui, true).transform;
            GameObject meteor = Spell(spells, "Meteor", out Image image, out Text timer);
            // Add runs the setter at once, so the meteor stores this image and timer before the
            // out variables are reused for Slow and Boost.
            DamageArea area = meteor.Add<DamageArea>(d =>
            {
                d.DamageAreaPref = Effect("Meteor", 0);
                d.time = 3;
                d.timeRestart = 20;
                d.Damage = 100;
                d.Radius = 6;
                d.image = image;
                d.timer = timer;
                d.Normal = Label("Normal", meteor.transform, "meteor").gameObject;
                d.Pressed = Label("Pressed", meteor.transform, "aim", active: false).gameObject;
            });
            meteor.Add<Button>().onClick.AddListener(area.DamageAreaButton);
            // The aiming button sits at the canvas centre, hidden, and calls ClickOn when pressed.
            area.damageArea_btn = Button("Target", canvas, 640, 360, area.ClickOn);
            area.damageArea_btn.SetActive(false);
            GameObject slow = Spell(spells, "Slow", out image, out timer);
            EnemyLow low = slow.Add<EnemyLow>(e => { e.timeSpeed.Speed = 1; e.timeSpeed.time = 5; e.timeSpeed.timeRestart = 15; e.timeSpeed.image = image; e.timer = timer; });
            slow.Add<Button>().onClick.AddListener(low.TimeSpeedLow);
            GameObject boost = Spell(spells, "Boost", out image, out timer);
            TowerBoost towerBoost = boost.Add<TowerBoost>(b => { b.timeRate.RateBoost = 3; b.timeRate.time = 5; b.timeRate.timeRestart = 15; b.timeRate.image = image; b.timer = timer; });
            boost.Add<Button>().onClick.AddListener(towerBoost.TimeRateBoost);

            Transform controls = Panel("Controls", gui, true).transform;
            PauseBtn pause = controls.gameObject.Add<PauseBtn>();
            GameObject pauseMenu = Go("PauseMenu", canvas, active: false);
            Label("Text", pauseMenu.transform, "pause");
            // Listeners run in the order given: the pause call first, then the pause menu is
            // shown.
            Button("Pause", controls, 1220, 680, pause.onClickPause, () => pauseMenu.SetActive(true));
            Button("Resume", pauseMenu.transform, 640, 400, pause.onClickPlay, () => pauseMenu.SetActive(false));
            Button("SoundOff", pauseMenu.transform, 600, 300, pause.soundOff);
            Button("SoundOn", pauseMenu.transform, 680, 300, pause.soundOn);
            // Exit is added to the pause menu itself, and its ExitGame is bound to the button.
            Button("Menu", pauseMenu.transform, 640, 200, pauseMenu.Add<Exit>().ExitGame);
            Button("Speed", controls, 1160, 680, controls.gameObject.Add<BoostBtn>().Boost);
            // The markers get their own canvas object, outside the GUI panels.
            Waves(Go("Markers", canvas).transform, index, path);
        }

        static void EndButtons(Transform panel)
        {
            // The restart and exit components go on the panel itself, so each end panel owns its
            // own copies.
            Button("Restart", panel, 560, 200, panel.gameObject.Add<RestertScene>().RestartScene);
            Button("Exit", panel, 720, 200, panel.gameObject.Add<Exit>().ExitGame);
        }

        /// <summary>The game over and win panels, sliding in at the end.</summary>
        static void EndPanels(Transform canvas)
        {
            // Panel defaults to inactive, so both end panels start hidden under their
            // MoveUIManager.
            GameObject lose = Go("GameOver", canvas);
            lose.Add<MoveUIManager>();
            Transform losePanel = Panel("Panel", lose.transform).transform;
            Label("Text", losePanel).gameObject.Add<LocalizedText>(t => t.localizedKey = "defeat");
            EndButtons(losePanel);
            GameObject won = Go("Win", canvas);
            won.Add<MoveUIManager>();
            won.Add<StrasSave>();
            Transform winPanel = Panel("Panel", won.transform).transform;
            Label("Text", winPanel).gameObject.Add<LocalizedText>(t => t.localizedKey = "victory");
            won.Add<Win>(w =>
            {
                // Three hidden labels showing *, ** and ***, one for each star count.
                w.stars = Enumerable.Range(1, 3).Select(n => Label("Stars", winPanel, new string('*', n), active: false).gameObject).ToArray();
                w.Diamond = Label("Diamond", winPanel);
                // Diamond rewards 30, 20 and 10, in order.
                w.diamondPlus = new[] { 30, 20, 10 };
            });
            EndButtons(winPanel);
            // Only the win panel offers a next level.
            Button("Next", winPanel, 880, 200, winPanel.gameObject.Add<NextLevel>().NextLvl);
        }

        /// <summary>The loadout under the overlay: the towers to unlock, level up and pick into four
        /// slots, the slots to open, the offer of an ad, and Start.</summary>
        static Tutorial Loadout(Transform canvas)
        {
            // The dark overlay, tagged Darcker, holds the whole loadout.
            Transform dark = Go("Darcker", canvas, tag: "Darcker").transform;
            Label("Diamond", dark, "", 1100, 620).gameObject.Add<Diamond>();
            GameObject tutorial = Go("Tutorial", canvas);
            SelectedTower selected = Go("SelectedTower", null).Add<SelectedTower>();
            selected.Empty = Go("Selected", dark).transform;
            // Four places at x 400, 520, 640 and 760, all at y 150.
            selected.positions = Enumerable.Range(0, 4).Select(i => Go("Place" + (i + 1), dark, 400 + 120 * i, 150).transform).ToArray();
            // Four null entries, one per place, so the list is indexable before any tower is
            // picked.
            selected.TowersOnWorld = new List<TowerUI> { null, null, null, null };
            // Opening slot 3 costs 50 and slot 4 costs 100.
            selected.openBox.price = new[] { 50, 100 };
            selected.openBox.Info = Panel("SlotInfo", dark).GetComponent<MoveUI>();
            selected.openBox.InfoPrice = Label("Price", selected.openBox.Info.transform);
            Button("Buy", selected.openBox.Info.transform, 0, -40, selected.UnblockBox);
            // Only slots 3 and 4, indices 2 and 3, get buy buttons; their Open labels go to
            // Unlock[0] and Unlock[1].
            for (int slot = 2; slot < 4; slot++)
            {
                // The for variable is shared by every lambda made in the loop, so without this
                // copy both buttons would call UnblockBoxInfo(4).
                int index = slot;
                GameObject button = Button("Slot" + (slot + 1), dark, 400 + 120 * slot, 150, () => selected.UnblockBoxInfo(index));
                selected.openBox.Unlock[slot - 2] = Label("Open", button.transform, "open", active: false).gameObject;
            }
            GameObject ads = Go("AdOffer", dark, active: false);
            ads.Add<MoveUIManager>();
            Transform adPanel = Panel("Panel", ads.transform, true).transform;
            Text adCount = Label("Count", adPanel);
            Button("Watch", adPanel, 0, -40, adPanel.gameObject.Add<WatchAdForDiamonds>().Click);
            Transform infos = Go("Infos", dark).Add<MoveUIManager>().transform;
            Transform list = Go("Towers", dark, 0, 400).transform;
            var all = new List<TowerUI>();
            // Entries sit in a row at x = 100 + 110*i, so the tenth, Tesla, lands at 1090.
            for (int i = 0; i < Catalog.Towers.Length; i++)
            {
                string name = Catalog.Towers[i].name;
                GameObject go = Go(name, list, 100 + 110 * i, 0);
                // Only the Crossbow starts unlocked.
                TowerUI ui = go.Add<TowerUI>(t => { t.nameTower = name; t.unlockStart = name == "Crossbow"; });
                GameObject locked = Button("Locked", go.transform, 0, 0, ui.ClickLock);
                ui.lockedUI.price = Label("Price", locked.transform);
                ui.lockedUI.ShinigObj = Label("Shining", locked.transform, "can buy", active: false).gameObject;
                Button("Buy", locked.transform, 0, -40, ui.Onblock);
                GameObject unlock = Go("Unlock", go.transform, active: false);
                Button(name + "Icon", unlock.transform, 0, 0, ui.ClickTower);
                Label("Name", unlock.transform, name);
                ui.unlockUI.Lvl = Label("Level", unlock.transform);
                ui.unlockUI.Unlock = Button("Upgrade", unlock.transform, 0, -40, ui.ClickUpgrade);
                ui.unlockUI.priceUpgrade = Label("Price", ui.unlockUI.Unlock.transform);
                ui.unlockUI.Lock = Label("Max", unlock.transform, "MAX", active: false).gameObject;
                ui.unlockUI.MaxLevel = Catalog.MaxLevel;
                Button("Info", unlock.transform, 0, 40, ui.ClickUpgradeLock);
                ui.seeADS.ADS = ads.GetComponent<MoveUIManager>();
                ui.seeADS.diamondCount = adCount;
                // A hidden info panel per tower, with its own buy and upgrade buttons bound to the
                // same TowerUI handlers as the row.
                GameObject info = Panel(name, infos);
                ui.infoTowerUI.InfoTower = info.GetComponent<MoveUI>();
                ui.infoTowerUI.price = Label("Price", info.transform);
                Button("Buy", info.transform, 0, -40, ui.Onblock);
                Button("Upgrade", info.transform, 0, -80, ui.ClickUpgrade);
                all.Add(ui);
            }
            // Finds the SaveOnLoad made at the start of Build; without it this line throws
            // NullReferenceException.
            UnityEngine.Object.FindObjectOfType<SaveOnLoad>().towers = all.ToArray();
            GameObject start = Go("Start", dark, 1100, 100);
            start.Add<NonDrawingGraphic>();
            StartGame startGame = start.Add<StartGame>(s => s.Shining = Label("Shining", start.transform, "ready", active: false).gameObject);
            Tutorial hints = tutorial.Add<Tutorial>();
            // StartGame.OnClick runs before Tutorial.ClickStart, since the listeners fire in the
            // order they are added.
            start.Add<Button>().onClick.AddListener(startGame.OnClick);
            start.GetComponent<Button>().onClick.AddListener(hints.ClickStart);
            return hints;
        }

        static RectTransform Hint(Transform parent, string name, params UnityEngine.Events.UnityAction[] calls)
        {
            // Every hint is a hidden button at the same spot, 640,500.
            GameObject go = Button(name, parent, 640, 500, calls);
            go.SetActive(false);
            // The key is built from the name, so TypeTowers reads tutorial_typetowers.
            Go("Text", go.transform).Add<LocalizedText>(t => t.localizedKey = "tutorial_" + name.ToLower());
            return (RectTransform)go.transform;
        }

        /// <summary>The tutorial's hints, shown in turn on the first run; the cannon's on the second.</summary>
        static void Hints(Transform canvas, Tutorial tutorial, Transform firstSpot)
        {
            Transform parent = tutorial.transform;
            tutorial.Crossbow = Hint(parent, "Crossbow", tutorial.ClickCrossbow);
            tutorial.TypeTowers = Hint(parent, "TypeTowers", tutorial.ClickTypeTowers);
            // StartGame, Arrow and SpellsInfo get no click listener.
            tutorial.StartGame = Hint(parent, "StartGame");
            tutorial.Arrow = Hint(parent, "Arrow");
            // The arrow hint points at the first build spot.
            tutorial.Arrow.gameObject.Add<ArrowTutorial>(a => a.build = firstSpot);
            tutorial.SpellsInfo = Hint(parent, "SpellsInfo");
            tutorial.SpellsInfo.gameObject.Add<MoveUI>();
            tutorial.Cannon = Hint(parent, "Cannon", tutorial.ClickCannon);
        }
    }
}
