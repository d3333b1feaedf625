/*
 * Checks the player's controls on a running level by playing Game scripts and reading the printed
 * sounds and the shows that Game.Shows splits out: tower menus with their upgrade and sale prices,
 * building, selling and upgrading, the exit button, and the Meteor, Slow, Boost, Pause, sound and
 * Speed buttons. Time effects are measured by OrcX, which reads how far an Orc has walked along
 * the stretch of path at y 0 and z 10 between two shows; an Orc walks 4 units of x there each
 * unslowed second. Money is traced from the 130 that Game.Built leaves after its 70 crossbow.
 * Scripts that unlock upgrades pass Diamond=30 or more.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        /// <summary>
        /// Takes the x of the first Orc at height 0 and z 10; float.Parse throws when the show
        /// lists no such Orc.
        /// </summary>
        static float OrcX(string show) => float.Parse(Regex.Match(show, @"Orc\(Clone\) \((-?[\d.]+), 0.0, 10.0\)").Groups[1].Value);

        [Fact]
        public void ATappedTowerOpensItsMenuWithTheUpgradePriceAndSellsFor30Percent()
        {
            string show = Game.Shows(new Game().Play(Game.Built + "wait 0.5;tap Crossbow1(Clone);wait 0.3;show"))[0];
            Assert.Contains("Canvas/UI/CrossbowMenu(Clone)/Upgrade/CantUpgrade/Price: 70", show);
            // 21 is 30 percent of the crossbow's 70.
            Assert.Contains("Canvas/UI/CrossbowMenu(Clone)/Sale/Price: 21", show);
        }

        [Fact]
        public void AnUpgradePaysAndPutsTheNextLevelInTheTowersPlace()
        {
            string show = Game.Shows(new Game("Diamond=30").Play(Game.Level1 + "click Crossbow/Unlock/Upgrade;" + Game.StartWithCrossbow + Game.BuildCrossbow +
                "wait 0.5;tap Crossbow1(Clone);wait 0.3;click Upgrade;wait 0.5;show;tap Crossbow2(Clone);wait 0.3;show"))[0];
            Assert.Contains("tower Tower/Crossbow2(Clone) (-5.0, 0.0, 5.0)", show);
            Assert.DoesNotContain("Crossbow1", show);
            // The upgrade costs 70 of the 130 left after building, giving 60; only the first show
            // is read.
            Assert.Contains("Canvas/InGameGui/Top/Money: 60", show);
        }

        [Fact]
        public void AnUpgradeIsRefusedAtTheCapWithTooLittleMoneyAndJustAfterOpening()
        {
            // Without the unlock the click changes nothing: the tower stays at level 1 and the
            // money at 130.
            string atCap = Game.Shows(new Game().Play(Game.Built + "wait 0.5;tap Crossbow1(Clone);wait 0.3;click Upgrade;wait 0.5;show"))[0];
            Assert.Contains("tower Tower/Crossbow1(Clone)", atCap);
            Assert.Contains("Money: 130", atCap);
            // Here Upgrade is clicked right after the tap, with no wait for the menu, and the
            // tower stays at level 1.
            string early = Game.Shows(new Game("Diamond=30").Play(Game.Level1 + "click Crossbow/Unlock/Upgrade;" + Game.StartWithCrossbow + Game.BuildCrossbow +
                "wait 0.5;tap Crossbow1(Clone);click Upgrade;wait 0.5;show"))[0];
            Assert.Contains("tower Tower/Crossbow1(Clone)", early);
            // With two unlocks the first upgrade leaves 60, which is short of the 105 the second
            // one costs, so the level 2 tower stays.
            string poor = Game.Shows(new Game("Diamond=100").Play(Game.Level1 + "click Crossbow/Unlock/Upgrade;click Crossbow/Unlock/Upgrade;" + Game.StartWithCrossbow + Game.BuildCrossbow +
                "wait 0.5;tap Crossbow1(Clone);wait 0.3;click Upgrade;wait 0.5;tap Crossbow2(Clone);wait 0.3;click Upgrade;wait 0.5;show"))[0];
            Assert.Contains("tower Tower/Crossbow2(Clone)", poor);
            Assert.Contains("Canvas/UI/CrossbowMenu(Clone)/Upgrade/CantUpgrade/Price: 105", poor);
            Assert.Contains("Money: 60", poor);
        }

        [Fact]
        public void TheUpgradedRangeGrowsByItsOwnStepNotTheDamagesOne()
        {
            string output = new Game("Diamond=30").Play(Game.Level1 + "click Crossbow/Unlock/Upgrade;click CrossbowIcon;wait 1.2;click Start;" +
                "tap Spot4;wait 0.1;click Slot1/Crossbow/Button;wait 0.5;tap Crossbow1(Clone);wait 0.3;click Upgrade;wait 24;show;wait 3;show");
            // A crossbow at Spot4 sounds no shot in the first 24 s after its upgrade and sounds
            // one in the 3 s that follow.
            Assert.DoesNotContain("crossbowShoot", output.Substring(0, output.IndexOf("-- show")));
            Assert.Contains("crossbowShoot", output.Substring(output.IndexOf("-- show")));
        }

        [Fact]
        public void SellingGivesTheMoneyBackAndABuildSpotAgain()
        {
            string[] shows = Game.Shows(new Game().Play(Game.Built + "wait 0.5;tap Crossbow1(Clone);wait 0.3;click Sale;wait 0.5;show;tap TriggerTower(Clone);wait 0.1;show"));
            Assert.DoesNotContain("tower", shows[0]);
            // Selling returns 21, the 30 percent of 70, on top of 130.
            Assert.Contains("Canvas/InGameGui/Top/Money: 151", shows[0]);
            Assert.Contains("Canvas/UI/BuildMenu(Clone)/Slot1/Crossbow/Price: 70", shows[1]);
        }

        [Fact]
        public void TheExitButtonClosesTheOpenMenus()
        {
            string show = Game.Shows(new Game().Play(Game.Built + "wait 0.5;tap Crossbow1(Clone);wait 0.3;click Button_exit;wait 0.5;show"))[0];
            Assert.DoesNotContain("CrossbowMenu", show);
        }

        [Fact]
        public void TheMeteorHitsEnemiesInItsRadiusTwoSecondsLaterThenCoolsDown()
        {
            // The meteor is aimed at screen point 460, 450 after 20 s; no death may print between
            // its sound and the next show 1.5 s on.
            string output = new Game().Play(Game.Started + "wait 20;click Meteor;show;click Target 460 450;wait 1.5;show;wait 1;show;wait 13;click Meteor;show;tap 640 612");
            string[] shows = Game.Shows(output);
            Assert.Contains("Canvas/InGameGui/Spells/Meteor/Pressed: aim", shows[0]);
            Assert.Contains("sound: soundMeteorite", output);
            Assert.DoesNotContain("Death", output.Substring(0, output.IndexOf("-- show", output.IndexOf("soundMeteorite"))));
            Assert.Contains("sound: dragonDeath", output);
            // shows[3] comes 13 s after the strike: the timer still runs, and clicking Meteor
            // again leaves no aim.
            Assert.Contains("Canvas/InGameGui/Spells/Meteor/Timer: 4", shows[3]);
            Assert.DoesNotContain("Pressed", shows[3]);
            // The shake is over and the camera back where it was: the tree is where it was on the screen.
            Assert.Contains("sound: clickObject", output);
        }

        [Fact]
        public void SlowingEveryEnemyLastsItsTimeAndIsRefusedInItsCooldown()
        {
            string output = new Game().Play(Game.Started + "wait 13.5;click Slow;show;wait 1;show;click Slow;wait 5;show;wait 1;show");
            string[] shows = Game.Shows(output);
            // Slowed, the Orc covers 1 unit in a second instead of 4.
            Assert.Equal(1, OrcX(shows[1]) - OrcX(shows[0]), 1);
            // The second Slow falls in the cooldown and is refused; from 19.5 to 20.5 s the Orc
            // walks its normal 4.
            Assert.Equal(4, OrcX(shows[3]) - OrcX(shows[2]), 1);
            Assert.Single(Regex.Matches(output, "EnemyLowOn"));
            Assert.Contains("sound: EnemyLowOff", output);
        }

        [Fact]
        public void TheBoostRaisesEveryTowersRateForItsTime()
        {
            string[] parts = new Game().Play(Game.Built + "wait 16;click Boost;click Boost;wait 4;show;wait 1.5;show;wait 1;show").Split("-- show");
            int Shots(string part) => Regex.Matches(part, "sound: crossbowShoot").Count;
            // The second click is refused while the first Boost runs, so the sound starts only
            // once.
            Assert.Single(Regex.Matches(parts[0], "TowerBoostOn"));
            // Unboosted, the crossbow fires once a second.
            Assert.True(Shots(parts[0]) > 4);
            Assert.Contains("sound: TowerBoostOff", parts[1]);
            // In the second after the boost has ended exactly one shot sounds.
            Assert.Equal(1, Shots(parts[2]));
        }

        [Fact]
        public void PauseStopsTimeAndTheEffectsUntilResumedAndSoundCanBeSwitchedOffAndOn()
        {
            string output = new Game().Play(Game.Built + "wait 14;click Pause;wait 0.1;show;wait 1;show;click Resume;wait 1;show;click Pause;click SoundOff;click Resume;wait 3;show;" +
                "click Pause;click SoundOn;click Resume;wait 3");
            string[] shows = Game.Shows(output);
            Assert.Contains("Canvas/PauseMenu/Text: pause", shows[0]);
            // While paused the Orc does not move, and one second after Resume it walks 4 units.
            Assert.Equal(OrcX(shows[0]), OrcX(shows[1]));
            Assert.Equal(4, OrcX(shows[2]) - OrcX(shows[1]), 1);
            // The last line printed before the first show must set the sound effects state to 0.
            Assert.EndsWith("sound: value sfxState = 0", output.Substring(0, output.IndexOf("-- show")).Trim());
            // Splitting on "-- show" makes part 3 the 3 s with sound off, which must hold no shot
            // sound, and part 4 the 3 s after SoundOn.
            Assert.DoesNotContain("sound: crossbowShoot", output.Split("-- show")[3]);
            Assert.Contains("sound: crossbowShoot", output.Split("-- show")[4]);
        }

        [Fact]
        public void SpeedRunsTimeFiveTimesFasterAndBack()
        {
            string[] shows = Game.Shows(new Game().Play(Game.Started + "wait 14;show;click Speed;wait 0.2;show;click Speed;wait 1;show"));
            // 0.2 s of script at five times speed moves the Orc as far as a normal second, 4
            // units.
            Assert.Equal(4, OrcX(shows[1]) - OrcX(shows[0]), 1);
            Assert.Equal(4, OrcX(shows[2]) - OrcX(shows[1]), 1);
        }
    }
}
