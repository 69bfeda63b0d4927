// Stand-ins for the servers and devices this program talks to that can't be had here.
// The first argument names the stand-in (a class of this folder); the rest are its own.
// Run: mono stubs/StandIns/bin/Debug/net48/StandIns.exe <Name> [arguments]
using System;
using System.Linq;

namespace StandIns
{
    static class Program
    {
        static int Main(string[] args)
        {
            Type standIn = args.Length > 0 ? Type.GetType("StandIns." + args[0]) : null;
            if (standIn == null)
            {
                Console.Error.WriteLine("Usage: StandIns.exe <Name> [arguments]");
                return 1;
            }
            standIn.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
            return 0;
        }
    }
}
