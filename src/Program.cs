/*
 * Starts the program, loading settings before the main window is created and run until it closes.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            MainWorker.LoadSettings();
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
