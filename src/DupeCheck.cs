/*
 * Lists earlier contacts from QSOList in a ListView, in log order, using MainWorker.MainListItem
 * for each row. One method matches the whole call exactly; the other matches any call containing
 * the typed part. Both comparisons are case-sensitive.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class DupeCheck
    {
        public static void ListPrevousContacts(string call, ListView lv)
        {
            List(lv, q => q.fldCall == call);
        }

        public static void ListPrevousContactsIncludingPartials(string part, ListView lv)
        {
            // Contacts with no call are skipped, so Contains is never called on null.
            List(lv, q => q.fldCall != null && q.fldCall.Contains(part));
        }

        private static void List(ListView lv, Predicate<VariablesQSORecord> match)
        {
            lv.BeginUpdate();
            lv.Items.Clear();
            foreach (VariablesQSORecord q in QSOList.QSOlist.FindAll(match))
            {
                lv.Items.Add(MainWorker.MainListItem(q, lv));
            }
            lv.EndUpdate();
        }
    }
}
