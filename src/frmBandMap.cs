/*
 * Shows the current band's spots in a list built by DXFiltering.SpotList, and a click hands the
 * chosen spot to the owning Form1.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    //The current band's spots by frequency; a click takes one
    public class frmBandMap : Form
    {
        public frmBandMap(TextBox call, TextBox frequency, TextBox date, TextBox time, TextBox band, TextBox mode, TextBox name, TextBox comments, TextBox state, TextBox county)
        {
            Text = "Band Map: " + Variables.currentBand + " meters";
            Width = 1000;
            ListView lv = DXFiltering.SpotList(this, s => DXFiltering.Band(s) == Variables.currentBand, true);
            // The owner must be a Form1, and the selected item's Tag is cast to the spot's string
            // array.
            lv.Click += (s, e) => ((Form1)Owner).TakeSpot((string[])lv.SelectedItems[0].Tag);
        }
    }
}
