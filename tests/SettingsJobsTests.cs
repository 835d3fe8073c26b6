/*
 * Drives the settings forms, relink, views, year switch and utility items of a loaded home window,
 * and the migration and relink routines behind them, checking the files each one writes. start
 * installs a sample and loads the window, and open clicks a menu item and waits for the form of
 * the given type. press clicks a button and returns the text of the message box it raises. log
 * reads error.txt, and links reads the Connect strings of a database's tables from its JSON form.
 * Tests that change files after loading first call migrated, so the start-up migration thread does
 * not run alongside their edits.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using sync;
using sync.AUTO_DATABASE_BACKUP;
using sync.HOME;
using sync.USER;
using Xunit;

namespace tests
{
    /// <summary>
    /// The settings, relink, views and utility jobs, each started from its menu item or button of a
    /// loaded home window, and the rules they rest on.
    /// </summary>
    [Collection("program")]
    public class SettingsJobsTests : IDisposable
    {
        /// <summary>
        /// Installation.Exe is read once; every path below is built by appending to it.
        /// </summary>
        static readonly string Exe = Installation.Exe;

        public void Dispose()
        {
            Installation.Close();
        }

        static home start(string sample)
        {
            Installation.Install(sample);
            return Installation.Start();
        }

        static T open<T>(home window, string item) where T : Form
        {
            Installation.Menu(window, item);
            // Waits up to 5 for the form to appear and then returns it, or null if it never did.
            Installation.Pump(() => Installation.Open<T>() != null, 5);
            return Installation.Open<T>();
        }

        static string press(Form form, string button)
        {
            // MessageBoxSays runs the click and returns the message shown, so a refusal and a save
            // can be told apart.
            return Installation.MessageBoxSays(() => Installation.Click(form, button));
        }

        static string log()
        {
            // Returns empty text when nothing has been logged yet, so Contains checks fail rather
            // than throw.
            return File.Exists(Exe + "error.txt") ? File.ReadAllText(Exe + "error.txt") : "";
        }

        static string[] links(string mdb)
        {
            // The MDB is read through its JSON file beside it; each table definition's Connect
            // string is returned in table order.
            return JObject.Parse(File.ReadAllText(Exe + mdb + ".json"))["TableDefs"].Select(t => (string)t["Connect"]).ToArray();
        }

        [Fact]
        public void EditPathForAccessRefusesBlankThenSavesAndRelinks()
        {
            home window = start("empire-trading-access");
            editAccessPath form = open<editAccessPath>(window, "toolbtn_accessPathEdit");
            Assert.Equal(Exe + "data/EMP2526.MDB", Installation.Text(form, "txt_path"));
            // A single space counts as blank: the save is refused and accessConn.txt keeps the old
            // path.
            Installation.Type(form, "txt_path", " ");
            Assert.Equal("Please fill all Details", press(form, "BTN_SAVE"));
            Assert.Equal(Exe + "data/EMP2526.MDB", File.ReadAllText(Exe + "Auser/accessConn.txt"));
            // The new path must point at an existing file, so the database is copied under a new
            // name first.
            File.Copy(Exe + "data/EMP2526.MDB", Exe + "data/NEW2526.MDB");
            Installation.Type(form, "txt_path", Exe + "data/NEW2526.MDB");
            Assert.Equal("Saved", press(form, "BTN_SAVE"));
            Assert.Equal(Exe + "data/NEW2526.MDB", File.ReadAllText(Exe + "Auser/accessConn.txt"));
            // Saving also copies the database to DB/CURRENT_YEAR/backup.mdb and relinks every
            // table of DATA_CURRENT_YEAR.MDB to that copy.
            Assert.True(File.Exists(Exe + "DB/CURRENT_YEAR/backup.mdb"));
            Assert.All(links("DATA_CURRENT_YEAR.MDB"), c => Assert.Equal(";DATABASE=" + Exe + "DB\\CURRENT_YEAR\\backup.mdb", c));
        }

        [Fact]
        public void EditPathForSqlRefusesBlankThenSaves()
        {
            home window = start("empire-trading-sql");
            editSqlConnPath form = open<editSqlConnPath>(window, "toolbtn_sqlPathEdit");
            Assert.Equal("127.0.0.1", Installation.Text(form, "txt_serverName"));
            Assert.Equal("EMP2526", Installation.Text(form, "txt_databaseName"));
            // An empty password is refused like any other blank field.
            Installation.Type(form, "txt_Password", "");
            Assert.Equal("Please fill all Details", press(form, "BTN_SAVE"));
            Installation.Type(form, "txt_Password", "new");
            Assert.Equal("Saved", press(form, "BTN_SAVE"));
            JObject saved = JObject.Parse(File.ReadAllText(Exe + "Auser/sqlConn.json"));
            Assert.Equal("new", (string)saved["Password"]);
            Assert.Equal("EMP2526", (string)saved["databaseName"]);
            // connStringSql builds its string from the saved settings, so the new password shows
            // up in it.
            Assert.Contains("Pwd=new;", relink.connStringSql());
        }

        [Fact]
        public void UserShowsTheSettingsAndSavesAnEdit()
        {
            home window = start("empire-trading-access");
            userSettings form = open<userSettings>(window, "uSERToolStripMenuItem");
            // The user form shows the stored GSTIN and port before any edit.
            Assert.Contains("GSTIN :24ABCDE1234F1Z5", Installation.Text(form, "lbl_user"));
            Assert.Equal("8080", Installation.Text(form, "txt_port"));
            Installation.Type(form, "txt_interval", "5");
            Assert.Equal("Saved", press(form, "BTN_SAVE"));
            JObject saved = JObject.Parse(File.ReadAllText(Exe + "user.json"));
            Assert.Equal("5", (string)saved["interval"]);
            Assert.Equal("24ABCDE1234F1Z5", (string)saved["GSTIN"]);
            // Fields that are not on the form, such as GSTIN and ExE, keep their stored values
            // when the edit is saved, and home.user picks up the new interval at once.
            Assert.Equal("WWVz", (string)saved["ExE"]);
            Assert.Equal("5", home.user.interval);
        }

        [Fact]
        public void PasswordEncryptionEncodesTheText()
        {
            home window = start("empire-trading-access");
            PASSWORD_ENCRYPTION form = open<PASSWORD_ENCRYPTION>(window, "pASSWORDENCRYPTToolStripMenuItem");
            Installation.Type(form, "txt_text", "secret");
            Installation.Click(form, "BTN_ENCRYPT");
            // The expected value is the encoded text of "secret" as the form produces it.
            Assert.Equal("c2VjcmV0", Installation.Text(form, "txt_encoded"));
        }

        [Fact]
        public void ErrorShowsTheErrorLog()
        {
            home window = start("empire-trading-access");
            Myf.writeError("a logged fault");
            error form = open<error>(window, "eRRORToolStripMenuItem");
            // The log reaches the form after it opens, so the test waits for the text rather than
            // reading it at once.
            Assert.True(Installation.Pump(() => Installation.Text(form, "txt_error").Contains("a logged fault"), 5));
        }

        [Fact]
        public void BackupPathSetSavesTheWatchedFolders()
        {
            home window = start("empire-trading-access");
            backupPathSet form = open<backupPathSet>(window, "SETAUTODATABASEBACKUPPATHToolStripMenuItem");
            // Extensions are shown as saved, in capitals.
            Assert.Equal("RAR", Installation.Text(form, "txt_extensions"));
            Installation.Type(form, "txt_paths", "");
            Assert.Equal("Please fill all Details", press(form, "BTN_SAVE"));
            // A refused save writes no file at all.
            Assert.False(File.Exists(Exe + "Auser/autoDataBaseBackUpPath.txt"));
            Installation.Type(form, "txt_paths", "/backups/a\n/backups/b");
            Installation.Type(form, "txt_extensions", "rar\nzip");
            Assert.Equal("Saved", press(form, "BTN_SAVE"));
            Assert.Equal(new[] { "/backups/a", "/backups/b" }, File.ReadAllLines(Exe + "Auser/autoDataBaseBackUpPath.txt"));
            // Paths are saved one per line as typed, and extensions are upper-cased.
            Assert.Equal(new[] { "RAR", "ZIP" }, File.ReadAllLines(Exe + "Auser/extension.txt"));
        }

        [Fact]
        public void RelinkPointsTheLinkedTablesAtBackupMdbInAccessMode()
        {
            home window = start("empire-trading-access");
            Installation.Menu(window, "toolbtn_relinkMdbFile");
            string[] connects = links("DATA_CURRENT_YEAR.MDB");
            // All 13 linked tables of the current year's MDB must point at the copied backup.mdb,
            // with backslashes in the path.
            Assert.Equal(13, connects.Length);
            Assert.All(connects, c => Assert.Equal(";DATABASE=" + Exe + "DB\\CURRENT_YEAR\\backup.mdb", c));
        }

        [Fact]
        public void RelinkPointsTheLinkedTablesAtTheSqlServerInSqlMode()
        {
            home window = start("empire-trading-sql");
            Installation.Menu(window, "toolbtn_relinkMdbFile");
            // In SQL mode every table gets the ODBC string built from the saved server, port,
            // database and login.
            Assert.All(links("DATA_CURRENT_YEAR.MDB"), c => Assert.Equal("DRIVER={SQL Server};SERVER=127.0.0.1;PORT=1433;DATABASE=EMP2526;Uid=sync;Pwd=sync;Trusted_Connection=no", c));
        }

        [Fact]
        public void ResetViewsSendsItsStatementsAndTheProgramGoesOn()
        {
            home window = start("empire-trading-sql");
            Installation.Menu(window, "rESETVIEWSToolStripMenuItem");
            string errors = log();
            // The statements and the server's syntax error all reach error.txt, and the window
            // stays open.
            Assert.Contains("drop view [APP_EVRARO_VW_OS_JOBWORK_ALL]", errors);
            Assert.Contains("CREATE VIEW [dbo].[APP_VW_REGISTER_SALES_SUMMARY]", errors);
            Assert.Contains("syntax error", errors);
            Assert.True(window.Visible);
        }

        [Fact]
        public void YearComboReloadsPathsAndYearCode()
        {
            home window = start("empire-trading-access");
            ComboBox year = (ComboBox)window.Controls.Find("cmb_year", true).Single();
            // Index 1 picks last year: FILE_NAME, the year code, the MDB path and the json folder
            // all change, and the folder is created. Index 0 brings back the current year.
            year.SelectedIndex = 1;
            Assert.Equal("LAST_YEAR", home.FILE_NAME);
            Assert.Equal("2425", home.year);
            Assert.Equal(Exe + "DATA_LAST_YEAR.MDB", home.mdbPath);
            Assert.Contains("\\2425\\json\\", home.localJsonPath);
            Assert.True(Directory.Exists(Exe + home.localJsonPath.Replace('\\', '/')));
            year.SelectedIndex = 0;
            Assert.Equal("2526", home.year);
            Assert.Equal(Exe + "DATA_CURRENT_YEAR.MDB", home.mdbPath);
        }

        [Fact]
        public void RunInBackgroundHidesAndTrayRestoreBringsBack()
        {
            home window = start("empire-trading-access");
            Installation.Click(window, "btn_runInBackground");
            Assert.False(window.Visible);
            // Hiding the window to run in the background sets the static firstload flag, which is
            // reset at the end for later tests.
            Assert.True(home.firstload);
            Installation.Menu(window, "restoreToolStripMenuItem");
            Assert.True(window.Visible);
            Assert.Equal(FormWindowState.Normal, window.WindowState);
            home.firstload = false;
        }

        /// <summary>
        /// Lets the start-up migration thread of the load finish before a test changes the files.
        /// </summary>
        static void migrated()
        {
            // The migration writes uninstallService.bat, and its presence is taken as the sign
            // that the thread is done.
            Assert.True(Installation.Pump(() => File.Exists(Exe + "bat/uninstallService.bat")));
        }

        [Fact]
        public void StartUpMigrationMovesOldSettingsAndWritesBatFiles()
        {
            start("empire-trading-access");
            migrated();
            // Recreates an older layout: no bat folder, old Home.exe, exeUpdater.exe and cldf.json
            // files, the Access path in userEpath.txt and the SQL settings in userpath.php.
            Directory.Delete(Exe + "bat", true);
            foreach (string old in new[] { "Home.exe", "exeUpdater.exe", "cldf.json" }) File.WriteAllText(Exe + old, "");
            File.Move(Exe + "Auser/accessConn.txt", Exe + "userEpath.txt");
            File.WriteAllText(Exe + "Auser/userpath.php", "<?php\n127.0.0.1\nEMP2425\nsync\nsync\nno\n");
            // Migration must remove the old files and move the path back to accessConn.txt. It
            // must also turn userpath.php into sqlConn.json with the current year's database name
            // and write five files into bat.
            oldToNewFunction.start();
            Assert.False(new[] { "Home.exe", "exeUpdater.exe", "cldf.json" }.Any(old => File.Exists(Exe + old)));
            Assert.Equal(Exe + "data/EMP2526.MDB", File.ReadAllText(Exe + "Auser/accessConn.txt"));
            JObject sql = JObject.Parse(File.ReadAllText(Exe + "Auser/sqlConn.json"));
            Assert.Equal("EMP2526", (string)sql["databaseName"]);
            Assert.Equal("sync", (string)sql["userName"]);
            Assert.Equal("\"C:\\xampp\\apache\\bin\\httpd.exe\" -k start", File.ReadAllText(Exe + "bat/startService.bat"));
            Assert.Equal(5, Directory.GetFiles(Exe + "bat").Length);
        }

        /// <summary>
        /// The year change ends in a restart (Application.Restart, which the test host, having no
        /// entry assembly, refuses with NotSupportedException).
        /// </summary>
        [Fact]
        public void YearChangeReplacesOnlyLastYearsCodeThenRestarts()
        {
            start("empire-trading-access");
            migrated();
            // Pointing accessConn.txt at last year's MDB makes the next run change the year code
            // in the path.
            File.WriteAllText(Exe + "Auser/accessConn.txt", Exe + "data/EMP2425.MDB");
            // Record.Exception catches the refused restart so that the files can still be checked
            // afterwards.
            Exception restart = Record.Exception(() => oldToNewFunction.start());
            Assert.Contains("'Restart' is not supported", restart.ToString());
            Assert.Equal(Exe + "data/EMP2526.MDB", File.ReadAllText(Exe + "Auser/accessConn.txt"));
            // backup.mdb must be a byte-for-byte copy of the new year's MDB.
            Assert.Equal(File.ReadAllBytes(Exe + "data/EMP2526.MDB"), File.ReadAllBytes(Exe + "DB/CURRENT_YEAR/backup.mdb"));
            // A second run finds the path already on the current year; it returns without
            // restarting and leaves the path unchanged.
            oldToNewFunction.start();
            Assert.Equal(Exe + "data/EMP2526.MDB", File.ReadAllText(Exe + "Auser/accessConn.txt"));
        }

        [Fact]
        public void WindowsOnlyItemsWriteTheirErrorAndTheProgramGoesOn()
        {
            home window = start("empire-trading-access");
            migrated();
            // The log is removed so that only errors from these two items are found.
            File.Delete(Exe + "error.txt");
            Installation.Menu(window, "toolBtn_installService");
            Installation.Menu(window, "cREATEDESKTOPSHORTCUTToolStripMenuItem");
            // Each item logs the name of the method that failed.
            Assert.Contains("runBatcFile", log());
            Assert.Contains("CreateShortcut", log());
            Assert.True(window.Visible);
        }

        /// <summary>
        /// NOTE PAD's handler throws here (no notepad.exe). Under Program.Main's message loop, Mono
        /// hands a click handler's error to Application.OnThreadException, as done here; the
        /// program's handler writes it to the log and the loop goes on.
        /// </summary>
        [Fact]
        public void NotePadsErrorIsLoggedAndTheProgramGoesOn()
        {
            Installation.Install("empire-trading-access");
            bool clicked = false;
            // This WinForms timer ticks inside the message loop that Program.Main runs, which lets
            // the test act on the window once it exists.
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                home window = Installation.Open<home>();
                // The window may not be loaded yet on the first ticks.
                if (window == null) return;
                if (clicked)
                {
                    // Reached only while Mono's own dialog (no handler) holds the click.
                    Application.OpenForms.OfType<ThreadExceptionDialog>().ToList().ForEach(d => d.Close());
                    return;
                }
                clicked = true;
                // exePath is set again so that the log is written to this installation's folder.
                home.exePath = Exe;
                try
                {
                    Installation.Menu(window, "BTN_NOTEPAD");
                }
                catch (Exception ex)
                {
                    Application.OnThreadException(ex);
                }
                // Stopping the timer and closing the window ends the loop, so the Invoke below
                // returns.
                timer.Stop();
                window.Close();
            };
            timer.Start();
            // Program.Main is non-public and static, so it is found and called by reflection; the
            // call blocks until the window closes.
            typeof(home).Assembly.GetType("sync.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            timer.Dispose();
            Assert.Contains("BTN_NOTEPAD_Click", log());
        }

        [Fact]
        public void RelinkCopiesTheYearsCompanyMdbAndZipsTheEarlierCopy()
        {
            start("empire-trading-access");
            migrated();
            File.WriteAllText(Exe + "data/EMP2425.MDB", "last year");
            Directory.CreateDirectory(Exe + "DB/LAST_YEAR");
            File.WriteAllText(Exe + "DB/LAST_YEAR/backup.mdb", "earlier copy");
            Directory.CreateDirectory(Exe + "BACKUP_SAFE_LOCAL");
            File.WriteAllText(Exe + "BACKUP_SAFE_LOCAL/old.zip", "");
            // old.zip is aged 16 days and recent.zip is new; the relink must remove the first and
            // keep the second.
            File.SetLastAccessTime(Exe + "BACKUP_SAFE_LOCAL/old.zip", DateTime.Now.AddDays(-16));
            File.WriteAllText(Exe + "BACKUP_SAFE_LOCAL/recent.zip", "");
            // The earlier backup.mdb must be zipped into BACKUP_SAFE_LOCAL before last year's MDB
            // replaces it.
            relink.copyMdbOrSqlConnDatabasePath(Exe + "DATA_LAST_YEAR.MDB", "LAST_YEAR");
            Assert.Equal("last year", File.ReadAllText(Exe + "DB/LAST_YEAR/backup.mdb"));
            string[] kept = Directory.GetFiles(Exe + "BACKUP_SAFE_LOCAL").Select(Path.GetFileName).ToArray();
            Assert.DoesNotContain("old.zip", kept);
            Assert.Contains("recent.zip", kept);
            // The only other file left is the new ZIP, and it must hold the earlier copy.
            string zipped = Directory.GetFiles(Exe + "BACKUP_SAFE_LOCAL").Single(f => !f.EndsWith("recent.zip"));
            using (ZipFile zip = ZipFile.Read(zipped))
            {
                Assert.Equal("earlier copy", new StreamReader(zip["backup.mdb"].OpenReader()).ReadToEnd());
            }
        }

        [Fact]
        public void RelinkWithoutTheAccessPathFileLogsItAndCopiesNothing()
        {
            start("empire-trading-access");
            migrated();
            File.Delete(Exe + "Auser/accessConn.txt");
            // Without accessConn.txt, the relink logs that the path is missing and writes no
            // backup.mdb.
            relink.copyMdbOrSqlConnDatabasePath(home.mdbPath, "CURRENT_YEAR");
            Assert.Contains("accessMdb DatabasePath not Found", log());
            Assert.False(File.Exists(Exe + "DB/CURRENT_YEAR/backup.mdb"));
        }
    }
}
