/*
 * Draws a text bar chart of spot counts per band, and TelnetWorker.ShowSpots redraws it by finding
 * draw in Tag.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    //A bar of each band's spots
    public class frmDXSpottingGraph2 : Form
    {
        private Label bars = new Label { Dock = DockStyle.Fill };

        public frmDXSpottingGraph2()
        {
            Text = "DX Spots Summary";
            Width = 1200;
            Controls.Add(bars);
            // Bands are ordered by the frequency of their first spot; band "20" with 3 spots shows
            // as " 20 m ### 3", the label padded to six characters.
            Action draw = () => bars.Text = string.Join("\r\n", TelnetWorker.Spots.GroupBy(DXFiltering.Band).OrderBy(b => double.Parse(b.First()[2]))
                .Select(b => (b.Key + " m ").PadLeft(6) + new string('#', b.Count()) + " " + b.Count()));
            draw();
            Tag = draw;
        }
    }
}
