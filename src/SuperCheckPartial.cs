using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class SuperCheckPartial
    {
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeperateForm = false;
        public static bool currentlyShowingForm = false;
        public static List<string> Calls = new List<string>();

        //Shared\MASTER.SCP, one call a line (# a comment); the one shipped with the program when it is missing
        public static void ReadMasterFile()
        {
            string path = ApplicationPath.ToLocalPath(MainWorker.userPathShared + "\\MASTER.SCP");
            // On first use the shipped list is copied out, so later edits to the file are kept.
            // The assembly must embed a resource named exactly MASTER.SCP.
            if (!File.Exists(path))
            {
                using (Stream resource = Assembly.GetExecutingAssembly().GetManifestResourceStream("MASTER.SCP"))
                using (FileStream file = File.Create(path)) resource.CopyTo(file);
            }
            // Trimming and upper-casing make matching case-insensitive. Blank and # lines are
            // dropped; duplicate calls are kept.
            Calls = File.ReadAllLines(path).Select(s => s.Trim().ToUpper()).Where(s => s.Length > 0 && !s.StartsWith("#")).ToList();
        }

        //Every known call holding the partial call, from two characters on
        public static List<string> Matches(string partial)
        {
            partial = partial.Trim().ToUpper();
            // A one-character partial gives an empty list. Matching is by substring, so "W1" finds
            // both W1AW and KW1X.
            return Calls.FindAll(call => partial.Length > 1 && call.Contains(partial));
        }
    }
}
