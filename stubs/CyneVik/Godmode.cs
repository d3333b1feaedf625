// Stand-in for the CyneVik developer god mode: on only when the environment variable GODMODE is 1.
namespace CyneVik.Utils
{
    public static class Godmode
    {
        public static bool AmIGod() { return System.Environment.GetEnvironmentVariable("GODMODE") == "1"; }
    }
}
