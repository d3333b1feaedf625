/*
 * Covers the loadout overlay that opens level 1 paused. Start works only once the first slot holds
 * a tower, and diamonds pay for unlocking towers, raising their level and opening slots. The
 * choice is written to SavedData.xml on Start and read back next time, and a tutorial leads the
 * first runs. Tests that spend diamonds seed the balance through the Game constructor.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class LoadoutTests
    {
        [Fact]
        public void StartLightsWithATowerChosenThenSavesHidesTheOverlayAndRunsTime()
        {
            var game = new Game();
            // Start with no tower chosen is refused by the host and does not shine. After the
            // crossbow card's 1.2 second move it shines, and after Start the overlay is gone and
            // time runs. A tap on Spot1 then opens the build menu with the crossbow at 70 and slot
            // 2 locked.
            string output = game.Play(Game.Level1 + "click Start;wait 0.1;show;click CrossbowIcon;wait 1.2;show;click Start;wait 2;show;tap Spot1;wait 0.1;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("host: Start takes no taps", output);
            Assert.DoesNotContain("Start/Shining", shows[0]);
            Assert.Contains("Canvas/Darcker/Start/Shining: ready", shows[1]);
            Assert.DoesNotContain("Darcker", shows[2]);
            Assert.Contains("Waves/Passed: 1", shows[2]);
            Assert.True(File.Exists(Path.Combine(game.DataPath, "SavedData.xml")));
            Assert.Contains("Canvas/UI/BuildMenu(Clone)/Slot1/Crossbow/Price: 70", shows[3]);
            Assert.Contains("Canvas/UI/BuildMenu(Clone)/Slot2/Lock: locked", shows[3]);
        }

        [Fact]
        public void StartIsRefusedWhileTheFirstSlotIsEmpty()
        {
            // The cannon is bought for 30, crossbow and cannon are chosen, then the crossbow is
            // clicked out again; Start still shows its shine, yet with slot 1 empty no wave
            // passes.
            string show = Game.Shows(new Game("Diamond=100").Play(Game.Level1 +
                "click Cannon/Locked/Buy;click CrossbowIcon;click CannonIcon;wait 1.2;click CrossbowIcon;wait 1.2;click Start;wait 2;show"))[0];
            Assert.Contains("Canvas/Darcker/Start/Shining: ready", show);
            Assert.Contains("Waves/Passed: 0", show);
        }

        [Fact]
        public void UnlockingPaysDiamondsAndAShortBalanceOffersAnAd()
        {
            // 40 diamonds: the cannon costs 30 and leaves 10, short of the laser's 50, so the
            // laser stays locked and the ad offer appears.
            string[] shows = Game.Shows(new Game("Diamond=40").Play(Game.Level1 +
                "click Cannon/Locked;wait 0.1;show;click Infos/Cannon/Buy;click Laser/Locked/Buy;wait 0.1;show"));
            Assert.Contains("Canvas/Darcker/Infos/Cannon/Price: 30", shows[0]);
            Assert.Contains("Canvas/Darcker/Towers/Cannon/Unlock/Name: Cannon", shows[1]);
            Assert.Contains("Canvas/Darcker/Diamond: 10", shows[1]);
            Assert.Contains("Canvas/Darcker/AdOffer/Panel/Count: 50 кристаллов", shows[1]);
            Assert.Contains("Canvas/Darcker/Towers/Laser/Locked/Price: 50", shows[1]);
        }

        [Fact]
        public void LevelsArePaidUpToMaxAndTheButtonHidesWhileShort()
        {
            // From 200: the first level costs 30 (170 left, next price 40), and the two further
            // levels up to MAX take 100 more, leaving 70.
            string[] shows = Game.Shows(new Game("Diamond=200").Play(Game.Level1 +
                "wait 0.1;click Crossbow/Unlock/Upgrade;wait 0.1;show;click Crossbow/Unlock/Upgrade;click Crossbow/Unlock/Upgrade;wait 0.1;show"));
            Assert.Contains("Canvas/Darcker/Towers/Crossbow/Unlock/Level: 2", shows[0]);
            Assert.Contains("Canvas/Darcker/Towers/Crossbow/Unlock/Upgrade/Price: 40", shows[0]);
            Assert.Contains("Canvas/Darcker/Diamond: 170", shows[0]);
            Assert.Contains("Canvas/Darcker/Towers/Crossbow/Unlock/Level: 4", shows[1]);
            Assert.Contains("Canvas/Darcker/Towers/Crossbow/Unlock/Max: MAX", shows[1]);
            Assert.Contains("Canvas/Darcker/Diamond: 70", shows[1]);
            // 20 diamonds are below the first level's 30, so the Upgrade button is not shown.
            string shortShow = Game.Shows(new Game("Diamond=20").Play(Game.Level1 + "wait 0.1;show"))[0];
            Assert.DoesNotContain("Crossbow/Unlock/Upgrade", shortShow);
        }

        [Fact]
        public void ATowerGoesIntoTheFirstFreeOpenSlotAndOut_AndSlotsOpenForDiamonds()
        {
            // A second click on the icon sends the crossbow back to its card list; Slot3 costs 50,
            // leaving 10 of 60.
            string[] shows = Game.Shows(new Game("Diamond=60").Play(Game.Level1 +
                "click CrossbowIcon;wait 1.2;show;click CrossbowIcon;wait 3;show;click Slot3;wait 0.1;show;click SlotInfo/Buy;wait 0.1;show"));
            Assert.Contains("Canvas/Darcker/Selected/Unlock/Name: Crossbow", shows[0]);
            Assert.Contains("Canvas/Darcker/Towers/Crossbow/Unlock/Name: Crossbow", shows[1]);
            Assert.Contains("Canvas/Darcker/SlotInfo/Price: 50", shows[2]);
            Assert.Contains("Canvas/Darcker/Slot3/Open: open", shows[3]);
            Assert.Contains("Canvas/Darcker/Diamond: 10", shows[3]);
        }

        [Fact]
        public void TheLoadoutIsSavedOnStartAndRestoredOnTheNextLevel()
        {
            var game = new Game("Diamond=200");
            // The first run buys the cannon and its level 2, opens Slot3, chooses both towers and
            // starts; the second run on the same folder must restore all of it.
            game.Play(Game.Level1 + "click Cannon/Locked/Buy;click Cannon/Unlock/Upgrade;click Slot3;click SlotInfo/Buy;" +
                "click CrossbowIcon;click CannonIcon;wait 1.2;click Start");
            Assert.Contains("<SelectedTower>", File.ReadAllText(Path.Combine(game.DataPath, "SavedData.xml")));
            string show = Game.Shows(game.Play(Game.Level1 + "wait 2;show"))[0];
            Assert.Contains("Canvas/Darcker/Selected/Unlock/Name: Crossbow", show);
            Assert.Contains("Canvas/Darcker/Selected/Unlock/Name: Cannon", show);
            Assert.Contains("Canvas/Darcker/Selected/Unlock/Level: 2", show);
            Assert.Contains("Canvas/Darcker/Slot3/Open: open", show);
        }

        [Fact]
        public void TheTutorialLeadsTheFirstRunAndShowsTheCannonOnTheSecond()
        {
            var game = new Game();
            // Each tutorial step gives way to the next on its click. Building on Spot1 ends the
            // arrow step and the spells hint follows, while a second run on the same save shows
            // the cannon step instead.
            string[] shows = Game.Shows(game.Play(Game.Level1 + "wait 1.6;show;click Tutorial/Crossbow;wait 0.1;show;click Tutorial/TypeTowers;wait 0.1;show;" +
                "click CrossbowIcon;wait 1.2;click Start;wait 0.1;show;tap Spot1;wait 5;show"));
            Assert.Contains("Canvas/Tutorial/Crossbow/Text: Выберите арбалет", shows[0]);
            Assert.Contains("Canvas/Tutorial/TypeTowers/Text", shows[1]);
            Assert.Contains("Canvas/Tutorial/StartGame/Text: Нажмите «Старт»", shows[2]);
            Assert.Contains("Canvas/Tutorial/Arrow/Text: Постройте башню здесь", shows[3]);
            Assert.DoesNotContain("Tutorial/StartGame", shows[3]);
            Assert.DoesNotContain("Tutorial/Arrow", shows[4]);
            Assert.Contains("Canvas/Tutorial/SpellsInfo/Text", shows[4]);
            string[] second = Game.Shows(game.Play(Game.Level1 + "wait 1.6;show;click Tutorial/Cannon;wait 0.1;show"));
            Assert.Contains("Canvas/Tutorial/Cannon/Text: Пушка открыта", second[0]);
            Assert.DoesNotContain("Tutorial/Cannon", second[1]);
        }
    }
}
