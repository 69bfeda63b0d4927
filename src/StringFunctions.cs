/*
 * Small helpers for text entry: forcing capitals, checking a date, formatting an elapsed time and
 * completing a typed name in place.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class StringFunctions
    {
        public static void CapitalForce(KeyPressEventArgs e)
        {
            e.KeyChar = char.ToUpper(e.KeyChar);
        }

        public static bool CheckValidDateTime(string text)
        {
            DateTime parsed;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed);
        }

        public static string FormatElapsedTime(TimeSpan span)
        {
            // Hours are written as a plain total, so a span over a day keeps counting: 1 day 2 h 3
            // min 4 s gives "26:03:04".
            return (int)span.TotalHours + span.ToString(@"\:mm\:ss");
        }

        //Completes the typed start of a name, the completed part selected so that typing goes on over it
        public static void InStringKeyPressLookup(KeyPressEventArgs e, TextBox tb, string[] names, int count)
        {
            // typed is the text before the caret plus the new key, so any selection after the
            // caret, such as an earlier completion, is left out of the match.
            string typed = tb.Text.Substring(0, tb.SelectionStart) + e.KeyChar;
            // Only the first count names are searched, and the first match wins: with names "ABCD"
            // then "ABXY" and typed "ab", "ABCD" is chosen.
            int i = Array.FindIndex(names, 0, count, n => n.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
            if (!e.Handled && !char.IsControl(e.KeyChar) && i >= 0)
            {
                string name = names[i];
                tb.Text = name;
                // The completed tail is selected, so the next key replaces it; marking the key
                // handled stops it from also being inserted.
                tb.Select(typed.Length, name.Length - typed.Length);
                e.Handled = true;
            }
        }
    }
}
