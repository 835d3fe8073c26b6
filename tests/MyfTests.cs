/*
 * Checks the Myf helpers against a fresh temporary folder set as the program's installation path.
 * The helpers covered are text and number cleaning, date formatting, the year file, the user query
 * lookup, the error log and a query that cannot connect. The constructor points home.exePath at
 * the folder and empties home.allError before each test. Dispose deletes the folder, so each test
 * sees only the files it writes itself.
 */
using System;
using System.IO;
using sync;
using sync.HOME;
using Xunit;

namespace tests
{
    /// <summary>
    /// The rules in Myf that every pass rests on, over a fresh installation folder.
    /// </summary>
    [Collection("program")]
    public class MyfTests : IDisposable
    {
        /// <summary>
        /// Ends in the directory separator so names such as "Auser" and "error.txt" can be appended
        /// by plain concatenation, as the tests below do.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "myf" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public MyfTests()
        {
            Directory.CreateDirectory(dir + "Auser");
            // home.exePath and home.allError are static, so they are set afresh for every test
            // instance.
            home.exePath = dir;
            home.allError = "";
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TextIsCleanedForTheAppJson()
        {
            // rEsc is expected to drop quotes and backslashes, remove the line break and trim the
            // ends, and null gives an empty string. doubleC gives 0 for text that is not a number.
            Assert.Equal("ABC Traders", Myf.rEsc("  A\"B'C\\ Tra\r\nders "));
            Assert.Equal("", Myf.rEsc(null));
            Assert.Equal(12.5, Myf.doubleC("12.5"));
            Assert.Equal(0, Myf.doubleC("N/A"));
        }

        [Fact]
        public void DatesGetOneFormatAndEmptyStaysEmpty()
        {
            Assert.Equal("15-04-2025", Myf.dtr(new DateTime(2025, 4, 15, 10, 30, 0).ToString()));
            Assert.Equal("15-04-2025", Myf.dtrNew("20250415"));
            Assert.Equal("", Myf.dtr(""));
        }

        [Fact]
        public void YearCodeComesFromTheYearFile()
        {
            File.WriteAllText(dir + "LAST_YEAR.txt", "2425\r\n");
            Assert.Equal("2425", Myf.getYear("LAST_YEAR"));
        }

        [Fact]
        public void UsersQueryReplacesTheBuiltInOneOnlyForItsName()
        {
            Directory.CreateDirectory(dir + "Auser/QUERY");
            File.WriteAllText(dir + "Auser/QUERY/MILL.txt", "SELECT 1");
            Assert.Equal("SELECT 1", Myf.getQuery("MILL"));
            Assert.Equal("", Myf.getQuery("CITY"));
            // getAgQuery with the same name does not pick up the user's MILL.txt, and none of
            // these lookups logs an error.
            Assert.Equal("", Myf.getAgQuery("MILL"));
            Assert.Equal("", home.allError);
        }

        [Fact]
        public void ErrorsGoToTheLogAndThePassText()
        {
            Myf.writeError("first");
            Myf.writeError("second");
            // Each writeError call appends one line to error.txt, and the text also collects in
            // home.allError.
            string[] log = File.ReadAllLines(dir + "error.txt");
            Assert.Equal(2, log.Length);
            Assert.EndsWith("second", log[1]);
            Assert.Contains("first", home.allError);
        }

        [Fact]
        public void AFailingQueryGivesAnEmptyTableAndIsLogged()
        {
            // No driver by that name can be found, so opening fails; the helper is expected to
            // return an empty table and log the query text.
            var table = Myf.dataFromConnStringQry("SELECT * FROM NOWHERE", new System.Data.Odbc.OdbcConnection("Driver={No Such Driver};"));
            Assert.Equal(0, table.Rows.Count);
            Assert.Contains("SELECT * FROM NOWHERE", File.ReadAllText(dir + "error.txt"));
        }
    }
}
