/*
 * Helpers that set a ListView's columns and their widths.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    public static class ListviewManager
    {
        public static void SetHeaders(ListView lv, string[] headers, bool detailsView)
        {
            // Existing columns are removed, so the headers replace them, each starting at the
            // default width.
            lv.Columns.Clear();
            foreach (string header in headers)
            {
                lv.Columns.Add(header);
            }
            if (detailsView)
            {
                lv.View = View.Details;
                lv.FullRowSelect = true;
            }
        }

        public static void SetHeaderWidths(ListView lv, int[] widths)
        {
            // Extra widths, or extra columns, are ignored.
            for (int i = 0; i < widths.Length && i < lv.Columns.Count; i++)
            {
                lv.Columns[i].Width = widths[i];
            }
        }
    }
}
