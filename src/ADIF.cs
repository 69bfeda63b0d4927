using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class ADIF
    {
        public static void FinalCheckBeforeAdding(ref VariablesQSORecord qso) { }
    }
}
