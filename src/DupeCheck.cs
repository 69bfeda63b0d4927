using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class DupeCheck
    {
        public static void ListPrevousContacts(string call, ListView lv) { }
        public static void ListPrevousContactsIncludingPartials(string part, ListView lv) { }
    }
}
