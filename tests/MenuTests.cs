/*
 * Exercises the main menu: levels opened by saved stars or by GODMODE, the star and diamond
 * totals, ads, the music and sound switches, Russian labels and screen scaling. It also covers the
 * tower cards and slots, and the shop with its upgrade steps. Saved values come in through the
 * Game constructor, with ";" between entries, and each check reads the printed shows.
 */
using System.Text.RegularExpressions;
using SmartLocalization;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void StarsOnALevelOpenTheNextAndPlayLoadsThePickedLevel()
        {
            // Two saved stars on level 1 open level 2 but not level 3. Play then marks the level
            // chosen and shows loading, and 0.1 seconds later the level's overlay is up.
            string[] shows = Game.Shows(new Game("Level1=2").Play("show;click Level2/Unlocked;click Play;show;wait 0.1;show"));
            Assert.Contains("Canvas/Levels/Level1/Unlocked/Stars: **", shows[0]);
            Assert.Contains("Canvas/Levels/Level2/Unlocked: level 2", shows[0]);
            Assert.Contains("Canvas/Levels/Level3/Locked: locked", shows[0]);
            Assert.DoesNotContain("Level3/Unlocked", shows[0]);
            Assert.Contains("Canvas/Levels/Level2/Unlocked/Chosen: chosen", shows[1]);
            Assert.Contains("Canvas/Loading/Panel/Text", shows[1]);
            Assert.Contains("Canvas/Darcker/Diamond", shows[2]);
        }

        [Fact]
        public void PlayWithNoLevelPickedStaysInTheMenu()
        {
            // No level is picked, so Play loads nothing and the menu stays.
            string[] shows = Game.Shows(new Game().Play("click Play;wait 0.1;show"));
            Assert.Contains("Canvas/Levels/Level2/Locked: locked", shows[0]);
            Assert.DoesNotContain("Loading", shows[0]);
        }

        [Fact]
        public void GodModeOpensEveryLevel()
        {
            string show = Game.Shows(new Game().Play("show", god: true))[0];
            Assert.Contains("Canvas/Levels/Level3/Unlocked: level 3", show);
        }

        [Fact]
        public void StarTotalAddsTheSavedStarsOfTheLevels()
        {
            // 3 + 1 saved stars over a possible 9 for the three levels.
            Assert.Contains("Canvas/Stars: 4/9", new Game("Level1=3;Level2=1").Play("show"));
        }

        [Fact]
        public void DiamondLabelShowsTheBalanceAndGodModeSets9999()
        {
            Assert.Contains("Canvas/Diamond: 42", new Game("Diamond=42").Play("show"));
            // With GODMODE set the label reads 9999 whatever the saved balance.
            Assert.Contains("Canvas/Diamond: 9999", new Game("Diamond=42").Play("show", god: true));
        }

        [Fact]
        public void AWatchedAdGivesTwoDiamonds()
        {
            // 5 + 2 = 7 after the rewarded ad.
            string output = new Game("Diamond=5").Play("click WatchAd;wait 0.1;show");
            Assert.Contains("ad: rewarded", output);
            Assert.Contains("Canvas/Diamond: 7", output);
        }

        [Fact]
        public void ExitShowsTheBeforeExitAdAndEndsTheProgram()
        {
            // Exit ends the process before the show runs, so no show output is printed.
            string output = new Game().Play("click Exit;show");
            Assert.Contains("ad: before exit", output);
            Assert.Empty(Game.Shows(output));
            Assert.Contains("ad: before exit", new Game().Play("click ExitAd"));
        }

        [Fact]
        public void MusicAndSoundSwitchesShowTheirOffOverlayAgainAtStart()
        {
            // With music switched off the level music switch names no track. Back in the menu both
            // off overlays show again, and clicking them clears them.
            string output = new Game().Play("click Music/Switch;click Sound/Switch;" + Game.Level1 + "click Pause;click Menu;wait 0.1;show;click MusicOff;click Sound/SoundOff;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("sound: switch levelMusic = \n", output);
            Assert.Contains("Canvas/Music/MusicOff/Text: music off", shows[0]);
            Assert.Contains("Canvas/Sound/SoundOff/Text: sound off", shows[0]);
            Assert.DoesNotContain("music off", shows[1]);
            Assert.DoesNotContain("sound off", shows[1]);
            Assert.DoesNotContain("error", output);
            // Everything printed before the last show must end with the switch back to menu music.
            Assert.EndsWith("sound: switch levelMusic = menuMusic", output.Substring(0, output.LastIndexOf("-- show")).Trim());
            // The menu loaded again keeps its one music stream.
            Assert.Single(Regex.Matches(output, "sound: levelMusic\n"));
        }

        [Fact]
        public void LabelsShowTheRussianTextOfTheirKeys()
        {
            string show = Game.Shows(new Game().Play("show"))[0];
            Assert.Contains("Canvas/Title: Защита башен", show);
            Assert.Contains("Canvas/Play/Text: Играть", show);
            // SmartLocalization runs in the test process too: after switching to ru, the key
            // loading gives the same text as the in-game loading label.
            LanguageManager.Instance.ChangeLanguage("ru");
            Assert.Equal("Загрузка...", "loading".Localize());
        }

        [Fact]
        public void ALargeScreenIsScaledTo1280Wide()
        {
            // Even an empty script prints the scaled screen size.
            Assert.Contains("log: 1280x720", new Game().Play(""));
        }

        [Fact]
        public void ACardShowsItsInfoFliesIntoTheFirstFreeOpenSlotAndBack_AndAClosedSlotTakesNoneUntilOpened()
        {
            // Cannon and Acid fill slots 1 and 2. Laser finds no free open slot and stays home
            // until Slot3 is opened, and clicking the selected Cannon sends it home.
            string[] shows = Game.Shows(new Game().Play("show;click Cannon;wait 0.1;show;click Info/Cannon/Select;click Acid;click Info/Acid/Select;click Laser;click Info/Laser/Select;wait 3;show;" +
                "click Slot3/Open;click Laser;click Info/Laser/Select;click Cannon;wait 3;show"));
            Assert.DoesNotContain("Box", shows[0]);
            Assert.Contains("Canvas/Info/Cannon/Text: Пушка: бьёт по площади", shows[1]);
            Assert.Contains("Canvas/Cards/Slot1/Box/Cannon/Price: 100", shows[2]);
            Assert.Contains("Canvas/Cards/Slot2/Box/Acid/Price: 80", shows[2]);
            Assert.Contains("Canvas/Cards/LaserHome/Laser/Price: 120", shows[2]);
            Assert.Contains("Canvas/Cards/Slot3/Box/Laser/Price: 120", shows[3]);
            Assert.Contains("Canvas/Cards/CannonHome/Cannon/Price: 100", shows[3]);
        }

        [Fact]
        public void BuyingATowerTakesItsPriceOnlyWhenTheBalanceCoversIt()
        {
            // The crossbow takes 20 of 25; the cannon is not bought with 5 left.
            string show = Game.Shows(new Game("Diamond=25").Play("click Shop/Crossbow/Buy;click Shop/Cannon/Buy;wait 0.1;show"))[0];
            Assert.Contains("Canvas/Diamond: 5", show);
            Assert.Contains("Canvas/Shop/Crossbow/Unlock: unlocked", show);
            Assert.DoesNotContain("Canvas/Shop/Cannon/Unlock", show);
        }

        [Fact]
        public void AnUpgradeStepIsPaidMarkedBoughtAndOpensTheNext()
        {
            // Step1 costs 30 (100 down to 70) and opens Step2 at 40.
            string show = Game.Shows(new Game("Diamond=100").Play("click Shop/Crossbow/Upgrades/Step1/CanBuy;wait 0.1;show"))[0];
            Assert.Contains("Canvas/Diamond: 70", show);
            Assert.Contains("Canvas/Shop/Crossbow/Upgrades/Step1/Bought: bought", show);
            Assert.Contains("Canvas/Shop/Crossbow/Upgrades/Step2/CanBuy/Price: 40", show);
        }

        [Fact]
        public void AShortBalanceBuysNoStepAndTheLastStepOpensNone()
        {
            // Tesla's Step1 leaves 10, too little for Step2.
            string show = Game.Shows(new Game("Diamond=100").Play(
                "click Shop/Tesla/Upgrades/Step1/CanBuy;wait 0.1;click Shop/Tesla/Upgrades/Step2/CanBuy;wait 0.1;show"))[0];
            Assert.Contains("Canvas/Diamond: 10", show);
            Assert.DoesNotContain("Tesla/Upgrades/Step2/Bought", show);
            // Crossbow steps of 30 + 40 + 60 take 200 down to 70; buying the last step opens no
            // further step and prints no error.
            string output = new Game("Diamond=200").Play("click Shop/Crossbow/Upgrades/Step1/CanBuy;wait 0.1;" +
                "click Shop/Crossbow/Upgrades/Step2/CanBuy;wait 0.1;click Shop/Crossbow/Upgrades/Step3/CanBuy;wait 0.1;show");
            Assert.Contains("Canvas/Shop/Crossbow/Upgrades/Step3/Bought: bought", output);
            Assert.Contains("Canvas/Diamond: 70", output);
            Assert.DoesNotContain("error", output);
        }
    }
}
