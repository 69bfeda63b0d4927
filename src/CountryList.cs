using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class CountryList
    {
        public static string[] countryNameUnique = new string[0];
        public static int countryCounterUnique = 0;
    }
}
