/*
 * Builds an ODBC connection to the Visual FoxPro DBF table source whose path joins
 * home.DatabasePath and home.FILE_NAME. The connection is returned unopened, so the caller opens
 * and disposes it.
 */
using sync.ACCOUNTA;
using sync.HOME;
using System;
using System.Data.Odbc;
using System.Windows.Forms;

namespace sync.ACCOUNTA
{
    internal class accounta_myf
    {
        public static OdbcConnection getDbfConnection()
        {
            String databasePath = home.DatabasePath + "\\" + home.FILE_NAME;
            Console.WriteLine(databasePath);
            // Exclusive=No lets other processes use the tables at the same time, and DELETED=NO
            // keeps rows flagged as deleted visible to queries.
            return new OdbcConnection(
                "Driver={Microsoft Visual FoxPro Driver};" +
                "SourceType=DBF;" +
                "SourceDB=" + databasePath + ";" +
                "Exclusive=No;" +
                "Collate=Machine;" +
                "NULL=NO;" +
                "DELETED=NO;" +
                "BACKGROUNDFETCH=NO;"
            );
        }




    }
}
