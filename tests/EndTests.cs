/*
 * Plays level 1 to its end through scripted host commands and checks the end panels. It covers a
 * loss with no tower built, wins whose stars and diamond reward follow the health left, the scenes
 * that Next, Restart and Exit load, and the achievement counters saved to PlayerPrefs. Each new
 * Game gets an empty save folder, so results carry over only between Play calls on one Game
 * object.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class EndTests
    {
        /// <summary>
        /// Game.Built plus a second crossbow on Spot3, then 62 seconds of play; the tests rely on
        /// this winning level 1 with three stars.
        /// </summary>
        const string TwoTowers = Game.Built + "tap Spot3;wait 0.1;click Slot1/Crossbow/Button;wait 62;";

        [Fact]
        public void AtZeroHealthTheGameOverPanelComesAndTimeStops()
        {
            // Started builds no tower, so 90 seconds lets health fall to 0; the second show two
            // seconds later must match the first, which proves time is stopped.
            string output = new Game().Play(Game.Started + "wait 90;show;wait 2;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("Canvas/InGameGui/Top/HealthBox/Health: 0", shows[0]);
            Assert.Contains("Canvas/GameOver/Panel/Text: Поражение", shows[0]);
            Assert.Equal(shows[0], shows[1]);
            Assert.Contains("sound: gameOverLose", output);
            // The offset 20 skips "sound: gameOverLose" (19 characters) and its newline, so the
            // next sound line must be the switch back to calm music.
            Assert.StartsWith("sound: switch levelMusic = calmMusic", output.Substring(output.IndexOf("sound: gameOverLose") + 20).Trim());
            Assert.DoesNotContain("Win/Panel", output);
        }

        [Fact]
        public void AWinGivesStarsByHealthAndDiamondsAndKeepsTheBestStars()
        {
            var game = new Game();
            string output = game.Play(TwoTowers + "show;click Win/Panel/Exit;wait 0.1;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("event: level1", output);
            Assert.Contains("ad: interstitial", output);
            Assert.Contains("sound: win", output);
            Assert.Contains("Canvas/Win/Panel/Stars: ***", shows[0]);
            Assert.Contains("Canvas/Win/Panel/Diamond: +30", shows[0]);
            Assert.Contains("Canvas/Levels/Level1/Unlocked/Stars: ***", shows[1]);
            Assert.Contains("Canvas/Levels/Level2/Unlocked: level 2", shows[1]);
            Assert.Contains("Canvas/Diamond: 30", shows[1]);
            // Same save folder, one crossbow on Spot2: this win gives one star and +10, yet the
            // saved Level1 stays 3 and the diamonds add up to 30 + 10 = 40.
            string worse = Game.Shows(game.Play(Game.Level1 + "wait 1.2;click Start;tap Spot2;wait 0.1;click Slot1/Crossbow/Button;wait 90;show"))[0];
            Assert.Contains("Canvas/Win/Panel/Stars: *\n", worse);
            Assert.Contains("Canvas/Win/Panel/Diamond: +10", worse);
            Assert.Contains("Level1=3", File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.txt")));
            Assert.Contains("Diamond=40", File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.txt")));
        }

        [Fact]
        public void HalfTheHealthOrMoreGivesTwoStars()
        {
            string show = Game.Shows(new Game().Play(Game.Started + "tap Spot1;wait 0.1;click Slot1/Crossbow/Button;wait 90;show"))[0];
            Assert.Contains("Canvas/Win/Panel/Stars: **\n", show);
            Assert.Contains("Canvas/Win/Panel/Diamond: +20", show);
        }

        [Fact]
        public void NextRestartAndExitLoadTheirScenesBehindTheLoadingPanel()
        {
            // The 0.03 second wait catches the loading panel before level 2 appears; level 2 shows
            // 3 waves against level 1's 2.
            string[] shows = Game.Shows(new Game().Play(TwoTowers + "click Win/Panel/Next;wait 0.03;show;wait 0.1;show;click Pause;click Menu;wait 0.1;show"));
            Assert.Contains("Canvas/Loading: Загрузка...", shows[0]);
            Assert.Contains("Canvas/InGameGui/Top/Waves/Total: 3", shows[1]);
            Assert.Contains("Canvas/Title: Защита башен", shows[2]);
            // Restart from the game-over panel reloads level 1 with health back at 100.
            string restarted = Game.Shows(new Game().Play(Game.Started + "wait 90;click GameOver/Panel/Restart;wait 0.1;show"))[0];
            Assert.Contains("Canvas/InGameGui/Top/HealthBox/Health: 100", restarted);
            Assert.Contains("Canvas/InGameGui/Top/Waves/Total: 2", restarted);
        }

        [Fact]
        public void AchievementCountersMoveWithBuildsUpgradesSellsSpellsAndUnlocks()
        {
            var game = new Game("Diamond=500");
            string output = game.Play(Game.Level1 + "click Cannon/Locked/Buy;click Crossbow/Unlock/Upgrade;click Crossbow/Unlock/Upgrade;click Crossbow/Unlock/Upgrade;" +
                Game.StartWithCrossbow + Game.BuildCrossbow + "wait 0.5;click Boost;tap Crossbow1(Clone);wait 0.3;click Upgrade;wait 0.5;tap Crossbow2(Clone);wait 0.3;click Sale;wait 0.5");
            string prefs = File.ReadAllText(Path.Combine(game.DataPath, "PlayerPrefs.txt"));
            // Contains matches substrings, so "countBuild=1" would also pass for a value such as
            // 10.
            foreach (string counter in new[] { "countBuild=1", "countUpgrade=1", "countSellTowers=1", "countSpells=1", "countTowersUnlock=1", "firstUpgrade=1", "countUpgradeTowers=1" })
                Assert.Contains(counter, prefs);
            Assert.Contains("log: FirstUnlock", output);
            Assert.Contains("log: FirstUpgradeMax", output);
        }
    }
}
