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
            List(lv, q => q.fldCall != null && q.fldCall.Contains(part));
        }

        private static void List(ListView lv, Predicate<VariablesQSORecord> match)
        {
            lv.BeginUpdate();
            lv.Items.Clear();
            foreach (VariablesQSORecord q in QSOList.QSOlist.FindAll(match))
            {
                lv.Items.Add(ListRow(q));
            }
            lv.EndUpdate();
        }

        //A contact as a row of the main list, in the column order of Form1_Load
        public static ListViewItem ListRow(VariablesQSORecord q)
        {
            return new ListViewItem(new string[]
            {
                q.fldPrimaryKey.ToString(), q.fldAge, q.fldARCI, q.fldBand, q.fldCall, q.fldCategory, q.fldCheck, q.fldClass, q.fldComments,
                q.fldComputerName, q.fldContestID, q.fldContinent, q.fldCountryDXCC, q.fldCountryWorked, q.fldCountyR, q.fldCountyS, q.fldCQZone,
                q.fldDateStr + " " + q.fldTimeOnStr, q.fldFists, q.fldFrequency, q.fldFuture1, q.fldFuture2, q.fldGridR, q.fldGridS, q.fldIARUZone,
                q.fldInitials, q.fldIOTA, q.fldITUZone, q.fldLightHouse, q.fldMode, q.fldModeContest, q.fldNameR, q.fldNameS, q.fldOperator,
                q.fldOther1, q.fldOther2, q.fldOther3, q.fldOther4, q.fldOther5, q.fldOther6, q.fldOther7, q.fldOther8, q.fldPoints.ToString(),
                q.fldPower, q.fldPrecedence, q.fldPrefix, q.fldPropMode, q.fldQSLConfByR, q.fldQSLConfByS, q.fldQSLR, q.fldQSLS, q.fldQTHGroup,
                q.fldRstR, q.fldRstS, q.fldSatName, q.fldSection, q.fldSerialNoR, q.fldSerialNoS, q.fldSPC, q.fldSPCNum, q.fldState,
                q.fldStation, q.fldTenTen, q.fldTimeOffStr, q.fldTransmitterID,
            });
        }
    }
}
