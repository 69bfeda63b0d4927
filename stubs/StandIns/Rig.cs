// Stands in for a radio with Kenwood-style CAT ("FA;", "MD;" answered, "FA<11-digit Hz>;", "MD<digit>;" set) on a
// pseudo-terminal: socat -d -d pty,raw,echo=0,link=/tmp/rig-a pty,raw,echo=0,link=/tmp/rig-b
// mono stubs/StandIns/bin/Debug/net48/StandIns.exe Rig /tmp/rig-b [MHz]; a frequency (MHz) typed turns the dial.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace StandIns
{
    public static class Rig
    {
        private static long hz;

        public static void Run(string[] args)
        {
            string mode = "3", command = "";
            SetDial(args.Length > 1 ? args[1] : "14.025");
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) SetDial(line); }) { IsBackground = true }.Start();
            //Mono's SerialPort can't open a pseudo-terminal: read and write it as files
            FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamWriter output = new StreamWriter(new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
            for (int c = input.ReadByte(); c >= 0; c = input.ReadByte())
            {
                if (c != ';')
                {
                    command += (char)c;
                    continue;
                }
                if (command == "FA" || command == "MD")
                {
                    output.Write(command + (command == "FA" ? hz.ToString("D11") : mode) + ";");
                }
                else if (command.StartsWith("FA"))
                {
                    SetDial(command.Substring(2) + "e-6");
                }
                else if (command.StartsWith("MD"))
                {
                    mode = command.Substring(2);
                }
                command = "";
            }
        }

        private static void SetDial(string mhz)
        {
            double value;
            if (double.TryParse(mhz, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                hz = (long)Math.Round(value * 1e6);
            }
        }
    }
}
