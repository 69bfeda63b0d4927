/*
 * Draws a bar chart of logged contacts per hour from each contact's date and start time, counted
 * once when the window is made, so later contacts appear only in a new window. Contacts whose date
 * and time don't parse are left out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    //Contacts per hour of the contest, from the hour of the first contact
    public class frmGraph : Form
    {
        private DateTime first;
        private int[] counts = new int[0];

        public frmGraph()
        {
            Text = "Contacts per Hour (UTC)";
            ClientSize = new Size(640, 360);
            ResizeRedraw = true;
            List<DateTime> times = new List<DateTime>();
            foreach (VariablesQSORecord q in QSOList.QSOlist)
            {
                DateTime t;
                if (DateTime.TryParse(q.fldDateStr + " " + q.fldTimeOnStr, out t)) times.Add(t);
            }
            if (times.Count > 0)
            {
                // first is the start of the earliest contact's hour: 14:37 gives 14:00.
                first = times.Min().Date.AddHours(times.Min().Hour);
                // One bucket per hour from first to the last contact: first 14:00 and last 16:10
                // span 2.17 hours, so 3 buckets.
                counts = new int[(int)(times.Max() - first).TotalHours + 1];
                times.ForEach(time => counts[(int)(time - first).TotalHours]++);
            }
            Paint += (s, e) =>
            {
                // Bars are scaled to the busiest hour; with no contacts max is 1 and nothing is
                // drawn, and the width divides by at least 1.
                int max = counts.DefaultIfEmpty(1).Max(), width = ClientSize.Width / Math.Max(1, counts.Length), height = ClientSize.Height - 40;
                for (int i = 0; i < counts.Length; i++)
                {
                    // 10 contacts against a maximum of 20 at 320 pixels give a 160-pixel bar, with
                    // the count above it and the hour below.
                    int h = counts[i] * height / max;
                    e.Graphics.FillRectangle(Brushes.SteelBlue, i * width + 2, 20 + height - h, width - 4, h);
                    e.Graphics.DrawString(counts[i] + "", Font, Brushes.Black, i * width, 4 + height - h);
                    e.Graphics.DrawString(first.AddHours(i).ToString("HH") + "z", Font, Brushes.Black, i * width, height + 22);
                }
            };
        }
    }
}
