using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalleDor.Tests
{
    /// <summary>
    /// Starts the main window as Program does, on a fresh settings folder, and reaches its parts by name.
    /// </summary>
    public static class TestApp
    {
        /// <summary>
        /// This is the window from the latest Start; the next NewSettingsFolder waits on it and
        /// quiets it.
        /// </summary>
        private static Form1 last;

        public static string NewSettingsFolder()
        {
            //the last window's contact is saved before the log file changes
            for (int i = 0; i < 500 && last != null && Get<System.ComponentModel.BackgroundWorker>(last, "backgroundWorker1").IsBusy; i++)
            {
                // At most 500 × 10 ms, about 5 s; after that the folder changes anyway.
                Pump(10);
            }
            //a window the program closed itself (the trial's end) lives on in this process: stop its file checks
            if (last != null)
            {
                Get<Timer>(last, "fileTimer").Enabled = false;
            }
            // A unique folder per test, so no settings or log carry over from an earlier run.
            string folder = Path.Combine(Path.GetTempPath(), "ZalleDorTest-" + Guid.NewGuid().ToString("N"));
            //a fresh folder has the default settings: rerun the initializers of every class holding a setting
            foreach (string name in (string[])typeof(MainWorker).GetField("SettingNames", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
            {
                // Names are "Class.Member" and only the class part is used; rerunning the static
                // initializer restores every default of that class, and a class without one is
                // skipped.
                typeof(MainWorker).Assembly.GetType("ZalleDor." + name.Split('.')[0]).TypeInitializer?.Invoke(null, null);
            }
            // All three paths point into the new folder, with the log file under Shared.
            MainWorker.userPathSettings = folder;
            MainWorker.userPathShared = Path.Combine(folder, "Shared");
            MainWorker.userPathFile = Path.Combine(MainWorker.userPathShared, "RookieRoundup.db");
            // The contact list is static and outlives every window, so it is emptied here.
            QSOList.QSOlist.Clear();
            return folder;
        }

        /// <summary>
        /// Loads the settings of the current folder and shows a new main window.
        /// </summary>
        public static Form1 Start()
        {
            //a new program has no windows: close any an earlier test left open
            while (Application.OpenForms.Count > 0)
            {
                // Dispose removes the form from OpenForms, so index 0 is always the next one and
                // the loop ends.
                Application.OpenForms[0].Dispose();
            }
            // Settings are loaded first and the window is created afterwards, so a restarted
            // window shows the saved values.
            MainWorker.LoadSettings();
            //as under Application.Run: the saving thread reports back on the window's thread
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form1 f = new Form1();
            last = f;
            f.Show();
            // Gives the window 800 ms to finish its load-time work before the test touches it.
            Pump(800);
            return f;
        }

        public static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts a stand-in of stubs/StandIns in this process and waits until it takes connections on its port.
        /// </summary>
        public static void RunStandIn(Action<string[]> run, int port)
        {
            new System.Threading.Thread(() => run(new[] { port.ToString() })) { IsBackground = true }.Start();
            // Up to 100 tries with 50 ms of pumping each, about 5 s; after that it returns without
            // an error.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new System.Net.Sockets.TcpClient("localhost", port).Close();  //as the program reaches it, whichever address "localhost" gives first
                    return;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    Pump(50);
                }
            }
        }

        public static void Close(Form1 f)
        {
            // Pumped briefly so that work posted back to the window thread during closing runs
            // before the test checks files.
            f.Close();
            Pump(100);
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // A do loop so at least one DoEvents runs even for 0 ms.
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// Pumps until done, or for at most the given time.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // done is checked before each pump; on timeout this returns quietly, so the caller's
            // assertion reports the failure.
            while (!done() && DateTime.Now < end)
            {
                Pump(10);
            }
        }

        public static T Get<T>(object owner, string name)
        {
            // Finds public and non-public, instance and static fields declared on the object's own
            // type; a private field of a base class is not found, and a wrong name gives a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            // Instance methods only, and args must match the method's parameters in number and
            // type.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        public static ToolStripMenuItem MenuItem(Form1 f, string name)
        {
            return FindItem(Get<MenuStrip>(f, "menuStrip1").Items, name);
        }

        private static ToolStripMenuItem FindItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                // Searches depth-first through submenus; separators and other non-menu items are
                // skipped, and null means no item has that name.
                ToolStripMenuItem found = menuItem == null ? null : menuItem.Name == name ? menuItem : FindItem(menuItem.DropDownItems, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Answers the next message boxes (or other modal dialogs) that open, in turn, with the given results.
        /// </summary>
        public static void AnswerDialogs(params DialogResult[] answers)
        {
            System.Collections.Generic.Queue<DialogResult> queue = new System.Collections.Generic.Queue<DialogResult>(answers);
            // A dialog stays visible until its modal loop ends, so remembering the last one
            // answered keeps it from taking a second answer.
            Form answered = null;
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    // Only one dialog is answered per 100 ms tick.
                    if (open.Modal && open != answered && open.Visible)
                    {
                        answered = open;
                        open.DialogResult = queue.Dequeue();
                        if (queue.Count == 0)
                        {
                            // Stopping at zero means Dequeue never runs on an empty queue; if
                            // fewer dialogs open than answers were given, the timer keeps ticking.
                            t.Stop();
                        }
                        return;
                    }
                }
            };
            t.Start();
        }
    }
}
