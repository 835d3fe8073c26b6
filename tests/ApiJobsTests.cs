using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using sync;
using sync.AUTO_DATABASE_BACKUP;
using sync.DOWNLOAD_UPDATE;
using sync.HOME;
using sync.LOGIN;
using Xunit;

namespace tests
{
    /// <summary>
    /// Login, login verify, Firebase setup and sync, database backup and updates, against the API
    /// stand-in that the sample's Auser\apiUrl.txt names (its data folder is Installation.ApiData)
    /// and the Firebase stand-in's folder beside the exe.
    /// </summary>
    [Collection("program")]
    public class ApiJobsTests : IDisposable
    {
        const string Bucket = "firebase-storage/sample-sync.appspot.com/";
        static readonly string SampleUser = File.ReadAllText(Installation.Repo + "/stubs/samples/empire-trading-access/user.json");
        readonly string exe = Installation.Exe, url;
        readonly home window;

        public ApiJobsTests()
        {
            Installation.Install("empire-trading-access");
            url = File.ReadAllText(exe + "Auser/apiUrl.txt");
            Api(url);
            window = Installation.Start();
        }

        public void Dispose()
        {
            Installation.Close();
            Api(url);
        }

        // Login. The test host has no entry assembly, so Application.Restart throws
        // NotSupportedException instead of restarting it: the restart call is seen in the error log.
        [Fact]
        public void LoginWritesTheAccountsSettingsThenRestarts()
        {
            Login("demo@example.com", "9000000001");
            JObject user = JObject.Parse(File.ReadAllText(exe + "user.json"));
            Assert.Equal("24AAAAA0000A1Z5", (string)user["GSTIN"]);
            Assert.Equal("DEMO", (string)user["ClDb"]);
            Assert.Equal("ZGVtb0BleGFtcGxlLmNvbQ==", (string)user["firebaseConfig"]["fbemail"]);
            Assert.Contains("'Restart' is not supported", home.allError);
        }

        [Fact]
        public void EmptyFieldRefusedLoginAndSilentApiAreSaidOnTheForm()
        {
            Assert.Equal("Please fill all Details", Login("demo@example.com", " "));
            Assert.Equal("Invalid email or password", Login("demo@example.com", "9000000002"));
            Api("http://127.0.0.1:1/");
            Assert.Equal("Error in connection please check", Login("demo@example.com", "9000000001"));
            Assert.Equal(SampleUser, File.ReadAllText(exe + "user.json"));
        }

        // Login verify: the stand-in always refuses; neither that nor a silent API touches user.json.
        [Fact]
        public void LoginVerifyRefusedOrUnansweredLeavesUserJson()
        {
            LOGIN_VERIFY.loginVerify();
            Assert.DoesNotContain("LOGIN_VERIFY", home.allError);
            Api("http://127.0.0.1:1/");
            LOGIN_VERIFY.loginVerify();
            Assert.Contains("LOGIN_VERIFY", home.allError);
            Assert.Equal(SampleUser, File.ReadAllText(exe + "user.json"));
        }

        // FIREBASE CONNECTION SETUP: SAVE and a blank field answer with a MessageBox.
        [Fact]
        public void FirebaseSetupShowsTheSavedConfigAndSavesItOnTheAccount()
        {
            Installation.Menu(window, "fIREBASECONNECTIONToolStripMenuItem");
            firebaseServerSettings form = Installation.Open<firebaseServerSettings>();
            Assert.Equal("gs://sample-sync.appspot.com", Installation.Text(form, "txt_fbdatabaseName"));
            Assert.Equal("sample@sample.test", Installation.Text(form, "txt_fbEmail"));
            string bucket = "gs://saved-" + Guid.NewGuid().ToString("N");
            Installation.Type(form, "txt_fbdatabaseName", bucket);
            Assert.Equal("Saved", Installation.MessageBoxSays(() => Installation.Click(form, "BTN_SAVE")));
            JObject account = JArray.Parse(File.ReadAllText(Installation.ApiData + "/accounts.json")).Children<JObject>().Single(a => (string)a["email"] == "sample@sample.test");
            Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes(bucket)), (string)account["firebaseConfig"]["fbdatabase"]);
            Installation.Type(form, "txt_fbEmail", "");
            Assert.Equal("Please fill all Details", Installation.MessageBoxSays(() => Installation.Click(form, "BTN_SAVE")));
        }

        // FIREBASE SYNC.
        [Fact]
        public void FirebaseSyncUploadsTheZipAndRecordsItsUrl()
        {
            Directory.CreateDirectory(exe + "ZIP");
            File.WriteAllText(exe + "ZIP/CURRENT_YEAR.zip", "zip");
            string stored = exe + Bucket + "EMPIRE TRADING/1/EMPTA/1/1CURRENT_YEAR.zip";
            int before = Records("firebaseUpdate", stored);
            Installation.Menu(window, "fIREBASESYNCToolStripMenuItem");
            Assert.True(Installation.Pump(() => Records("firebaseUpdate", stored) > before));
            Assert.Equal("zip", File.ReadAllText(stored));
            Assert.Equal(100, home.progressBar_firebaseMain.Value);
        }

        [Fact]
        public void FailedUploadIsShownAsError()
        {
            home.user.firebaseConfig.fbpassword = "";
            Directory.CreateDirectory(exe + "ZIP");
            File.WriteAllText(exe + "ZIP/CURRENT_YEAR.zip", "zip");
            Installation.Menu(window, "fIREBASESYNCToolStripMenuItem");
            Assert.True(Installation.Pump(() => home.persentProgress.Text == "Error"));
            Assert.False(Directory.Exists(exe + Bucket));
            File.WriteAllText(exe + "ZIP/CURRENT_YEAR.zip", "next pass");
        }

        // Database backup: the backup timer's tick finds the newest .RAR of a watched folder;
        // a watched folder that is gone does not stop the others.
        [Fact]
        public void NewBackupIsUploadedRecordedAndRemembered()
        {
            string folder = exe + "data/SHOPBACKUP/", history = folder + "History/BackUpHistory.txt";
            Directory.CreateDirectory(folder + "History");
            File.WriteAllText(history, "x");
            File.WriteAllText(folder + "DAY1.RAR", "rar");
            File.WriteAllText(exe + "Auser/autoDataBaseBackUpPath.txt", exe + "data/GONE" + Environment.NewLine + folder.TrimEnd('/'));
            string stored = exe + Bucket + "1/autoBackUpDataBase/SHOPBACKUP/DAY1.RAR";
            int before = Records("firebaseDatabaseUpdate", stored);
            typeof(home).GetMethod("autoDataBaseBackupTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty });
            DatabaseBackup form = Installation.Open<DatabaseBackup>();
            Assert.True(Installation.Pump(() => Installation.Text(form, "lbl_status") == "Uploaded"));
            Assert.Equal("rar", File.ReadAllText(stored));
            Assert.Equal(before + 1, Records("firebaseDatabaseUpdate", stored));
            Assert.Equal(new FileInfo(folder + "DAY1.RAR").LastWriteTime.ToString(), File.ReadAllText(history).Trim());
        }

        // Updates.
        [Fact]
        public void SoftwaresUpdateUnpacksTheUpdaterBesideTheExe()
        {
            if (Directory.Exists(exe + "updater")) Directory.Delete(exe + "updater", true);
            Serve("v1/syncUpdater.zip", "updater/syncUpdater.exe.config", "updater");
            Installation.Menu(window, "toolbtn_softwaresUpdate");
            UPDATE_FORM form = Installation.Open<UPDATE_FORM>();
            Assert.True(Installation.Pump(() => Installation.Text(form, "lbl_serverVersion") == "SERVER VERSION : 3.5"));
            Installation.Click(form, "BTN_UPDATE");
            Assert.True(Installation.Pump(() => Installation.Text(form, "lbl_status") == "Updated"));
            Assert.Equal("updater", File.ReadAllText(exe + "updater/syncUpdater.exe.config"));
        }

        // The program zip is fetched only for a newer server version; then the updater (absent
        // here, so the program does not quit) is started.
        [Fact]
        public void ProgramZipIsFetchedOnlyForANewerServerVersion()
        {
            Serve("sync.zip", "sync.exe.config", "program");
            File.Delete(exe + "sync.zip");
            File.Delete(exe + "syncUpdater.exe");
            Myf.exeUpdateCheck();
            Installation.Pump(() => false, 2);
            Assert.False(File.Exists(exe + "sync.zip"));
            home.lbl_versionCode.Text = "3.4";
            Myf.exeUpdateCheck();
            Assert.True(Installation.Pump(() => home.allError.Contains("Myf.downloadSyncZip")));
            Assert.True(File.Exists(exe + "sync.zip"));
        }

        static void Api(string address)
        {
            File.WriteAllText(Installation.Exe + "Auser/apiUrl.txt", address);
            typeof(UrlData).TypeInitializer.Invoke(null, null);
        }

        string Login(string email, string password)
        {
            Installation.Menu(window, "toolbtn_login");
            login form = Installation.Open<login>();
            Installation.Type(form, "txt_email", email);
            Installation.Type(form, "txt_password", password);
            Installation.Click(form, "BTN_LOGIN");
            Installation.Pump(() => Installation.Text(form, "lbl_message") != "Please wait");
            return Installation.Text(form, "lbl_message");
        }

        static int Records(string name, string stored)
        {
            string file = Installation.ApiData + "/" + name + ".json";
            try
            {
                return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)).Count(r => (string)r["URL"] == new Uri(stored).AbsoluteUri) : 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        static void Serve(string path, string entry, string text)
        {
            string zip = Installation.ApiData + "/ApplicationUpdate/exeUpdate/" + path;
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile())
            {
                archive.AddEntry(entry, text);
                archive.Save(zip);
            }
        }
    }
}
