using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ZalleDor
{
    //Countries.txt: a line per prefix (its other prefixes after it), country, continent, CQ zone, ITU zone, latitude, longitude
    public static class CountryList
    {
        public static List<string[]> Lines = new List<string[]>();
        public static string[] countryNameUnique;
        public static int countryCounterUnique;

        static CountryList()
        {
            StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Countries.txt"));
            SortedSet<string> names = new SortedSet<string>();
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                Lines.Add(line.Split(','));
                names.Add(Lines[Lines.Count - 1][1]);
            }
            countryNameUnique = new List<string>(names).ToArray();
            countryCounterUnique = names.Count;
        }

        //The fields of the line whose prefix starts the call longest, the first prefix of the line first; null when none
        public static string[] Lookup(string call)
        {
            string[] found = null;
            int longest = 0;
            foreach (string[] line in Lines)
            {
                foreach (string prefix in line[0].Split(' '))
                {
                    if (prefix.Length > longest && call.ToUpper().StartsWith(prefix, StringComparison.Ordinal))
                    {
                        longest = prefix.Length;
                        found = (string[])line.Clone();
                        found[0] = line[0].Split(' ')[0];
                    }
                }
            }
            return found;
        }
    }
}
