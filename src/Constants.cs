/*
 * The program's version, which the window title is built from.
 */
namespace ZalleDor
{
    public static class Constants
    {
        public const string ProgramVersion = "1.0";
        public const string FullTitle = "FENVIDEX's ARRL Rookie Roundup Contest Log " + ProgramVersion;
    }
}
