/*
 * Status and display of DX cluster spots. SpotStatus rates a spot against the contacts in QSOList.
 * Fill and SpotList show the spots from TelnetWorker.Spots in a ListView that fills a window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class DXFiltering
    {
        public static bool JumpToNextDXSpotOnEntry = false;
        private static readonly string[] SectionCountries = "USA,Canada,Alaska,Hawaii,Mexico,Revillagigedo".Split(',');

        public static string Band(string[] spot)
        {
            return BandSectionStateLookup.BandFromFrequency(spot[2]);
        }

        //Dupe (worked on the band), New section, New country, Worked (on another band) or ""
        public static string SpotStatus(string call, string qth, string band)
        {
            List<VariablesQSORecord> log = QSOList.QSOlist;
            // A QTH found among the country names counts as a country, and anything else that is
            // not empty counts as a section.
            bool country = Array.IndexOf(CountryList.countryNameUnique, qth) >= 0;
            // The tests run in order and the first match wins. A call already logged on this band
            // is a Dupe even when its section is still new. Countries in SectionCountries are
            // never reported as New country.
            return log.Exists(q => q.fldCall == call && q.fldBand == band) ? "Dupe"
                : !country && qth.Length > 0 && !log.Exists(q => q.fldSPCNum == qth) ? "New section"
                : country && Array.IndexOf(SectionCountries, qth) < 0 && !log.Exists(q => q.fldCountryWorked == qth) ? "New country"
                : log.Exists(q => q.fldCall == call) ? "Worked" : "";
        }

        public static void Fill(ListView lv, IEnumerable<string[]> spots)
        {
            // The selection is matched by reference to the spot array in Tag. It survives a refill
            // only when the same array object is among the new spots.
            object selected = lv.SelectedItems.Count > 0 ? lv.SelectedItems[0].Tag : null;
            lv.BeginUpdate();
            lv.Items.Clear();
            lv.Items.AddRange(spots.Select(s => new ListViewItem(s) { Tag = s, Selected = s == selected }).ToArray());
            lv.EndUpdate();
        }

        //The spots filling the window, kept up to date
        public static ListView SpotList(Form w, Func<string[], bool> which, bool byFrequency)
        {
            ListView lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            // Each column of ResizeDXSpotting.c is cloned, because a header can belong to only one
            // ListView.
            lv.Columns.AddRange(ResizeDXSpotting.c.Columns.Cast<ColumnHeader>().Select(c => (ColumnHeader)c.Clone()).ToArray());
            // When byFrequency is false every key is 0. OrderBy is stable, so the spots then keep
            // the order they have in TelnetWorker.Spots.
            Action fill = () => Fill(lv, TelnetWorker.Spots.Where(which).OrderBy(s => byFrequency ? double.Parse(s[2]) : 0));
            fill();
            // The refill action is kept in the window's Tag, so that whoever holds the window can
            // run it again to refresh the list.
            w.Tag = fill;
            w.Controls.Add(lv);
            return lv;
        }
    }
}
