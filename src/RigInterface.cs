using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZalleDor
{
    //The radio on a serial port, polled with Kenwood-style CAT: "FA;" (frequency) and "MD;" (mode)
    public class RigInterface
    {
        public static string RigName = "None";
        public static string PortName = "COM1";
        public static int PortSpeed = 9600;
        public static bool PollingRig = false;
        public static string strFrequency = "";

        //CW segments' edges (MHz), and the mode of each CAT mode digit (1 LSB, 2 USB, 3 CW, 4 FM, 5 AM, 6 FSK, 7 CW-R, 9 FSK-R)
        private static readonly double[] CWSegments = { 1.8, 1.843, 3.5, 3.6, 7.0, 7.125, 10.1, 10.15, 14.0, 14.15, 18.068, 18.11, 21.0, 21.2, 24.89, 24.93, 28.0, 28.3, 50, 50.1, 144, 144.1 };
        private static readonly string[] CATModes = { "", "SSB", "SSB", "CW", "SSB", "SSB", "RTTY", "CW", "", "RTTY" };
        private static Stream reader, writer;
        private static string pendingCommand = "";

        //Raised from the polling thread with the radio's frequency (MHz) and mode, or with 0 and why there is none
        public event Action<double, string> RigPolled;

        public bool OpenPort()
        {
            try
            {
                SerialPort serial = new SerialPort(PortName, PortSpeed);
                try
                {
                    serial.Open();
                    reader = writer = serial.BaseStream;
                }
                catch (IOException)
                {
                    //Mono's SerialPort can't open a pseudo-terminal (socat's): use it as files
                    reader = new FileStream(PortName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    writer = new FileStream(PortName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                }
            }
            catch
            {
                RigPolled?.Invoke(0, "can't be opened");
                return false;
            }
            PollingRig = true;
            new Thread(Poll) { IsBackground = true }.Start();
            return true;
        }

        public void ClosePort()
        {
            PollingRig = false;
            try
            {
                reader?.Close();
                writer?.Close();
            }
            catch (IOException)  //a second close while a read still waits on a radio that is off, or commands left for a port that is gone
            { }
        }

        private void Poll()
        {
            double mhz = 0;
            string mode = "";
            try
            {
                while (PollingRig)
                {
                    ParseAnswer(Ask(Interlocked.Exchange(ref pendingCommand, "") + "FA;"), ref mhz, ref mode);
                    ParseAnswer(Ask("MD;"), ref mhz, ref mode);
                    strFrequency = mhz.ToString("N5");
                    RigPolled?.Invoke(mhz, mode);
                    Thread.Sleep(250);
                }
            }
            catch
            {
                if (PollingRig) RigPolled?.Invoke(0, "stopped answering");  //not closed by ClosePort
                PollingRig = false;
            }
        }

        private static string Ask(string commands)
        {
            writer.Write(Encoding.ASCII.GetBytes(commands), 0, commands.Length);
            writer.Flush();
            Task<string> read = Task.Run(() =>
            {
                string answer = "";
                for (int c = reader.ReadByte(); c != ';'; c = reader.ReadByte())
                {
                    answer += c < 0 ? throw new EndOfStreamException() : (char)c;
                }
                return answer;
            });
            //a TimeoutException after a second, on a serial port or a pseudo-terminal (which has no ReadTimeout)
            return read.Wait(1000) ? read.Result : throw new TimeoutException();
        }

        //Takes a CAT answer ("FA" + 11-digit Hz, "MD" + mode digit, without ";") into mhz or mode
        private static void ParseAnswer(string answer, ref double mhz, ref string mode)
        {
            long hz;
            int digit;
            string value = answer.Length > 2 ? answer.Substring(2) : "";
            if (answer.StartsWith("FA") && value.Length == 11 && long.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out hz))
            {
                mhz = hz / 1e6;
            }
            else if (answer.StartsWith("MD") && value.Length == 1 && int.TryParse(value, out digit) && CATModes[digit] != "")
            {
                mode = CATModes[digit];
            }
        }

        //Sets the radio's frequency (MHz) with the next poll
        public static void ChangeFrequency(double frequency, bool a, bool b)
        {
            pendingCommand = "FA" + ((long)Math.Round(frequency * 1e6)).ToString("D11") + ";";
        }

        //"CW" when the frequency (MHz) lies in a band's CW segment, else the given mode
        public static string DetermineMode(double frequency, string mode, bool a)
        {
            for (int i = 0; i < CWSegments.Length; i += 2)
            {
                if (frequency >= CWSegments[i] && frequency < CWSegments[i + 1])
                {
                    return "CW";
                }
            }
            return mode;
        }

        /// <summary>
        /// The mode's group: "CW", "PH" for phone modes or "DIG" for data modes.
        /// </summary>
        public static string PH_CWorDig(string mode)
        {
            switch (mode.ToUpper())
            {
                case "CW":
                    return "CW";
                case "SSB":
                case "USB":
                case "LSB":
                case "AM":
                case "FM":
                case "PH":
                    return "PH";
                default:
                    return "DIG";
            }
        }
    }
}
