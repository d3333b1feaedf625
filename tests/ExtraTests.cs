/*
 * Checks smaller behaviours: taps on scene objects, a curve mover that keeps logging while the
 * game is paused, and a demo scene where a shockwave lowers life until it explodes and a tracker
 * loses its target.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class ExtraTests
    {
        [Fact]
        public void TappingATreePlaysItsClickAndABuildSpotTurnsRed()
        {
            string output = new Game().Play(Game.Started + "tap Tree;tap Spot1");
            Assert.Contains("sound: clickObject", output);
            Assert.Contains("log: Click to cube Spot1", output);
        }

        [Fact]
        public void TheCurveMoverRunsItsCurveInRealTimeAlsoWhilePaused()
        {
            string output = new Game().Play(Game.Level1 + "click Pause;click Menu;wait 2");
            string menu = output.Substring(output.LastIndexOf("switch levelMusic = menuMusic"));
            // Only the numeric log lines after the last switch to menu music count: there must be
            // 30 values, and the last must be exactly 1.
            string[] values = Regex.Matches(menu, @"log: ([\d.E-]+)\n").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(30, values.Length);
            Assert.Equal("1", values.Last());
        }

        [Fact]
        public void TheShockwaveHitsThePlayerUntilItExplodesAndTheTrackerLosesTheTarget()
        {
            // The second argument loads the demo scene; life reads 70, then 40, then no label at
            // all.
            string output = new Game().Play("show;wait 2.1;show;wait 4.1;show", "demo");
            string[] shows = Game.Shows(output);
            Assert.Contains("label: LIFE: 70", shows[0]);
            Assert.Contains("label: LIFE: 40", shows[1]);
            Assert.DoesNotContain("LIFE", shows[2]);
            Assert.Contains("log: OnNotDetected triggered for tracker 'Tracker' by target 'Target'.", output);
        }
    }
}
