/*
 * Runs whole sync passes through the home window against installed sample companies and inspects
 * what they leave behind: the JSON files in the year's json folder, the year's ZIP, and the stored
 * upload with its record. Installation.Install lays out a sample and database, and
 * Installation.Start loads the window. A pass is begun with serverSyncStart or localSyncStart, and
 * Installation.Pump runs the message loop until a condition holds. Most tests go through pass,
 * server passes end with uploaded, and Dispose closes the installation after each test.
 */
using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using sync.HOME;
using Xunit;

namespace tests
{
    /// <summary>
    /// The sync passes, started as HOME > START SYNC TO SERVER / TO LOCAL start them, over the
    /// sample databases of the ODBC stand-in.
    /// </summary>
    [Collection("program")]
    public class PassTests : IDisposable
    {
        public void Dispose()
        {
            Installation.Close();
        }

        static string jsonFolder()
        {
            // localJsonPath is written with backslashes; they are turned into forward slashes to
            // match the other paths built here.
            return Installation.Exe + home.localJsonPath.Replace('\\', '/');
        }

        static JArray json(string name)
        {
            // Each extractor writes one JSON array named after it, such as BLS.json; this reads
            // and parses that array.
            return JArray.Parse(File.ReadAllText(jsonFolder() + name + ".json"));
        }

        static string storedZip()
        {
            // Returns the first ZIP anywhere under firebase-storage, or null when the folder or
            // any ZIP is missing; the tests read null as nothing uploaded.
            return Directory.Exists(Installation.Exe + "firebase-storage")
                ? Directory.GetFiles(Installation.Exe + "firebase-storage", "*.zip", SearchOption.AllDirectories).FirstOrDefault() : null;
        }

        /// <summary>
        /// Runs one pass from the window, with the user's own queries (Auser\QUERY\<name>.txt) given,
        /// and waits for its end (and, on a server pass, the upload's record).
        /// </summary>
        static home pass(string sample, string database, bool server, params (string name, string sql)[] userQueries)
        {
            Installation.Install(sample, database);
            // The user's query files are written after the install and before the window starts,
            // so the pass finds them in place.
            foreach (var query in userQueries)
            {
                Directory.CreateDirectory(Installation.Exe + "Auser/QUERY");
                File.WriteAllText(Installation.Exe + "Auser/QUERY/" + query.name + ".txt", query.sql);
            }
            // The upload record is deleted first so that uploaded cannot be satisfied by a record
            // left from an earlier test.
            File.Delete(Installation.ApiData + "/firebaseUpdate.json");
            home window = Installation.Start();
            if (server)
            {
                window.serverSyncStart();
            }
            else
            {
                window.localSyncStart();
            }
            // A pass counts as ended when the progress bar reaches 100 and no server pass is
            // marked in process; on a timeout the progress text becomes the failure message.
            Assert.True(Installation.Pump(() => home.pb.Value == 100 && !home.ServerSyncInProcess), home.persentProgress.Text);
            return window;
        }

        static void uploaded()
        {
            string records = Installation.ApiData + "/firebaseUpdate.json";
            // Waits until a ZIP is stored and the record names that ZIP, then checks that the
            // stored file has the same length as the year's ZIP.
            Assert.True(Installation.Pump(() => storedZip() != null && File.Exists(records) && File.ReadAllText(records).Contains(Path.GetFileName(storedZip()))), home.persentProgress.Text + storedZip());
            Assert.Equal(new FileInfo(Installation.Exe + "ZIP/CURRENT_YEAR.zip").Length, new FileInfo(storedZip()).Length);
        }

        [Fact]
        public void EmpireTradingOnAccessServerPassWritesZipsAndUploads()
        {
            pass("empire-trading-access", "empire", true);
            // Party P01 must carry two bills, the first with its date in day-month-year form.
            JObject party = (JObject)json("BLS").Single(p => (string)p["code"] == "P01");
            Assert.Equal(2, ((JArray)party["billDetails"]).Count);
            Assert.Equal("10-04-2025", (string)party["billDetails"][0]["DATE"]);
            Assert.Equal(4, json("MST").Count);
            Assert.Equal("10500", (string)json("ITEMWISESALE").Single(q => (string)q["qcode"] == "Q2")["billDetails"][0]["FAMT"]);
            // .htaccess must sit in the json folder beside the data files.
            Assert.Contains(".htaccess", Directory.GetFiles(jsonFolder()).Select(Path.GetFileName));
            uploaded();
            // The year's ZIP must hold the JSON files together with access.php.
            using (ZipFile zip = ZipFile.Read(Installation.Exe + "ZIP/CURRENT_YEAR.zip"))
            {
                Assert.Contains(zip.Entries, e => e.FileName == "BLS.json");
                Assert.Contains(zip.Entries, e => e.FileName == "access.php");
            }
        }

        [Fact]
        public void EmpireTradingOnSqlServerReadsTheYearsDatabase()
        {
            // The database passed here is the year's SQL Server database, and the same P01 bill
            // count as the Access sample is expected.
            pass("empire-trading-sql", "EMP2526", true);
            Assert.Equal(2, ((JArray)json("BLS").Single(p => (string)p["code"] == "P01")["billDetails"]).Count);
            uploaded();
        }

        [Fact]
        public void EmpireAgencyPassWritesAgencyFiles()
        {
            pass("empire-agency", "empire", true);
            Assert.NotEmpty(json("PBLS"));
            Assert.Equal(4, json("MST").Count);
            // COMM is written as an empty array and its failure is logged by name, yet the pass
            // still ends and uploads.
            Assert.Empty(json("COMM"));
            Assert.Contains("COMM", File.ReadAllText(Installation.Exe + "error.txt"));
            uploaded();
        }

        static int bills(JArray parties)
        {
            // Counts bills across all parties by adding up the length of each party's billDetails.
            return parties.Sum(p => ((JArray)p["billDetails"]).Count);
        }

        [Fact]
        public void EvraroTradingPassWritesItsYearsBills()
        {
            pass("evraro-trading", "evraro", true);
            Assert.Equal(2, json("BLS").Count);
            Assert.Equal(4, bills(json("BLS")));
            // The R1 remark of a bill must come through unchanged into the bill details.
            Assert.Contains(json("BLS").SelectMany(p => p["billDetails"]), b => (string)b["R1"] == "urgent A grade");
            Assert.Empty(json("POUTSTANDING"));
            Assert.Equal("VRL LOGISTICS", (string)json("MST").Single(p => (string)p["partyname"] == "SHREE FABRICS")["TRN"]);
            uploaded();
        }

        [Fact]
        public void EvraroAgencyPassWritesAgencyFiles()
        {
            pass("evraro-agency", "evraro", true);
            Assert.Equal(2, json("PCORDER").Count);
            Assert.Equal(4, bills(json("BLS")));
            // Receipt groups ordered by IDE hold 3, 2 and 1 bills in turn.
            Assert.Equal(new[] { 3, 2, 1 }, json("BILLREC").OrderBy(r => (string)r["IDE"]).Select(r => ((JArray)r["billDetails"]).Count));
            uploaded();
        }

        /// <summary>
        /// A user's own bills and bill items queries (Auser\QUERY\BLS.txt, DET.txt) are read by those
        /// extractors alone: the company, party, quality, series, receipt and order files keep their own queries.
        /// </summary>
        [Theory]
        [InlineData("evraro-trading", "COMPMST", "MST", "QUL", "SERIES")]
        [InlineData("evraro-agency", "COMPMST", "MST", "SERIES", "BILLREC", "PCORDER")]
        public void EvraroUsersBillsQueryIsNotReadByOtherFiles(string sample, params string[] files)
        {
            // This is a local pass, so no upload is awaited; each file named in the data row must
            // still hold entries.
            pass(sample, "evraro", false,
                ("BLS", "SELECT *, FROM_YEAR_INT AS FROM_YEAR FROM APP_VW_REGISTER_SALES_SUMMARY WHERE FROM_YEAR_INT = 2025 ORDER BY PARTY"),
                ("DET", "SELECT *, FROM_YEAR_INT AS FROM_YEAR FROM APP_EVRARO_VW_T_AGENCY_DETAIL WHERE FROM_YEAR_INT = 2025 ORDER BY ENT_NO"));
            Assert.All(files, f => Assert.NotEmpty(json(f)));
        }

        [Fact]
        public void AccountaServerPassWaitsForTheExporter()
        {
            pass("accounta", "accounta", true);
            Assert.Equal(4, bills(json("BLS")));
            // After the server pass, fileIsReady.txt reads false.
            Assert.Equal("false", File.ReadAllText(Installation.Exe + "fileIsReady.txt"));
            uploaded();
        }

        [Fact]
        public void AccountaPassStartedAgainStopsTheEarlierPoll()
        {
            Installation.Install("accounta", "accounta");
            home window = Installation.Start();
            window.serverSyncStart();
            // The timer started by the first call is kept so the test can see that the second call
            // disabled it.
            System.Timers.Timer first = home.AccountaFileRedayCheckTimer;
            window.serverSyncStart();
            Assert.False(first.Enabled);
            Assert.True(Installation.Pump(() => home.pb.Value == 100 && !home.ServerSyncInProcess));
            uploaded();
        }

        [Fact]
        public void AccountaLocalPassRunsAtOnceWithoutUploading()
        {
            Installation.Install("accounta", "accounta");
            home window = Installation.Start();
            Installation.Menu(window, "sTARTSYNCTOLOCALToolStripMenuItem");
            Assert.True(Installation.Pump(() => home.pb.Value == 100));
            Assert.Equal(4, bills(json("BLS")));
            // A condition that never holds makes Pump run the loop for the given span, long enough
            // for a stray upload to appear before checking that none did.
            Installation.Pump(() => false, 2);
            Assert.Null(storedZip());
        }

        [Fact]
        public void LocalPassWritesTheSameWithoutUploading()
        {
            pass("empire-trading-access", "empire", false);
            // Three parties must reach BLS.
            Assert.Equal(3, json("BLS").Count);
            Assert.True(File.Exists(Installation.Exe + "ZIP/CURRENT_YEAR.zip"));
            Installation.Pump(() => false, 2);
            Assert.Null(storedZip());
        }

        [Fact]
        public void LocalPassIsSkippedWhileAServerPassRuns()
        {
            Installation.Install("empire-trading-access");
            home window = Installation.Start();
            // The flag is set by hand so that localSyncStart sees a server pass in process; then
            // neither BLS.json nor the DB folder may appear.
            home.ServerSyncInProcess = true;
            window.localSyncStart();
            Installation.Pump(() => false, 2);
            Assert.False(File.Exists(jsonFolder() + "BLS.json"));
            Assert.False(Directory.Exists(Installation.Exe + "DB"));
        }

        [Fact]
        public void UsersQueryReplacesTheBuiltInOne()
        {
            pass("empire-trading-access", "empire", false, ("TIME", "SELECT 77 AS MAXVNO"));
            // The user's TIME query returns MAXVNO, and the file's MXVNO field must carry its
            // value.
            Assert.Equal("77", (string)json("TIME")[0]["MXVNO"]);
        }

        [Fact]
        public void BillReceiptsSumAddAmountsAndTurnANotesClaims()
        {
            pass("empire-trading-access", "empire", false, ("BILLREC", "SELECT * FROM QBILLREC ORDER BY CNO, RECTYPE, RECVNO, DATE, VNO"));
            // For the note with VNO 3, ADA must be 15 and RGA must be -50, so the note's claim
            // comes out negated.
            JToken note = json("BILLREC").Single(r => (string)r["VNO"] == "3")["billDetails"][0];
            Assert.Equal("15", (string)note["ADA"]);
            Assert.Equal("-50", (string)note["RGA"]);
        }

        [Fact]
        public void ADatabaseThatDoesNotAnswerEndsThePassInRed()
        {
            // PGPORT is pointed at port 1 so that the database does not answer; finally sets it
            // back to 1433 so that later tests connect again.
            Environment.SetEnvironmentVariable("PGPORT", "1");
            try
            {
                pass("empire-trading-access", "empire", false);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PGPORT", "1433");
            }
            // The pass still reaches its end, with an empty BLS, red progress text starting
            // "Synced with errors", and an OdbcException in the log.
            Assert.Empty(json("BLS"));
            Assert.Equal(System.Drawing.Color.Red, home.persentProgress.ForeColor);
            Assert.StartsWith("Synced with errors", home.persentProgress.Text);
            Assert.Contains("OdbcException", File.ReadAllText(Installation.Exe + "error.txt"));
        }
    }
}
