// The host's builder of the menu scene (build index 0), laid out as the editor would: the kept
// Sound and Achievements objects, the camera, the level tiles, the balance, the switches, the
// tower cards and the shops of towers and upgrades.
using System;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static class MenuScene
    {
        /// <summary>
        /// Builds the objects in an order that matters wherever one object is handed to another.
        /// Chosen and loading exist before the MenuGame that takes them, the menu exists before the
        /// Play button that calls it, and each MusicGame or Music exists before the buttons that
        /// use its fields.
        /// </summary>
        public static void Build()
        {
            NewScene();
            Go("Sound", null).Add<Sound>();
            Go("Achievements", null).Add<Achievements>();
            // The camera sits at 0, 20, 0 and carries the tag MainCamera, which is what
            // Camera.main matches on; the host's tap command and mouse-down raycasts reach the
            // world through Camera.main.
            GameObject cam = Go("Main Camera", null, 0, 20, 0, tag: "MainCamera");
            cam.Add<Camera>();
            cam.Add<CameraInit>();
            cam.Add<FrameRate>();
            cam.Add<LocalizationInit>();
            Go("SaveOnLoad", null).Add<SaveOnLoad>();
            Catalog.Prices();
            Transform canvas = Go("Canvas", null).Add<Canvas>().transform;
            // The top row of labels starts with empty text: the title at x 640, the stars at 900
            // and the diamonds at 1100, all at y 680. The title's text is left to LocalizedText
            // with the key menu_title.
            Label("Title", canvas, "", 640, 680).gameObject.Add<LocalizedText>(t => t.localizedKey = "menu_title");
            Label("Diamond", canvas, "", 1100, 680).gameObject.Add<Diamond>();
            Label("Stars", canvas, "", 900, 680).gameObject.Add<starPurse>();

            // Both start inactive and are only handed to the MenuGame below; MoveUIManager.IN on
            // the loading object activates it and slides in every MoveUI beneath it.
            GameObject chosen = Go("Choosen", canvas, active: false);
            GameObject loading = Go("Loading", canvas, active: false);
            loading.Add<MoveUIManager>();
            Label("Text", Panel("Panel", loading.transform).transform).gameObject.Add<LocalizedText>(t => t.localizedKey = "loading");
            // Needs chosen and loading made first, since the setup copies them into the menu's
            // fields.
            MenuGame menu = Go("Menu", canvas).Add<MenuGame>(m => { m.loading = loading; m.Choosen = chosen; });
            // The level tiles come after the menu, so that their Starts run after its Start.
            Transform levels = Go("Levels", canvas).transform;
            // Tiles 1 to 3 go to x 300, 600 and 900 at y 360, as LevelTile multiplies the index by
            // 300.
            for (int i = 1; i <= 3; i++) LevelTile(levels, i);
            Button("Play", canvas, 640, 100, menu.ClickLevel);
            // Transform.Find looks up the direct child named Play, so this works only because the
            // button above was given that name.
            Label("Text", canvas.Find("Play")).gameObject.Add<LocalizedText>(t => t.localizedKey = "play");

            MusicGame music = Go("Music", canvas, 60, 660).Add<MusicGame>();
            // The lambda reads music.musicOff when the button is clicked, not now, so it sees the
            // object this same line assigns; the overlay calls MusicOn and hides itself.
            music.musicOff = Button("MusicOff", music.transform, 0, 0, music.MusicOn, () => music.musicOff.SetActive(false));
            Label("Text", music.musicOff.transform, "music off");
            // The overlay starts hidden; the Switch button at the same spot calls MusicOff and
            // shows the overlay again on top of it.
            music.musicOff.SetActive(false);
            Button("Switch", music.transform, 0, 0, music.MusicOff, () => music.musicOff.SetActive(true));
            GameObject sound = Go("Sound", canvas, 120, 660);
            // Mirrors the music toggle, with a Music overlay and SoundChange's soundOn and
            // soundOff in place of MusicGame's methods.
            Music soundOverlay = sound.Add<Music>();
            SoundChange soundChange = sound.Add<SoundChange>();
            // As with music, the lambda reads soundOverlay.off at click time, after this line has
            // assigned it.
            soundOverlay.off = Button("SoundOff", sound.transform, 0, 0, () => soundOverlay.off.SetActive(false), soundChange.soundOn);
            Label("Text", soundOverlay.off.transform, "sound off");
            soundOverlay.off.SetActive(false);
            // Music and Sound each have a child named Switch, so a host command needs Sound/Switch
            // or Music/Switch to pick one; a bare Switch matches whichever the search meets first.
            Button("Switch", sound.transform, 0, 0, () => soundOverlay.off.SetActive(true), soundChange.soundOff);
            WatchAdForDiamonds ad = Go("Ads", canvas).Add<WatchAdForDiamonds>();
            Button("WatchAd", canvas, 1100, 620, ad.Click);
            Exit exit = Go("ExitGame", canvas).Add<Exit>();
            Button("Exit", canvas, 1220, 680, exit.ExitGameMenu);
            // ExitAd sits one row below Exit, at 1220, 620, and calls OnExit on the same
            // WatchAdForDiamonds whose Click the WatchAd button uses.
            Button("ExitAd", canvas, 1220, 620, ad.OnExit);
            Go("Cloud", canvas, 200, 500).Add<FollowAnimationCurve>(f => f.offset = new Vector3(100, 0, 0));

            Cards(canvas);
            Shops(canvas);
        }

        /// <summary>
        /// Builds one tile named Level plus its index, for example Level2 at x 600, y 360. Its
        /// Locked label starts hidden, and its Unlocked label shows, here with the text level 2.
        /// </summary>
        static void LevelTile(Transform parent, int index)
        {
            GameObject tile = Go("Level" + index, parent, 300 * index, 360);
            Label("Locked", tile.transform, "locked", active: false);
            GameObject unlocked = Label("Unlocked", tile.transform, "level " + index).gameObject;
            SelectLevel select = unlocked.Add<SelectLevel>(s => s.index = index);
            select.star = new GameObject[3];
            // Three hidden star labels reading *, ** and ***, since s + 1 stars are drawn for s
            // from 0 to 2; SelectLevel receives them in that order in star.
            for (int s = 0; s < 3; s++) select.star[s] = Label("Stars", unlocked.transform, new string('*', s + 1), active: false).gameObject;
            select.Chosen = Label("Chosen", unlocked.transform, "chosen", active: false).gameObject;
            // The button sits on the Unlocked label, not on the tile, so its path is, for example,
            // Canvas/Levels/Level1/Unlocked.
            unlocked.Add<Button>().onClick.AddListener(select.Select);
            tile.Add<level>();
        }

        /// <summary>The tower cards with their info panels, and the four slots they are picked into.</summary>
        static void Cards(Transform canvas)
        {
            Transform cards = Go("Cards", canvas, 0, 200).transform;
            TowersSlelect select = Go("TowersSelect", canvas).Add<TowersSlelect>();
            select.Empty = Go("Flying", canvas).transform;
            // Four slots at x 100, 220, 340 and 460, y 300; select.OnBox must already have room
            // for four entries, since it is written by index 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                Transform slot = Go("Slot" + (i + 1), cards, 100 + 120 * i, 300).transform;
                // Slots 1 and 2 are open from the start: an active Box with mayChoise set and no
                // TowerSlot. Slots 3 and 4 hide their Box as TowerSlot.Unlock behind an Open
                // button that calls towerSlot.Unlocked.
                if (i < 2)
                {
                    select.OnBox[i] = Go("Box", slot).Add<OnBoxTower>(b => b.mayChoise = true);
                    continue;
                }
                TowerSlot towerSlot = slot.gameObject.Add<TowerSlot>();
                towerSlot.Unlock = Go("Box", slot, active: false);
                select.OnBox[i] = towerSlot.Unlock.Add<OnBoxTower>();
                Button("Open", slot, 0, 0, towerSlot.Unlocked);
            }
            Transform info = Go("Info", canvas, 640, 400).transform;
            for (int i = 0; i < Catalog.Towers.Length; i++)
            {
                string name = Catalog.Towers[i].name;
                // Each card has a home under Cards at x 100 times its index (0, 100, 200 and so
                // on), and the card button under that home carries the tower's name.
                GameObject home = Go(name + "Home", cards, 100 * i, 0);
                // Made without actions, because ChoiceTower is added to the card only on the next
                // line; its OnClick is wired after that.
                GameObject card = Button(name, home.transform, 0, 0);
                ChoiceTower choice = card.Add<ChoiceTower>(c => { c.nameTower = name; c.index = i; });
                card.GetComponent<Button>().onClick.AddListener(choice.OnClick);
                Label("Price", card.transform);
                GameObject panel = Panel(name, info);
                // The info panel under Info shares the tower's name, and ChoiceTower reaches that
                // panel only through this MoveUI.
                choice.InfoTower = panel.GetComponent<MoveUI>();
                // The key is the lowercased tower name after info_, so a tower named Cannon gets
                // info_cannon.
                Label("Text", panel.transform).gameObject.Add<LocalizedText>(t => t.localizedKey = "info_" + name.ToLower());
                Button("Select", panel.transform, 0, -100, choice.ClickSelect);
            }
        }

        /// <summary>A shop row per tower: its unlock for diamonds and its chain of upgrade steps.</summary>
        static void Shops(Transform canvas)
        {
            Transform shops = Go("Shop", canvas, 0, 600).transform;
            foreach (var t in Catalog.Towers)
            {
                // One row per tower, named after the tower, under Shop at 0, 600.
                Transform row = Go(t.name, shops).transform;
                GameObject buy = Go("Buy", row);
                Label("Price", buy.transform);
                UnlockTower unlock = buy.Add<UnlockTower>(u => u.nameTower = t.name);
                buy.Add<Button>().onClick.AddListener(unlock.OnClick);
                Label("Unlock", row, "unlocked", active: false);
                GameObject box = Go("Upgrades", row);
                // Enum.Parse is case-sensitive and throws if kind names no member, so every
                // tower's kind must match a member of both UpgradeOnBox.TowerType and
                // PriceUI.TowerType.
                UpgradeOnBox upgrades = box.Add<UpgradeOnBox>(u => u.towerType = (UpgradeOnBox.TowerType)Enum.Parse(typeof(UpgradeOnBox.TowerType), t.kind));
                // One step per level up to Catalog.MaxLevel. With MaxLevel 3, only Step1 starts
                // with CanBuy showing, while Step2 and Step3 show their Locked object instead.
                for (int s = 0; s < Catalog.MaxLevel; s++)
                {
                    GameObject step = Go("Step" + (s + 1), box.transform);
                    BuyUpgrade buyUpgrade = step.Add<BuyUpgrade>();
                    // The object named Locked goes into the field named Unlocked; it is active on
                    // every step but the first.
                    buyUpgrade.Unlocked = Go("Locked", step.transform, active: s > 0);
                    buyUpgrade.CanBuy = Button("CanBuy", step.transform, 0, 0, buyUpgrade.onClick);
                    buyUpgrade.CanBuy.SetActive(s == 0);
                    // Copy of s: a for loop has one variable for the whole loop, so a lambda that
                    // ran after the loop would read MaxLevel instead of this step's index.
                    int index = s;
                    Label("Price", buyUpgrade.CanBuy.transform).gameObject.Add<PriceUI>(p =>
                    {
                        p.towerType = (PriceUI.TowerType)Enum.Parse(typeof(PriceUI.TowerType), t.kind);
                        p.type = PriceUI.Type.priceUpgradeUnlock;
                        p.index = index;
                    });
                    buyUpgrade.bought = Label("Bought", step.transform, "bought", active: false).gameObject;
                    // Steps are added in order, so a step's place in upgrades equals its s.
                    upgrades.upgrades.Add(step);
                }
            }
        }
    }
}
