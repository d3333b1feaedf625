// Runs the host program as the player does: a fresh process with its own save folder, commands on
// standard input, and what it prints read back.
using System.Diagnostics;
using System.IO;

namespace Tests
{
    public sealed class Game
    {
        public readonly string DataPath = Directory.CreateTempSubdirectory("td-").FullName;

        /// <summary>Runs the host on the given commands and returns all it printed.</summary>
        public string Play(string commands, string scene = null, bool god = false)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll") + (scene == null ? "" : " " + scene))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["GAME_DATA"] = DataPath;
            start.Environment["GODMODE"] = god ? "1" : "0";
            using (Process p = Process.Start(start))
            {
                p.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
