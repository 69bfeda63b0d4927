/*
 * Read-only statistics window whose text is built once by Report from the contact log when the
 * form is created.
 */
using System.Linq;

namespace ZalleDor
{
    //Contacts by band and mode, rookies and veterans, sections and DX worked, from the log
    public class frmStatistics : frmViewText
    {
        public frmStatistics() : base(Report(), "Statistics", false) { }

        private static string Report()
        {
            var log = QSOList.QSOlist;
            string text = " Contacts: " + log.Count + "\r\n\r\n Band  Mode  Contacts\r\n";
            // Band and mode are joined with '|' into one key, so each pair is counted once and the
            // table is sorted by band text, then mode.
            foreach (var g in log.GroupBy(q => q.fldBand + "|" + q.fldMode).OrderBy(g => g.Key))
            {
                string[] bandMode = g.Key.Split('|');
                text += " " + bandMode[0].PadRight(6) + bandMode[1].PadRight(6) + g.Count() + "\r\n";
            }
            var places = log.Select(q => q.fldSPCNum).Where(p => !string.IsNullOrEmpty(p)).Distinct().OrderBy(p => p).ToList();
            // Places found in MainWorker.lblSecAbbr count as sections; every other distinct place
            // is listed as DX.
            var sections = places.Where(p => MainWorker.lblSecAbbr.Contains(p)).ToList();
            var dx = places.Except(sections).ToList();
            return text + "\r\n Rookies (2 points): " + log.Count(q => q.fldPoints == 2) + "\r\n Veterans (1 point): " + log.Count(q => q.fldPoints == 1) +
                "\r\n\r\n Sections worked: " + sections.Count + "\r\n " + string.Join(" ", sections) +
                "\r\n\r\n DX worked: " + dx.Count + "\r\n " + string.Join(", ", dx) + "\r\n";
        }
    }
}
