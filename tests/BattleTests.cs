/*
 * Plays whole levels through Game scripts of semicolon-separated commands (wait seconds, show,
 * click and tap a named object) and checks the text each run prints: sound and log lines, and at
 * every show a listing of enemies and towers with their positions and of the interface texts.
 * Game.Shows cuts that text into one string per show command, in order, so shows[i] is the state
 * at the i-th show. Some runs hand Game a key=value list such as Diamond=500 or Level1=1, and
 * Game.Started, Game.Built and Game.BuiltWith give ready-made opening scripts. Positions are
 * matched as text, so an enemy is found by its clone name and its "(x, y, z)" with one decimal.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class BattleTests
    {
        [Fact]
        public void WavesComeInOrderWithTheirMarkerAndSpawnAlongThePath()
        {
            // The shows fall 0.5, 14.5 and 18.5 s after the opening: before any wave, in the first
            // wave while only Orcs walk, and after Dragons join.
            string output = new Game().Play(Game.Started + "wait 0.5;show;wait 14;show;wait 4;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("Waves/Passed: 0", shows[0]);
            Assert.Contains("Waves/Passed: 1", shows[1]);
            Assert.Contains("enemy Enemy/Orc(Clone)", shows[1]);
            Assert.DoesNotContain("Dragon", shows[1]);
            Assert.Contains("enemy Enemy/Dragon(Clone)", shows[2]);
            Assert.Contains("sound: switch levelMusic = fightMusic", output);
            Assert.DoesNotContain("error", output);
        }

        [Fact]
        public void AWaveEndsOnlyWhenItsEnemiesAreGoneAndTheNextStartsAtOnceAndOnlyOnce()
        {
            string[] shows = Game.Shows(new Game().Play(Game.Started + "wait 30;show;wait 6;show"));
            Assert.Contains("Waves/Passed: 1", shows[0]);
            Assert.Contains("enemy Enemy/Dragon(Clone)", shows[0]);
            Assert.Contains("Waves/Passed: 2", shows[1]);
            // The second run starts early by clicking Marker1 at 1.5 s and after 70 s more finds
            // all three waves passed and the win panel up.
            string cleared = Game.Shows(new Game("Level1=1;Diamond=500").Play(Game.BuiltWith("Launcher", 2) + "wait 1.5;click Marker1;wait 70;show"))[0];
            Assert.Contains("Waves/Passed: 3", cleared);
            Assert.Contains("Canvas/Win/Panel/Stars", cleared);
        }

        [Theory]
        [InlineData("Cannon", "core", "orcDeath")]
        [InlineData("Launcher", "rocket", "dragonDeath")]
        [InlineData("Laser", "laserShoot", "orcDeath")]
        [InlineData("Tesla", "teslaShootOn", "dragonDeath")]
        public void EachTowerFiresInItsStyleAndKills(string tower, string shot, string death)
        {
            // Each row names a tower, the sound of its shot and a death sound that must occur
            // within 30 s of building it.
            string output = new Game("Diamond=500").Play(Game.BuiltWith(tower) + "wait 30");
            Assert.Contains("sound: " + shot, output);
            Assert.Contains("sound: " + death, output);
        }

        [Fact]
        public void TheHammerTakesOnlyWalkersAndStrikesAgainAndAgain()
        {
            string output = new Game("Level1=1;Diamond=500").Play(Game.BuiltWith("Hammer", 2) + "wait 25;show;wait 35;show");
            string[] shows = Game.Shows(output);
            // first is everything printed before the first show, that is the first 25 s.
            string first = output.Substring(0, output.IndexOf("-- show"));
            Assert.Contains("sound: hammer", first);
            Assert.Contains("sound: orcDeath", first);
            Assert.DoesNotContain("dragonDeath", first);
            Assert.Contains("enemy Enemy/Dragon(Clone)", shows[0]);
            // The 200-health catapult dies of two strikes of 100 and pays its 25.
            Assert.Contains("Canvas/InGameGui/Top/Money: 165", shows[1]);
        }

        [Fact]
        public void FireArrowsBurnAWalkerToDeathAndThatKillPaysAndLeaves()
        {
            string output = new Game("Diamond=500").Play(Game.BuiltWith("Fire") + "wait 25;show;wait 4;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("sound: fireShoot", output);
            Assert.Contains("Canvas/InGameGui/Top/Money: 130", shows[0]);
            // The "-" after x is a negative height: the burnt Orc is sinking at 25 s, and 4 s
            // later no Orc is listed at all.
            Assert.Contains("enemy Enemy/Orc(Clone) (-10.0, -", shows[0]);
            Assert.DoesNotContain("Orc", shows[1]);
        }

        [Fact]
        public void TheCrystalsStreamSlowsTheEnemyAndTheGatlingFires()
        {
            string Dragon(string tower, string shot)
            {
                string output = new Game("Diamond=500").Play(Game.BuiltWith(tower) + "wait 30;show");
                Assert.Contains("sound: " + shot, output);
                Assert.Contains("sound: orcDeath", output);
                // Captures the Dragon's x from the listing as text; the assertion below parses it.
                return Regex.Match(output, @"Dragon\(Clone\) \((-?[\d.]+),").Groups[1].Value;
            }
            // Slowed while in range and for the freeze's 2 s after it.
            Assert.True(float.Parse(Dragon("Crystal", "crystalShootOn")) < float.Parse(Dragon("Gatling", "gatlingShootOn")) - 5);
        }

        [Fact]
        public void TappingTheMarkerStartsTheWaveEarlyForBonusMoney()
        {
            // Built leaves 130 after a 70 tower, so the opening money is 200, and 210 here is that
            // plus the +10 bonus.
            string show = Game.Shows(new Game().Play(Game.Started + "wait 1.5;click Marker1;wait 0.1;show"))[0];
            Assert.Contains("Canvas/Floating/MoneyKill(Clone): +10", show);
            Assert.Contains("Canvas/InGameGui/Top/Money: 210", show);
            Assert.Contains("Waves/Passed: 1", show);
        }

        [Fact]
        public void TheCounterShowsPassedOutOfAllWaves()
        {
            string show = Game.Shows(new Game("Level1=1").Play("click Level2/Unlocked;click Play;wait 0.1;click CrossbowIcon;wait 1.2;click Start;wait 2;show"))[0];
            Assert.Contains("Canvas/InGameGui/Top/Waves/Passed: 1", show);
            Assert.Contains("Canvas/InGameGui/Top/Waves/Total: 3", show);
        }

        [Fact]
        public void EnemiesWalkThePathAtTheirSpeed()
        {
            // The shows fall at 14, 15 and 20 s; one second between the first two must move the
            // Orc 4 units of x, and by 20 s it stands at x = -10.
            string[] shows = Game.Shows(new Game().Play(Game.Started + "wait 14;show;wait 1;show;wait 5;show"));
            float[] x = shows.Select(s => float.Parse(Regex.Match(s, @"enemy Enemy/Orc\(Clone\) \((-?[\d.]+), 0.0, 10.0\)").Groups[1].Value)).ToArray();
            Assert.Equal(4, x[1] - x[0], 1);
            Assert.Contains("enemy Enemy/Orc(Clone) (-10.0, 0.0, ", shows[2]);
        }

        [Fact]
        public void ASpotTheMoneyCoversBuildsThereAndOneItDoesNotBuildsNothing()
        {
            // Built leaves 130; the crossbow at Spot3 takes it to 60, and at Spot4 those 60 fall
            // short of the 70 price, so only two towers are listed.
            string[] shows = Game.Shows(new Game().Play(Game.Built + "wait 0.3;show;tap Spot3;click Slot1/Crossbow/Button;wait 0.3;tap Spot4;click Slot1/Crossbow/Button;wait 0.3;show"));
            Assert.Contains("tower Tower/Crossbow1(Clone) (-5.0, 0.0, 5.0)", shows[0]);
            Assert.Contains("Canvas/InGameGui/Top/Money: 130", shows[0]);
            Assert.Contains("Canvas/InGameGui/Top/Money: 60", shows[1]);
            Assert.Equal(2, shows[1].Split('\n').Count(l => l.StartsWith("tower")));
            Assert.Contains("Canvas/UI/BuildMenu(Clone)/Slot1/Crossbow/Price: 70", shows[1]);
        }

        [Fact]
        public void AKilledEnemyPaysSinksAndReturnsToThePool()
        {
            string output = new Game().Play(Game.Built + "wait 22;show;wait 5;show");
            string[] shows = Game.Shows(output);
            Assert.Contains("sound: orcDeath", output);
            Assert.Contains("log: FirstBlood", output);
            // The kill raises 130 to 140, and the Orc's negative y shows it sinking; 5 s later
            // nothing stands at its x and z below ground.
            Assert.Contains("Canvas/InGameGui/Top/Money: 140", shows[0]);
            Assert.Contains("Canvas/Floating/MoneyKill(Clone): +10", shows[0]);
            Match sinking = Regex.Match(shows[0], @"Orc\(Clone\) \((-?[\d.]+), -[\d.]+, (-?[\d.]+)\)");
            Assert.True(sinking.Success);
            Assert.DoesNotMatch(@"\(" + sinking.Groups[1].Value + @", -[\d.]+, " + sinking.Groups[2].Value + @"\)", shows[1]);
        }

        [Fact]
        public void AnEnemyAtTheBaseTakesItsDamageOffTheHealth()
        {
            string output = new Game().Play(Game.Started + "wait 32;show;wait 2;show");
            Assert.Contains("Canvas/InGameGui/Top/HealthBox/Health: 100", Game.Shows(output)[0]);
            Assert.Contains("sound: healthMinus", output);
            // The pattern matches 0 to 89 only: "99\n" fails because [1-8] cannot take the first 9
            // and the second is not a line end.
            Assert.Matches("Health: [1-8]?[0-9]\n", Game.Shows(output)[1]);
        }
    }
}
