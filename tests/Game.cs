// Runs the host program as the player does: a fresh process with its own save folder, commands on
// standard input (";" between them), and what it prints read back.
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
    public sealed class Game
    {
        /// <summary>From the menu into level 1, paused on the loadout.</summary>
        public const string Level1 = "click Level1/Unlocked;click Play;wait 0.1;";

        /// <summary>The crossbow put into the first slot, then Start.</summary>
        public const string StartWithCrossbow = "click CrossbowIcon;wait 1.2;click Start;";

        /// <summary>A crossbow built on the second spot.</summary>
        public const string BuildCrossbow = "tap Spot2;wait 0.1;click Slot1/Crossbow/Button;";

        /// <summary>Level 1 started with the crossbow, and with it built.</summary>
        public const string Started = Level1 + StartWithCrossbow;
        public const string Built = Started + BuildCrossbow;

        /// <summary>A level (1 unless given) started with that tower bought and chosen, and built on the second spot.</summary>
        public static string BuiltWith(string tower, int level = 1)
        {
            return "click Level" + level + "/Unlocked;click Play;wait 0.1;click " + tower + "/Locked/Buy;click " + tower + "Icon;wait 1.2;click Start;tap Spot2;wait 0.1;click Slot1/" + tower + "/Button;";
        }

        static readonly string Root = Path.Combine(Path.GetTempPath(), "tower-defence-tests");

        /// <summary>The save folders of the last run are removed when a run begins.</summary>
        static Game()
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }

        public readonly string DataPath = Directory.CreateDirectory(Path.Combine(Root, Path.GetRandomFileName())).FullName;

        public Game(string prefs = "")
        {
            File.WriteAllText(Path.Combine(DataPath, "PlayerPrefs.txt"), prefs.Replace(";", "\n"));
        }

        /// <summary>Runs the host on the commands and returns all it printed.</summary>
        public string Play(string commands, string scene = null, bool god = false)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll") + (scene == null ? "" : " " + scene))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.Environment["GAME_DATA"] = DataPath;
            start.Environment["GODMODE"] = god ? "1" : "0";
            using (Process p = Process.Start(start))
            {
                p.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>What each show printed, in order.</summary>
        public static string[] Shows(string output)
        {
            return output.Split("-- show").Skip(1)
                .Select(s => string.Join("\n", s.Split('\n').Where(l => !Regex.IsMatch(l, "^(log|sound|ad|event|error): ")))).ToArray();
        }
    }
}
