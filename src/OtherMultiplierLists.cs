/*
 * Keeps the multipliers worked so far in two lists and paints the main window's section labels
 * from them. AddToList files a value by looking it up in MainWorker.lblSecAbbr, so that table must
 * be filled before contacts are added. ColorSectionsOnLoad colors each label as worked, needed by
 * a spot or plain, and the listbox helpers show the countries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The multipliers worked: the sections (each once) and the DX countries.
    /// </summary>
    public static class OtherMultiplierLists
    {
        public static List<string> OtherMultipliersSections160 = new List<string>();
        private static List<string> Countries = new List<string>();

        public static void ClearMultiplierLists()
        {
            OtherMultipliersSections160.Clear();
            Countries.Clear();
        }

        /// <summary>
        /// A section goes to the sections worked, anything else to the countries.
        /// </summary>
        public static void AddToList(string band, string multiplier)
        {
            // The list is chosen before the empty check, but a null or empty multiplier is not
            // added to either list; a repeat is ignored, so each list holds a value once.
            List<string> list = Array.IndexOf(MainWorker.lblSecAbbr, multiplier) >= 0 ? OtherMultipliersSections160 : Countries;
            if (!string.IsNullOrEmpty(multiplier) && !list.Contains(multiplier))
            {
                list.Add(multiplier);
            }
        }

        public static void AddSingleToList(string band, string multiplier, Form1 f, ListBox lst)
        {
            AddToList(band, multiplier);
            RefreshListboxForCurrentBand(f, lst, band);
        }

        public static void RefreshListboxForCurrentBand(Form1 f, ListBox lst, string band)
        {
            // The listbox is rebuilt from scratch with every country, in the order first added.
            lst.Items.Clear();
            lst.Items.AddRange(Countries.ToArray());
        }

        public static void ColorSectionsOnLoad(Form1 f)
        {
            // The first SectionCounter labels are painted; lblSecCtl and lblSecAbbr are indexed in
            // step.
            for (int i = 0; i < MainWorker.SectionCounter; i++)
            {
                // Worked takes precedence: a section both worked and spotted keeps the worked
                // color; otherwise a "New section" spot gives the needed-spot color, else the
                // normal label color comes back.
                MainWorker.lblSecCtl[i].ForeColor = OtherMultipliersSections160.Contains(MainWorker.lblSecAbbr[i]) ? Variables.MultiplierColorWorked : TelnetWorker.NeededSpot(MainWorker.lblSecAbbr[i]) != null ? Variables.MultiplierColorNeededSpot : Variables.LabelForeColor;
            }
        }

        public static void ColorSectionsSingle(Form1 f, string section)
        {
            int i = Array.IndexOf(MainWorker.lblSecAbbr, section);
            // A section that is not in the table is ignored and no label changes.
            if (i >= 0)
            {
                MainWorker.lblSecCtl[i].ForeColor = Variables.MultiplierColorWorked;
            }
        }
    }
}
