using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using sync.HOME;
using Xunit;

namespace tests
{
    /// <summary>
    /// The tests' installation: the test output folder is the exe folder (home_Load takes it from
    /// the AppDomain), a sample of stubs/samples is copied into it, and the program's window is
    /// started in this process, with its messages pumped while a test waits.
    /// </summary>
    public static class Installation
    {
        public static readonly string Exe = exeFolder();
        public static readonly string Repo = findRepo();
        public static readonly string ApiData = Environment.GetEnvironmentVariable("SYNC_API_DATA") ?? "/tmp/sync-api";

        static string exeFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
        }

        static string findRepo()
        {
            string dir = Exe;
            while (!File.Exists(Path.Combine(dir, "sync.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>
        /// Clears what an earlier test left and copies the sample (none: no settings at all).
        /// </summary>
        public static void Install(string sample, string database = "empire")
        {
            foreach (string dir in new[] { "js", "ZIP", "DB", "Auser", "BACKUP_SAFE_LOCAL", "firebase-storage", "bat", "data" })
            {
                if (Directory.Exists(Exe + dir)) Directory.Delete(Exe + dir, true);
            }
            foreach (string file in Directory.GetFiles(Exe).Where(f => f.EndsWith(".txt") || f.EndsWith(".json") && !f.EndsWith("runtimeconfig.json") && !f.EndsWith("deps.json") && !f.EndsWith("xunit.runner.json") || f.ToUpper().Contains(".MDB")))
            {
                File.Delete(file);
            }
            Environment.CurrentDirectory = Exe;
            Environment.SetEnvironmentVariable("PGDATABASE", database);
            home.allError = "";
            home.ServerSyncInProcess = false;
            if (sample != null)
            {
                Process.Start(new ProcessStartInfo("sh", "stubs/samples/install.sh " + sample + " " + Exe) { WorkingDirectory = Repo, UseShellExecute = false }).WaitForExit();
            }
        }

        /// <summary>
        /// Shows the program's window, as Program.Main does, and lets its Load run.
        /// </summary>
        public static home Start()
        {
            home window = new home();
            window.Show();
            // The test host's folder lacks the closing separator an exe's folder has: the paths that
            // home_Load made from it are made again, as the menu's actions do.
            home.exePath = Exe;
            if (home.user.GSTIN != null)
            {
                home.refereshUserData();
            }
            Pump(() => false, 1);
            return window;
        }

        public static bool Pump(Func<bool> until, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        public static string Text(Form form, string control)
        {
            return form.Controls.Find(control, true).Single().Text;
        }

        /// <summary>
        /// Clicks one of the window's menu items, as the user does.
        /// </summary>
        public static void Menu(home window, string item)
        {
            ((ToolStripItem)typeof(home).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).PerformClick();
        }

        public static void Type(Form form, string control, string text)
        {
            form.Controls.Find(control, true).Single().Text = text;
        }

        public static void Click(Control parent, string button)
        {
            ((Button)parent.Controls.Find(button, true).Single()).PerformClick();
        }

        /// <summary>
        /// Runs the action and closes the MessageBox it opens (modal under Mono), giving its text.
        /// </summary>
        public static string MessageBoxSays(Action action)
        {
            string said = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    said = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                timer.Start();
                action();
                Pump(() => said != null, 30);
            }
            return said;
        }

        public static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        public static void Close()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }
    }

    [CollectionDefinition("program", DisableParallelization = true)]
    public class ProgramCollection { }
}
