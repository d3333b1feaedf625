using System.IO;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void M1_StarsOnALevelOpenTheNextAndPlayLoadsThePickedLevel()
        {
            var game = new Game();
            File.WriteAllText(Path.Combine(game.DataPath, "PlayerPrefs.txt"), "Level1=2\n");
            string output = game.Play("show;click Level2/Unlocked;click Play;show;wait 0.1;show");
            string menu = output.Substring(0, output.IndexOf("Loading"));
            Assert.Contains("Canvas/Levels/Level1/Unlocked/Stars: **", menu);
            Assert.Contains("Canvas/Levels/Level2/Unlocked: level 2", menu);
            Assert.Contains("Canvas/Levels/Level3/Locked: locked", menu);
            Assert.DoesNotContain("Level3/Unlocked", menu);
            Assert.Contains("Canvas/Levels/Level2/Unlocked/Chosen: chosen", output);
            Assert.Contains("Canvas/Loading/Panel/Text", output);
            Assert.Contains("Canvas/Level: level 2", output);
        }
    }
}
