/*
 * Holds the static helpers the sync classes lean on and drives a sync pass. A start method hands a
 * data source's list of get methods to startPass, which runs them one after another on a worker
 * thread, followed by DoAcc. Each task reports its end by invoking UiDoSome on the UI thread, as
 * EVRARO_AG_LEDGER.get does, and the shared home.task count against totalTask moves the progress
 * bar. The final call runs passDone, which zips the JSON folder and may start the upload. Errors
 * go through writeError into error.txt and home.allError, which passDone reads to mark the pass as
 * failed.
 */
using Ionic.Zip;
using sync.HOME;
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace sync
{
    /// <summary>
    /// Shared helpers: connections and queries, value cleaning for the app's JSON, setting files,
    /// the error log, and the sync passes with their progress.
    /// </summary>
    public static class Myf
    {
        /// <summary>
        /// Serializes writeError between the pass thread and other threads, so appends to allError
        /// and error.txt do not interleave.
        /// </summary>
        static readonly object errorLock = new object();
        /// <summary>
        /// Number of UiDoSome calls that end the running pass: one for each class, one for DoAcc.
        /// </summary>
        static int totalTask = 0;

        /// <summary>
        /// If building the connection throws, the error is logged and an empty connection returned;
        /// its Open then fails inside dataFromConnStringQry, which yields an empty table.
        /// </summary>
        public static OdbcConnection getSqlConnection()
        {
            try
            {
                return new OdbcConnection(relink.connStringSql());
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                return new OdbcConnection();
            }
        }

        public static OdbcConnection getAccessConnection()
        {
            return new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + home.mdbPath + ";");
        }

        /// <summary>
        /// The connection is closed in finally after every call and reopened on the next, so one
        /// connection can serve several queries in turn. On failure the query text is logged with
        /// the exception and an empty table returned. isConnOk is only ever set to true here.
        /// </summary>
        public static DataTable dataFromConnStringQry(string qry, OdbcConnection conn)
        {
            DataTable dt = new DataTable();
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OdbcDataAdapter adapter = new OdbcDataAdapter(qry, conn))
                {
                    adapter.Fill(dt);
                }
                home.isConnOk = true;
            }
            catch (Exception ex)
            {
                writeError(qry + Environment.NewLine + ex.ToString());
                dt = new DataTable();
            }
            finally
            {
                conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// A user's own query for this name, kept in Auser\QUERY\name.txt; "" when there is none.
        /// </summary>
        public static string getQuery(string name)
        {
            return readSetting("Auser\\QUERY\\" + name + ".txt");
        }

        /// <summary>
        /// Same lookup as getQuery, in the AGQUERY folder.
        /// </summary>
        public static string getAgQuery(string name)
        {
            return readSetting("Auser\\AGQUERY\\" + name + ".txt");
        }

        public static string getExtraPath()
        {
            return readSetting("Auser\\extraPath.txt");
        }

        /// <summary>
        /// A file beside the exe (such as Auser\\extraPath.txt), "" when there is none.
        /// </summary>
        public static string readSetting(string file)
        {
            string path = home.exePath + file;
            return File.Exists(path) ? readFile(path) : "";
        }

        /// <summary>
        /// Strips backslashes, both quote marks, CR and LF, then trims: A"B's with a line break
        /// becomes ABs. Null gives "".
        /// </summary>
        public static string rEsc(string text)
        {
            if (text == null)
            {
                return "";
            }
            return text.Replace("\\", "").Replace("\"", "").Replace("'", "").Replace("\r", "").Replace("\n", "").Trim();
        }

        /// <summary>
        /// Parsed with the current culture; null or unreadable text gives 0.
        /// </summary>
        public static double doubleC(string text)
        {
            double value;
            return double.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// A database date (a DateTime's text, or yyyyMMdd) as dd-MM-yyyy; "" when empty.
        /// </summary>
        public static string dtr(string date)
        {
            date = rEsc(date);
            DateTime value;
            if (date == "")
            {
                return "";
            }
            // Tried in turn: current culture, invariant culture, then exact yyyyMMdd. Text such as
            // 20250401 that the first two reject gives 01-04-2025. Text none of them reads is
            // returned cleaned but unchanged.
            if (DateTime.TryParse(date, out value) || DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                return value.ToString("dd-MM-yyyy");
            }
            return date;
        }

        public static string dtrNew(string date)
        {
            return dtr(date);
        }

        /// <summary>
        /// Returns milliseconds, not seconds; a local or unspecified time is converted to UTC
        /// first, so 00:00:01 UTC on 1 Jan 1970 gives 1000.
        /// </summary>
        public static long GetUnixTimstamp(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>
        /// Text that is not valid Base64 is logged and gives "".
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData));
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// The content comes back trimmed; a read failure is logged and gives "".
        /// </summary>
        public static string readFile(string path)
        {
            try
            {
                return File.ReadAllText(path).Trim();
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Overwrites the whole file; returns false after logging when the write fails.
        /// </summary>
        public static bool writeFile(string path, string text)
        {
            try
            {
                File.WriteAllText(path, text);
                return true;
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                return false;
            }
        }

        public static void deleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
        }

        /// <summary>
        /// CreateDirectory also makes missing parent folders and does nothing when the folder
        /// exists.
        /// </summary>
        public static void createFolderCheck(string path)
        {
            try
            {
                // Backslash paths are the program's own; where the separator is "/" they are made one.
                Directory.CreateDirectory(path.Replace('\\', Path.DirectorySeparatorChar));
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
        }

        /// <summary>
        /// The year code (such as 2526) kept in CURRENT_YEAR.txt or LAST_YEAR.txt beside the exe.
        /// </summary>
        public static string getYear(string FILE_NAME)
        {
            // A missing file is logged through readFile and gives "".
            return readFile(home.exePath + FILE_NAME + ".txt");
        }

        /// <summary>
        /// Appends to error.txt beside the exe and to the pass's error text that the error form shows.
        /// </summary>
        public static void writeError(string error)
        {
            lock (errorLock)
            {
                home.allError += error + Environment.NewLine;
                try
                {
                    // Hours use a 12-hour clock with AM/PM; a failed append is dropped so logging
                    // itself never throws.
                    File.AppendAllText(home.exePath + "error.txt", DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt") + " " + error + Environment.NewLine);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns the first IPv4 address of this host, or "" when there is none or the lookup
        /// fails.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            try
            {
                foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ip.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
            return "";
        }

        /// <summary>
        /// Each start method passes one data source's classes; the list order is the order they run
        /// on the pass thread.
        /// </summary>
        public static void syncStartTrading()
        {
            startPass(ACGROUP.get, ATYPE.get, BILLREC.get, BLS.get, CHALTRN.get, CITY.get, COMPMST.get, DET.get, FINISHSTOCK.get,
                HASTE.get, ITEMWISESALE.get, JOBWORK.get, LEDGER.get, MILL.get, MST.get, TDS.get, TIME.get);
        }

        public static void syncStartAgency()
        {
            startPass(EMP_AG_ACGROUP.get, EMP_AG_ATYPE.get, EMP_AG_BILLREC.get, EMP_AG_BLS.get, EMP_AG_CITY.get, EMP_AG_COMM.get,
                EMP_AG_COMPMST.get, EMP_AG_PBLS.get, EMP_AG_TIME.get, MST.get, LEDGER.get);
        }

        public static void syncStartEvraroTrading()
        {
            startPass(EVRARO_BLS.get, EVRARO_CHALTRN.get, EVRARO_COMPMST.get, EVRARO_DET.get, EVRARO_JOBWORK.get, EVRARO_LEDGER.get,
                EVRARO_MILL.get, EVRARO_MST.get, EVRARO_OUTSTANDING.get, EVRARO_PBLS.get, EVRARO_PDET.get,
                EVRARO_PURCHASEOUTSTANDING.get, EVRARO_QUL.get, EVRARO_SERIES.get, EVRARO_TIME.get);
        }

        public static void syncStartEvraroAgency()
        {
            startPass(EVRARO_AG_BLS.get, EVRARO_AG_COMPMST.get, EVRARO_AG_BILLREC.get, EVRARO_AG_DET.get, EVRARO_AG_LEDGER.get,
                EVRARO_AG_MST.get, EVRARO_AG_OUTSTANDING.get, EVRARO_AG_PCORDER.get, EVRARO_AG_SERIES.get, EVRARO_AG_TIME.get);
        }

        public static void runAccountaSync()
        {
            startPass(ACCOUNTA_BLS.get, ACCOUNTA_COMPMST.get, ACCOUNTA_CRE_PST.get, ACCOUNTA_DEB_PST.get, ACCOUNTA_DET.get,
                ACCOUNTA_LEDGER.get, ACCOUNTA_MST.get, ACCOUNTA_OS_LEDGER.get, ACCOUNTA_QUL.get, ACCOUNTA_TIME.get);
        }

        /// <summary>
        /// Runs the pass's classes and DoAcc on one thread; each reports its end through UiDoSome.
        /// </summary>
        static void startPass(params ThreadStart[] gets)
        {
            // totalTask counts the classes plus DoAcc: syncStartEvraroAgency passes 10, so the
            // pass ends on the 11th UiDoSome.
            home.task = 0;
            totalTask = gets.Length + 1;
            Thread th = new Thread(delegate ()
            {
                foreach (ThreadStart get in gets.Concat(new ThreadStart[] { DoAcc.get }))
                {
                    try
                    {
                        get();
                    }
                    catch (Exception ex)
                    {
                        // A task that throws past its own handling is counted here instead, so the
                        // pass can still reach its total.
                        writeError(ex.ToString());
                        home.persentProgress.Invoke(new UpdateUi(UiDoSome));
                    }
                }
            });
            th.Start();
        }

        public static void UiDoSome()
        {
            // Integer percent, capped at 100: task 3 of 11 shows 27 %.
            home.task++;
            int persent = totalTask > 0 ? Math.Min(100, home.task * 100 / totalTask) : 100;
            home.pb.Value = persent;
            home.persentProgress.Text = persent + " %";
            // Equality, not >=, so later calls do not run passDone again.
            if (home.task == totalTask)
            {
                passDone();
            }
        }

        /// <summary>
        /// The last task of a pass: zips its JSON folder to ZIP\FILE_NAME.zip, shows the result and,
        /// on a server pass, starts the upload.
        /// </summary>
        static void passDone()
        {
            try
            {
                createFolderCheck(home.exePath + "ZIP");
                string zipPath = home.exePath + "ZIP\\" + home.FILE_NAME + ".zip";
                // Any earlier zip is removed, and the file is rebuilt from the whole JSON folder
                // on each pass.
                deleteFile(zipPath);
                using (ZipFile zip = new ZipFile())
                {
                    if (!string.IsNullOrEmpty(home.user.zipPassword))
                    {
                        zip.Password = home.user.zipPassword;
                    }
                    zip.AddDirectory(home.localJsonPath.Replace('\\', Path.DirectorySeparatorChar));
                    zip.Save(zipPath);
                }
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
            // A zip failure, logged above into allError, also marks the pass as failed.
            bool failed = !home.isConnOk || home.allError != "";
            home.persentProgress.Text = (failed ? "Synced with errors " : "Synced ") + DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss tt");
            home.persentProgress.ForeColor = failed ? Color.Red : Color.Black;
            // Cleared before the upload thread starts; an upload starts only when serverSync is
            // the text "true".
            home.ServerSyncInProcess = false;
            if (home.serverSync == "true")
            {
                Thread th = new Thread(delegate ()
                {
                    firebaseUpload.startUpload();
                });
                th.Start();
            }
        }

        /// <summary>
        /// The bar value is clamped to 0–100 while the label shows the raw number, so 120 gives a
        /// full bar and 120 %.
        /// </summary>
        public static void UiDofirebaseprogress()
        {
            home.progressBar_firebaseMain.Value = Math.Max(0, Math.Min(100, home.firebaseProgress));
            home.lbl_persentfirebaseMain.Text = home.firebaseProgress + " %";
        }

        /// <summary>
        /// Uses the late-bound WScript.Shell COM object to write name.lnk in shortcutPath, with the
        /// target's folder as its working directory.
        /// </summary>
        public static void CreateShortcut(string shortcutName, string shortcutPath, string targetFileLocation)
        {
            try
            {
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(Path.Combine(shortcutPath, shortcutName + ".lnk"));
                shortcut.TargetPath = targetFileLocation;
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetFileLocation);
                shortcut.Save();
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
        }

        /// <summary>
        /// The path is quoted for cmd /c so spaces survive; the batch runs from its own folder and
        /// is not waited for.
        /// </summary>
        public static void runBatcFile(string path)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c \"" + path + "\"");
                startInfo.WorkingDirectory = Path.GetDirectoryName(path);
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
        }

        /// <summary>
        /// Quits the program; disposing the window removes its tray icon.
        /// </summary>
        public static void closeForm()
        {
            // Called from another thread, it re-runs itself on the window's thread and returns
            // there, so the exit happens on the UI thread.
            if (home.Current != null && home.Current.InvokeRequired)
            {
                home.Current.Invoke(new UpdateUi(closeForm));
                return;
            }
            if (home.Current != null)
            {
                home.Current.Dispose();
            }
            Environment.Exit(0);
        }

        /// <summary>
        /// Asks the update server for the program's version and downloads the program when it is newer.
        /// </summary>
        public static void exeUpdateCheck()
        {
            // The version label is read here, on the calling thread, before the worker starts.
            string current = home.lbl_versionCode.Text;
            Thread th = new Thread(delegate ()
            {
                try
                {
                    string server = new WebClient().DownloadString(UrlData.versionUrl).Trim();
                    // Versions compare field by field as numbers, so 1.2.10 is newer than 1.2.9; a
                    // malformed version throws and is logged.
                    if (new Version(server) > new Version(current))
                    {
                        downloadSyncZip();
                    }
                }
                catch (Exception ex)
                {
                    writeError(ex.ToString());
                }
            });
            th.Start();
        }

        /// <summary>
        /// Fetches the program zip beside the exe and starts the updater that unpacks it, then quits.
        /// </summary>
        public static void downloadSyncZip()
        {
            try
            {
                // Any running syncUpdater is stopped and the old zip removed before the download,
                // which blocks until it completes.
                if (home.Current != null)
                {
                    home.Current.kill("syncUpdater");
                }
                string zipPath = home.exePath + "sync.zip";
                deleteFile(zipPath);
                new WebClient().DownloadFile(UrlData.syncZipUrl, zipPath);
                ProcessStartInfo startInfo = new ProcessStartInfo(home.exePath + "syncUpdater.exe", "\"" + zipPath + "\"");
                startInfo.WorkingDirectory = home.exePath;
                Process.Start(startInfo);
                // closeForm ends the process; if the download or the start fails, the error is
                // logged and the program keeps running.
                closeForm();
            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
            }
        }
    }
}
