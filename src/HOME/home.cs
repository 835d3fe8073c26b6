/*
 * Drives the tray window that starts every sync pass, and keeps static state (loaded user
 * settings, derived paths, progress controls, flags) that other classes read through home.X.
 * Startup loads user.json, opens the login form when no GSTIN is present, derives the database and
 * JSON paths for the selected year, and arms the local, server, auto-update and backup timers.
 * Each server or local pass reloads settings, relinks the database, then syncStart picks a branch
 * from the software_name markers. The ACCOUNTA branch starts an external program and polls
 * fileIsReady.txt until it reads "true", then runs the sync on the UI thread.
 */
using Google.Cloud.Firestore;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using sync.AUTO_DATABASE_BACKUP;
using sync.DOWNLOAD_UPDATE;
using sync.SOLVAVIA;
using sync.EVRARO;
using sync.LOGIN;
using sync.USER;
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace sync.HOME
{
    public partial class home : Form
    {
        public static string allError = "";
        public static string TIME_FOR_UPDATE = "";
        public static string TIME_FOR_UPDATE_IN_MILI = "";
        public static string Lfolder = "UNIQUE";
        public static string extraPath = "";
        public static string FILE_NAME = "";
        public static string year = "";
        public static string mdbPath = "";
        public static string DatabasePath = "";

        [DllImport("user32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        private const int SC_CLOSE = 0xF060;
        private const int MF_BYCOMMAND = 0x00000000;
        private const int MF_DISABLED = 0x00000002;

        /// <summary>
        /// CLDB and CLNT are copied from the loaded user on startup and are not refreshed by
        /// refereshUserData; CLDB is part of both JSON folder paths.
        /// </summary>
        public static string CLDB = "", CLNT = "";
        public static string localJsonPath = "", tmbPreviosPath = "";
        public static string SQL = "", http = "", email = "", MobileNo = "", encOT = "";
        public static string ServerLocation = "";
        public static string exePath = "";
        /// <summary>
        /// task is reset to 0 at the start of every syncStart pass.
        /// </summary>
        public static int task = 0, fileDone = 0;
        public static string software_name = "";

        public static User user = new User();
        public static OdbcConnection conn, sqlConn;
        /// <summary>
        /// "true" marks a server pass and "" marks a local pass; the third command-line argument
        /// can also set it.
        /// </summary>
        public static string serverSync = "true";
        public static bool firstload = false;
        /// <summary>
        /// Set by serverSyncStart; while it is true, localSyncStart returns without doing anything.
        /// </summary>
        public static bool ServerSyncInProcess = false;

        /// <summary>
        /// Static handles to this form's controls, so that code outside the form can report
        /// progress on them.
        /// </summary>
        public static Label persentProgress;
        public static ProgressBar pb;

        public static int firebaseProgress = 0;
        public static string firebaseUrl = "";
        public static bool isConnOk = false;

        public static Button btn_cancel;
        public static int LocalTimer_Tick, ServerTimer_Tick;

        public static Label headLbl, lbl_versionCode;
        public static ComboBox Cmb_year_selected;
        /// <summary>
        /// The running instance, assigned in home_Load before any timer starts.
        /// </summary>
        public static home Current;
        public static System.Timers.Timer AccountaFileRedayCheckTimer;
        public static ProgressBar progressBar_firebaseMain;
        public static Label lbl_persentfirebaseMain, main_btn_LocalIp, lbl_path_main;
        public static string autoBackupPermission = "";

        public static FirestoreDb fbdatabase;

        public home()
        {
            InitializeComponent();

            // On .NET Framework 4.5 the default protocol set does not include TLS 1.2, so it is
            // forced here before any HTTP or cloud call.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // With this handler attached, HTTPS connections succeed only when the certificate has
            // no SslPolicyErrors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        private void home_Load(object sender, EventArgs e)
        {
            exePath = AppDomain.CurrentDomain.BaseDirectory;

            homeAlertGroupBox.Visible = false;


            resizeForm(260);

            // Greys out Close in the window's system menu, which also disables the title-bar X, so
            // the window can only be hidden or left through the quit menu items.
            IntPtr hMenu = GetSystemMenu(this.Handle, false);
            EnableMenuItem(hMenu, SC_CLOSE, MF_BYCOMMAND | MF_DISABLED);

            lbl_versionCode = lbl_versionNo;



            Myf.exeUpdateCheck();

            Current = this;
            main_btn_LocalIp = btn_LocalIp;
            headLbl = label1;
            Cmb_year_selected = cmb_year;
            Cmb_year_selected.SelectedIndex = 0;
            FILE_NAME = Cmb_year_selected.Text;
            year = Myf.getYear(FILE_NAME);
            pb = progressBar1;
            progressBar_firebaseMain = progressBar_firebase;
            persentProgress = lbl_progress;
            lbl_persentfirebaseMain = lbl_persentfirebase;
            lbl_path_main = lbl_path;
            // gettingUserJson returns an object with every field null when user.json is missing or
            // unreadable, so a null GSTIN means there are no usable settings.
            user = gettingUserJson();
            if (user.GSTIN == null)
            {
                login frm = new login();
                frm.Show();
                frm.BringToFront();
                // Hides this form and returns before any timer or thread starts, so nothing syncs
                // until a login happens.
                this.Hide();
                return;
            }
            SQL = user.SQL;
            CLDB = user.ClDb;
            http = user.http;
            ServerLocation = user.serverLocation;
            email = user.email;
            MobileNo = user.MobileNo;
            encOT = user.encOT;

            // exePath ends with a separator, so GetDirectoryName trims only that separator; for
            // example "C:\apps\shopA\" gives "C:\apps\shopA", and GetFileName then gives "shopA".
            Lfolder = Path.GetFileName(Path.GetDirectoryName(exePath));
            extraPath = Myf.getExtraPath();
            lbl_domain.Text = extraPath == "" ? "D:1" : extraPath;

            CLNT = user.Clnt;

            string startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);


            // A shortcut in the user's Startup folder makes the tool start at logon; it is created
            // on every load.
            Myf.CreateShortcut("GALMERIX_" + Lfolder, startupFolderPath, exePath + "sync.exe");

            string[] arrAllArgs = Environment.GetCommandLineArgs();
            // Index 0 is the program path, so more than three entries means three caller
            // arguments: year, file name and server-sync flag, which override the combo-box
            // values. The file name is also selected in the combo box, from which every pass takes
            // the file name and its year code (refereshUserData).
            if (arrAllArgs.Length > 3)
            {
                Cmb_year_selected.Text = arrAllArgs[2];
                year = arrAllArgs[1];
                FILE_NAME = arrAllArgs[2];
                serverSync = arrAllArgs[3];
            }
            // For example, exePath "C:\apps\shopA\", filepathname "DATA" and FILE_NAME
            // "CURRENT_YEAR" give "C:\apps\shopA\DATA_CURRENT_YEAR.MDB".
            mdbPath = exePath + user.filepathname + "_" + FILE_NAME + ".MDB";
            // A relative path keyed by year; code that opens it in Explorer prefixes exePath.
            // tmbPreviosPath below is the same path keyed by FILE_NAME instead.
            localJsonPath = "js\\" + user.api + CLDB + user.token + "\\" + year + "\\json\\";
            lbl_path_main.Text = mdbPath;
            DatabasePath = Myf.readFile(exePath + "Auser\\accessConn.txt");

            tmbPreviosPath = "js\\" + user.api + CLDB + user.token + "\\" + FILE_NAME + "\\json\\";
            Myf.createFolderCheck(localJsonPath);

            software_name = user.software_name;
            lbl_softwaresType.Text = software_name;

            btn_LocalIp.Text = Myf.GetLocalIPAddress() + ":" + user.port;
            lbl_gstin.Text = "GSTIN :" + user.GSTIN;

            lbl_mobile.Text = "MOBILE :" + user.MobileNo;

            lbl_interval.Text = "INTERVAL :" + user.StorageInterval + " MIN.";

            notifyIcon1.Text = Lfolder;
            Text = "GALMERIX_" + Lfolder;

            // phpAutoUpdate is in minutes; for example 30 becomes 1800000 ms. Convert.ToInt32 of a
            // null string gives 0, which leaves auto update off.
            int autoCompanyDetailsUpdateTime = (Convert.ToInt32(user.phpAutoUpdate)) * 60 * 1000;
            if (autoCompanyDetailsUpdateTime > 0)
            {
                autoUpdateTimer.Interval = autoCompanyDetailsUpdateTime;
                autoUpdateTimer.Start();
                // The first auto update runs immediately on its own thread; later runs come from
                // autoUpdateTimer_Tick.
                Thread autoUpdateThread = new Thread(delegate ()
                {
                    autoUpdate.start();
                });
                autoUpdateThread.Start();
            }

            // Runs oldToNewFunction.start on every load, on a separate thread so the form keeps
            // loading.
            Thread oldToNewThread = new Thread(delegate ()
            {
                oldToNewFunction.start();
            });
            oldToNewThread.Start();

            string EXE = Myf.Base64Decode(user.ExE);

            // Any decoded value other than "No" takes this branch: the expiry message is shown and
            // the method returns before setInterval, so no sync timer is started.
            if (EXE == "Yes" || EXE != "No")
            {
                Thread th = new Thread(LOGIN_VERIFY.loginVerify);
                th.Start();
                lbl_progress.Text = "Your Version Is expired";
                lbl_progress.ForeColor = Color.Red;
                return;
            }

            // For EVRARO installs the query setup runs once on load, before the first sync pass.
            if (software_name.Contains("EVRARO") == true)
            {
                if (software_name.Contains("TRADING") == true)
                {
                    sync.EVRARO.EVRARO_QryAdd.start();
                }
                else
                {
                    sync.EVRARO.EVRARO_AG_QryAdd.start();
                }
            }
            setInterval();

            Thread verifyThread = new Thread(LOGIN_VERIFY.loginVerify);
            verifyThread.Start();
        }
        private void setInterval()
        {
            // Converts the two intervals from minutes to milliseconds; a timer whose value is not
            // positive (or, for the local one, not a number) is never started.
            int localTime = 0;
            try
            {
                localTime = (Convert.ToInt32(user.interval)) * 60 * 1000;
            }
            catch (Exception exception)
            {
                Myf.writeError(exception.ToString());
            }
            int serverTime = (Convert.ToInt32(user.StorageInterval)) * 60 * 1000;
            if ((localTime > 0))
            {
                // For example, an interval of 5 gives 300000 ms, and the timer gets 300010.
                syncLocalTimer.Interval = localTime + 10;
                syncLocalTimer.Start();
            }

            if ((serverTime > 0))
            {
                syncServerTimer.Interval = serverTime;
                syncServerTimer.Start();
                // A positive server interval also triggers one server pass immediately instead of
                // waiting for the first tick.
                serverSyncStart();
            }


            try
            {
                // Only the sign of this value is used here; the backup timer keeps the interval
                // set in the designer.
                int autoBackupInterval = (Convert.ToInt32(user.autoBackupPermission)) * 60 * 1000;
                if (autoBackupInterval > 0)
                {
                    autoDataBaseBackupTimer.Start();
                }
            }
            catch (Exception exception)
            {
                Myf.writeError(exception.ToString());
            }
        }

        private void toolbtn_startTradingSync_Click(object sender, EventArgs e)
        {
            serverSyncStart();
        }

        private void toolbtn_downloadwin_Click(object sender, EventArgs e)
        {
            // Picks the 32-bit installer when the process is not running as 64-bit.
            string downloadLink = "https://briretia.com/ApplicationUpdate/WIN.exe";
            if (Environment.Is64BitProcess == false)
            {
                downloadLink = "https://briretia.com/ApplicationUpdate/WIN32.exe";
            }
            Process.Start(downloadLink);
        }

        public static User gettingUserJson()
        {
            // Deserializing "{}" gives a User with every field null, which is what callers receive
            // when reading or parsing fails.
            User Userdata = JsonConvert.DeserializeObject<User>("{}");
            try
            {
                using (StreamReader reader = new StreamReader(exePath + "\\user.json"))
                {
                    Userdata = JsonConvert.DeserializeObject<User>(reader.ReadToEnd()); reader.Close();
                }
            }
            catch (Exception exception)
            {
                Myf.writeError("---" + exception.ToString());
            }

            return Userdata;
        }

        private void toolbtn_sqlPathEdit_Click(object sender, EventArgs e)
        {
            editSqlConnPath frm = new editSqlConnPath();
            frm.Show();
        }

        private void toolbtn_accessPathEdit_Click(object sender, EventArgs e)
        {
            editAccessPath frm = new editAccessPath();
            frm.Show();
        }

        private void dOWNLOADAPACHESERVERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://briretia.com/ApplicationUpdate/apachePhp.exe");
        }

        private void toolbarBtn_msRedrist_Click(object sender, EventArgs e)
        {
            Process.Start("https://briretia.com/ApplicationUpdate/vc_redist.exe");
        }

        private void toolbtn_softwaresUpdate_Click(object sender, EventArgs e)
        {
            UPDATE_FORM frm = new UPDATE_FORM();
            frm.Show();
        }

        private void toolbtn_repair_mdbDatabase_Click(object sender, EventArgs e)
        {
        }

        private void toolbtn_openDatabaseFolder_Click(object sender, EventArgs e)
        {
            // localJsonPath is relative, so exePath is prefixed to open the real folder.
            Process.Start(exePath + localJsonPath);
        }

        private void toolbtn_exeFolerLocation_Click(object sender, EventArgs e)
        {
            Process.Start(exePath);
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = FormWindowState.Normal;
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Myf.closeForm();
        }

        private void toolBtn_exit_Click(object sender, EventArgs e)
        {
            Myf.closeForm();
        }

        private void openDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(exePath + localJsonPath);
        }

        private void btn_runInBackground_Click(object sender, EventArgs e)
        {
            // Setting firstload changes how the next server pass lays out and places the window.
            firstload = true;

            WindowState = FormWindowState.Minimized;
            this.Hide();
        }

        private void toolbtn_login_Click(object sender, EventArgs e)
        {
            login frm = new login();
            frm.Show();
        }

        private void mINIMIZEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
            this.Hide();
        }

        private void syncServerTimer_Tick(object sender, EventArgs e)
        {
            ServerTimer_Tick++;
            serverSyncStart();
        }

        private void syncLocalTimer_Tick(object sender, EventArgs e)
        {
            LocalTimer_Tick++;
            localSyncStart();
        }

        public void localSyncStart()
        {
            // A local pass never overlaps a server pass; the flag is set when serverSyncStart
            // begins.
            if (ServerSyncInProcess == true)
            {
                return;
            }

            progressBar_firebaseMain.Visible = false;
            lbl_persentfirebaseMain.Visible = false;
            lbl_localsync_tickCount.Text = LocalTimer_Tick.ToString();

            // Marks this pass as local for any code that reads serverSync.
            serverSync = "";
            // Settings and paths are reloaded before relinking, so the relink receives the mdbPath
            // of the currently selected year.
            refereshUserData();
            relink.copyMdbOrSqlConnDatabasePath(mdbPath, FILE_NAME);



            syncStart();

            syncLocalTimer.Start();



        }
        public void serverSyncStart()
        {
            // Set before anything else, so a local timer tick that fires during this pass is
            // skipped.
            ServerSyncInProcess = true;
            lbl_serverSync_tickCount.Text = ServerTimer_Tick.ToString();

            serverSync = "true";

            refereshUserData();
            relink.copyMdbOrSqlConnDatabasePath(mdbPath, FILE_NAME);
            // Every server pass brings the window back from the tray.
            Show();
            WindowState = FormWindowState.Normal;

            progressBar_firebaseMain.Visible = false;
            lbl_persentfirebaseMain.Visible = false;

            // firstload is false until the user minimizes or chooses to run in the background.
            // Until then, EMPIRE installs whose SQL string lacks "SQL_" show the enlarged window
            // with the terms box; after that they show the compact window.
            if (firstload == true)
            {
                if (software_name.Contains("EMPIRE") && !SQL.Contains("SQL_"))
                {
                    linklabelForDatabasePath.Text = exePath + "\\BACKUP_SAFE_LOCAL\\";
                    homeAlertGroupBox.Visible = false;
                    resizeForm(260);
                }

                // Pins the window to the bottom-right corner of the working area. For example, a
                // right edge of 1920 and a form width of 705 put its left edge at 1215.
                Rectangle r = Screen.GetWorkingArea(this);
                Location = new Point(r.Right - Size.Width, r.Bottom - Size.Height);

            }
            else
            {
                if (software_name.Contains("EMPIRE") && !SQL.Contains("SQL_"))
                {
                    linklabelForDatabasePath.Text = exePath + "\\BACKUP_SAFE_LOCAL\\";
                    resizeForm(450);
                    homeAlertGroupBox.Visible = true;
                }

            }
            syncStart();
            syncServerTimer.Start();
        }

        private void syncStart()
        {
            // Clears the per-pass state (connection flag, error text, task count and progress bar)
            // so that each pass reports only its own results.
            isConnOk = false;

            allError = "";

            headLbl.Text = " (" + FILE_NAME.ToUpper() + year + ")";

            task = 0;
            pb.Minimum = 0;
            pb.Maximum = 100;
            pb.Value = 0;
            if (software_name.Contains("EMPIRE") == true)
            {
                if (software_name.Contains("TRADING") == true)
                {
                    // Within EMPIRE trading, a SQL string containing "SQL_" selects the SQL query
                    // reset; otherwise the Access query builder runs.
                    if (SQL.Contains("SQL_"))
                    {
                        sync.SOLVAVIA.SOLVAVIA_SQL_QryAdd.reset();
                    }
                    else
                    {
                        sync.SOLVAVIA.AddNewQueryTR_access.createNewQuery();
                    }

                    Myf.syncStartTrading();
                }
                else
                {
                    Myf.syncStartAgency();
                }
            }
            else if (software_name.Contains("ACCOUNTA") == true)
            {
                // The flag is reset to "false" before the external program starts, so a "true"
                // left from an earlier run cannot trigger the sync immediately.
                File.WriteAllText(exePath + "\\fileIsReady.txt", "false");
                string exeFilePath = Myf.readFile(exePath + "\\Auser\\exePathForDbCreateReady.txt");
                try
                {
                    // The program is started from its own folder, because relative paths resolve
                    // against the working directory.
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.WorkingDirectory = Path.GetDirectoryName(exeFilePath);
                    startInfo.FileName = exeFilePath;
                    Process.Start(startInfo);
                    headLbl.Text = "Please wait background file in process";
                }
                catch (Exception e)
                {
                    headLbl.Text = "Error in exe path you given (" + exeFilePath + ")";
                    MessageBox.Show(e.ToString());
                }
                // Polling starts even when the launch failed; the sync then waits until
                // fileIsReady.txt says "true".
                AccountaLooperCheckerFileIsReady();
            }
            else if (software_name.Contains("EVRARO") == true)
            {
                if (software_name.Contains("TRADING") == true)
                {
                    Myf.syncStartEvraroTrading();
                }
                else
                {
                    Myf.syncStartEvraroAgency();
                }
            }
        }
        private void AccountaLooperCheckerFileIsReady()
        {
            // The poll interval is read in seconds from a file. If the file cannot be read, it is
            // recreated with "3" and the default of 3 is kept.
            string autoCheck = "3";
            try
            {
                autoCheck = File.ReadAllText(exePath + "\\Auser\\accountaAutoCheckInterVal.txt");

            }
            catch (Exception ex)
            {
                File.WriteAllText(exePath + "\\Auser\\accountaAutoCheckInterVal.txt", autoCheck + Environment.NewLine);
                Myf.writeError(ex.ToString());
            }
            // A pass started again before the file was ready replaces the earlier pass's poll.
            AccountaFileRedayCheckTimer?.Dispose();
            // The 10000 ms given to the constructor is replaced two lines later. For example, "3"
            // followed by a newline parses as 3 and gives 3000 ms, because Convert.ToInt32 ignores
            // surrounding whitespace.
            AccountaFileRedayCheckTimer = new System.Timers.Timer(10000);
            AccountaFileRedayCheckTimer.Elapsed += CheckNewFile;
            AccountaFileRedayCheckTimer.Interval = (Convert.ToInt32(autoCheck) * 1000);
            AccountaFileRedayCheckTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread, because System.Timers.Timer raises Elapsed there.
        /// </summary>
        private void CheckNewFile(object sender, EventArgs e)
        {
            string filePath = exePath + "\\fileIsReady.txt";
            // Contains is used rather than equality, so text that has a trailing newline still
            // counts as ready.
            if (File.Exists(filePath) == true && File.ReadAllText(filePath).Contains("true"))
            {
                // Stopped first, so that later ticks cannot start the sync again while it runs.
                AccountaFileRedayCheckTimer.Stop();
                // Invoke marshals the sync onto the UI thread that owns the label, since this
                // handler is not on that thread.
                persentProgress.Invoke(new UpdateUi(Myf.runAccountaSync));
                // Reset after the sync, so the next pass waits for a fresh "true".
                File.WriteAllText(exePath + "\\fileIsReady.txt", "false");
            }
        }
        private void btn_sync_Click(object sender, EventArgs e)
        {
            serverSyncStart();
        }

        private void eRRORToolStripMenuItem_Click(object sender, EventArgs e)
        {
            error frm = new error();
            frm.Show();
        }

        private void toolBtn_openServices_Click(object sender, EventArgs e)
        {
            Process.Start("services.msc");
        }

        private void sTARTSYNCTOLOCALToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (software_name.Contains("ACCOUNTA") == true)
            {
                // Writes the ready flag itself and runs the sync directly, skipping the external
                // program and the polling.
                File.WriteAllText(exePath + "\\fileIsReady.txt", "true");
                serverSync = "";
                Myf.runAccountaSync();
            }
            else
            {
                localSyncStart();
            }

        }

        private void toolBtn_installService_Click(object sender, EventArgs e)
        {
            Myf.runBatcFile(exePath + "bat\\installService.bat");
        }

        private void toolBtn_uninstallService_Click(object sender, EventArgs e)
        {
            Myf.runBatcFile(exePath + "bat\\uninstallService.bat");
        }

        private void toolBtn_restartService_Click(object sender, EventArgs e)
        {
            Myf.runBatcFile(exePath + "bat\\restartService.bat");
        }

        private void toolBtn_startService_Click(object sender, EventArgs e)
        {
            Myf.runBatcFile(exePath + "bat\\startService.bat");
        }

        private void toolBtn_stopService_Click(object sender, EventArgs e)
        {
            Myf.runBatcFile(exePath + "bat\\stopService.bat");
        }

        private void rESTARTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            restartApplication();
        }

        private void uSERToolStripMenuItem_Click(object sender, EventArgs e)
        {
            userSettings frm = new userSettings();
            frm.Show();
        }



        private void BTN_NOTEPAD_Click(object sender, EventArgs e)
        {
            Process.Start("notepad.exe");
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            serverSyncStart();
        }

        private void cmb_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            refereshUserData();
        }

        /// <summary>
        /// Reloads user.json and recomputes the year-dependent paths from the combo box, so the
        /// next pass uses the current selection. The IP label uses the port of the user loaded
        /// before this reload.
        /// </summary>
        public static void refereshUserData()
        {
            main_btn_LocalIp.Text = Myf.GetLocalIPAddress() + ":" + user.port;
            user = gettingUserJson();
            FILE_NAME = Cmb_year_selected.Text;
            year = Myf.getYear(FILE_NAME);
            mdbPath = exePath + user.filepathname + "_" + FILE_NAME + ".MDB";
            localJsonPath = "js\\" + user.api + CLDB + user.token + "\\" + year + "\\json\\";
            tmbPreviosPath = "js\\" + user.api + CLDB + user.token + "\\" + FILE_NAME + "\\json\\";
            Myf.createFolderCheck(localJsonPath);
        }


        private void home_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Minimizing sends the window to the tray and sets firstload, so later server passes use
        /// the compact layout.
        /// </summary>
        private void home_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                firstload = true;
                this.Hide();
            }
            else
            {
                Show();
            }
        }
        private void toolbtn_setup_Click(object sender, EventArgs e)
        {
        }



        private void toolbtn_relinkMdbFile_Click(object sender, EventArgs e)
        {
            relink.linkRefresh(mdbPath);

        }

        private void sTARTUPPATHToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string startupFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

            Process.Start(startupFolderPath);
        }

        /// <summary>
        /// The update runs on a new thread so the UI timer tick returns immediately.
        /// </summary>
        private void autoUpdateTimer_Tick(object sender, EventArgs e)
        {
            Thread th = new Thread(delegate ()
            {
                autoUpdate.start();
            });
            th.Start();
            autoUpdateTimer.Start();
        }



        private void lbl_versionNo_Click(object sender, EventArgs e)
        {

        }

        private void cREATEDESKTOPSHORTCUTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            Myf.CreateShortcut("GALMERIX_" + Lfolder, desktopPath, exePath + "sync.exe");
        }

        private void fIREBASECONNECTIONToolStripMenuItem_Click(object sender, EventArgs e)
        {
            refereshUserData();
            firebaseServerSettings fm = new firebaseServerSettings();
            fm.Show();
        }

        private void fIREBASESYNCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Thread th = new Thread(delegate ()
            {
                firebaseUpload.startUpload();
            });
            th.Start();
        }

        private void vToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://briretia.com/ApplicationUpdate/vfpodbc.msi");
        }

        private void pASSWORDENCRYPTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PASSWORD_ENCRYPTION fm = new PASSWORD_ENCRYPTION();
            fm.Show();
        }

        private void rESETVIEWSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sync.EVRARO.EVRARO_QryAdd.reset();
        }

        private void progressBar_firebase_Click(object sender, EventArgs e)
        {

        }

        private void dBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DatabaseBackup fm = new DatabaseBackup();
            fm.Show();
        }

        private void autoDataBaseBackupTimer_Tick(object sender, EventArgs e)
        {
            DatabaseBackupFunctionClass.startChecking();
            autoDataBaseBackupTimer.Start();
        }

        private void eXEUPDATEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Myf.downloadSyncZip();
        }
        /// <summary>
        /// Kills every running process with this name; GetProcessesByName expects the name without
        /// ".exe".
        /// </summary>
        public void kill(string name)
        {
            foreach (var process in Process.GetProcessesByName(name))
            {
                process.Kill();
            }
        }


        private void SETAUTODATABASEBACKUPPATHToolStripMenuItem_Click(object sender, EventArgs e)
        {
            backupPathSet bsm = new backupPathSet();
            bsm.Show();
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void lbl_path_Click(object sender, EventArgs e)
        {

        }

        private void linklabelForDatabasePath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(exePath + "\\BACKUP_SAFE_LOCAL\\");
        }
        /// <summary>
        /// Application.Restart relaunches with the same command line, so command-line year
        /// arguments still apply.
        /// </summary>
        public static void restartApplication()
        {
            Application.Restart();
        }
        /// <summary>
        /// The code uses 260 for the compact layout and 450 to show the terms box below it.
        /// </summary>
        public void resizeForm(int height)
        {
            this.Height = height;
        }
        /// <summary>
        /// Deserialized from user.json by Newtonsoft.Json, which matches keys to these field names.
        /// interval, StorageInterval and phpAutoUpdate hold minutes as text, and ExE holds Base64
        /// text.
        /// </summary>
        public class User
        {
            public string userStatus;
            public string usernm;
            public string shopname;
            public string ClDb;
            public string Clnt;
            public string api;
            public string token;
            public string Lfolder;
            public string user, pass, opIp, interval, port, email, MobileNo, version, updateAddress, message, filepathname, GSTIN, SQL, encOT, http, serverLocation, StorageType, StorageInterval, software_name, phpAutoUpdate, ehttp, eLocation;
            public firebase firebaseConfig;
            public string zipPassword;
            public string autoBackupPermission;
            public string ExE;
        }
        public class firebase
        {
            public string fbdatabase;
            public string fbtoken;
            public string fbemail;
            public string fbpassword;
        }
    }
}
