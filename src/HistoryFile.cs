/*
 * Keeps earlier contacts by call in an in-memory dictionary backed by a CSV file. OpenHistoryFile
 * loads the file when the feature is on. CreateHistoryFile reloads it, merges the log's contacts
 * into it and rewrites the file. NameForDialogue and LookupCall read the dictionary, so a file
 * must have been loaded first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    //Earlier contacts, a plain CSV: the call, then the 17 boxes of LookupCall in order
    public static class HistoryFile
    {
        public static bool UseHistoryFile = false;
        public static string HistoryFileName = "";  //empty: Shared\History.csv
        public static Dictionary<string, string[]> History = new Dictionary<string, string[]>();

        public static string FileName()
        {
            // The shared folder is joined with "\\" and then turned into the local separator.
            return ApplicationPath.ToLocalPath(HistoryFileName.Length > 0 ? HistoryFileName : MainWorker.userPathShared + "\\History.csv");
        }

        private static string[] Parse(string line)
        {
            // Padding with 17 commas and taking 18 fields gives every row exactly 18 trimmed
            // fields. For example, "k1abc,,A" becomes "K1ABC", "", "A" and 15 empty fields. Only
            // the call is uppercased.
            string[] row = (line + new string(',', 17)).Split(',').Take(18).Select(s => s.Trim()).ToArray();
            row[0] = row[0].ToUpper();
            return row;
        }

        private static string[] Row(string call)
        {
            string[] row;
            // TryGetValue leaves row null when the call is absent.
            History.TryGetValue(call.Trim().ToUpper(), out row);
            return row;
        }

        public static void OpenHistoryFile()
        {
            // The dictionary is emptied even when the feature is off.
            History.Clear();
            if (UseHistoryFile && File.Exists(FileName()))
            {
                foreach (string line in File.ReadAllLines(FileName()))
                {
                    string[] row = Parse(line);
                    // A later line for the same call replaces the earlier one. Lines with no call
                    // are dropped.
                    if (row[0].Length > 0) History[row[0]] = row;
                }
            }
        }

        //A value is kept until a newer one replaces it
        public static void CreateHistoryFile()
        {
            if (!UseHistoryFile) return;
            // The file is loaded first, so values only in the file survive the rewrite.
            OpenHistoryFile();
            foreach (VariablesQSORecord qso in QSOList.QSOlist)
            {
                // The log supplies the check in field 2, the name in field 6 and the section in
                // field 9. Commas in the name are replaced so that the fields keep their
                // positions.
                string[] row = Parse(string.Join(",", qso.fldCall, "", qso.fldCheck, "", "", "", (qso.fldNameR ?? "").Replace(',', ' '), "", "", qso.fldSPCNum));
                // When the call is known, kept is the same array stored in History, so the merge
                // below updates it in place.
                string[] kept = Row(row[0]) ?? row;
                for (int i = 0; i < row.Length; i++)
                {
                    // Empty fields never erase a stored value.
                    if (row[i].Length > 0) kept[i] = row[i];
                }
                if (row[0].Length > 0) History[row[0]] = kept;
            }
            // The whole file is rewritten in the dictionary's order, one line per call.
            File.WriteAllLines(FileName(), History.Values.Select(row => string.Join(",", row)));
        }

        public static void NameForDialogue(TextBox txtName, Label lblDialogue, string call)
        {
            // The greeting is added only when the name box has text and the call is in the
            // history.
            if (txtName.TextLength > 0 && Row(call) != null) FormFunctions.AddToDialogue(lblDialogue, call + ": Hi " + txtName.Text + "!");
        }

        //Fills the empty boxes of the form (not the spare one for unused columns)
        public static void LookupCall(string call, Label lblDialogue, TextBox t1, TextBox t2, TextBox t3, TextBox t4, TextBox t5, TextBox t6, TextBox t7, TextBox t8, TextBox t9, TextBox t10, TextBox t11, TextBox t12, TextBox t13, TextBox t14, TextBox t15, TextBox t16, TextBox t17, int mode)
        {
            string[] row = Row(call);
            if (row == null) return;
            TextBox[] boxes = { t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, t11, t12, t13, t14, t15, t16, t17 };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Box i receives field i+1 because field 0 is the call. A box with no parent is
                // skipped, and so is any box that already has text.
                if (boxes[i].Parent != null && boxes[i].TextLength == 0) boxes[i].Text = row[i + 1];
            }
            // This line is added whenever the call is found, even if every box already had text.
            FormFunctions.AddToDialogue(lblDialogue, call + ": filled from the history file");
        }
    }
}
