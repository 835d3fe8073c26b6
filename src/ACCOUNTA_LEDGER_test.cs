/*
 * Builds the same LEDGER.json grouping as the ODBC ledger export, but reads LEDGER.DBF directly
 * through the Visual FoxPro OLE DB provider and takes every column. Rows are grouped by CACODE
 * across the whole table, codes keep first-seen order, and each row becomes a BillDetail whose
 * date goes through dtr. No exception is caught here, so a failed open, read or write reaches the
 * caller and the progress step is skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static sync.ACCOUNTA.accounta_myf;
using Formatting = Newtonsoft.Json.Formatting;


namespace sync
{
    class ACCOUNTA_LEDGER_test
    {
        public static void get()
        {
            // The folder path is relative, so it resolves against the process's current directory.
            string FILE_PATH = "web_app/" + HOME.home.FILE_NAME;

            DataTable table = new DataTable();
            string dbPath = FILE_PATH + "/LEDGER.DBF";


            // Data Source names the folder that holds the table, and the query uses the file name
            // without its extension, LEDGER, as the table name.
            using (var connection = new System.Data.OleDb.OleDbConnection(
                 "Provider=VFPOLEDB;Data Source=" + Path.GetDirectoryName(dbPath)))
            using (var command = new System.Data.OleDb.OleDbCommand("select * from " + Path.GetFileNameWithoutExtension(dbPath), connection))
            {
                connection.Open();
                // Load fills the table from the reader; the using blocks dispose the command and
                // the connection even if loading throws.
                table.Load(command.ExecuteReader());
                connection.Close();
            }

            List<Root> rootl = new List<Root>();


            foreach (DataRow dr in table.Rows)
            {
                string partyname = Myf.rEsc(dr["CACODE"].ToString());
                // Looks the code up across all entries, so scattered rows of one code merge into a
                // single entry.
                if (!rootl.Exists(role => role.CD == partyname))
                {
                    BillDetail details = getdetails(dr);

                    List<BillDetail> billDetails = new List<BillDetail>();
                    billDetails.Add(details);


                    Root rt = new Root
                    {
                        CD = partyname,
                        billDetails = billDetails
                    };
                    rootl.Add(rt);
                }
                else
                {

                    int ind = rootl.FindIndex(role => (role.CD == partyname));
                    var root = rootl.ElementAt(ind);

                    BillDetail details = getdetails(dr);



                    List<BillDetail> lst = root.billDetails;
                    lst.Add(details);
                }


            }


            // Writes to the same LEDGER.json path as ACCOUNTA_LEDGER, so whichever export runs
            // last leaves its output in the file.
            string FILE_NAME = HOME.home.localJsonPath + "LEDGER.json";
            using (StreamWriter file = File.CreateText(FILE_NAME))
            {
                Newtonsoft.Json.JsonSerializer sr = new Newtonsoft.Json.JsonSerializer();
                //serialize object directly into file stream

                sr.Serialize(file, rootl);
                // Closing flushes the JSON to disk before the progress step is signalled.
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

        }

        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail billDetail = new BillDetail
            {

                CNO = Myf.rEsc(reader["COMP_CODE"].ToString()),
                DT = Myf.dtr(reader["CDATE"].ToString()), //date
                DC = Myf.rEsc(reader["CHNO"].ToString()),
                RF = Myf.rEsc(reader["CNRR1"].ToString()),
                DB = Myf.rEsc(reader["DEBIT"].ToString()),
                CR = Myf.rEsc(reader["CREDIT"].ToString()),
                BA = Myf.rEsc(reader["CAMT"].ToString()),
                SL = Myf.rEsc(reader["SELECT"].ToString()),
                R1 = Myf.rEsc(reader["CMARK1"].ToString()),
                PN = Myf.rEsc(reader["PBILLNO"].ToString())
            };
            return billDetail;
        }

        public class BillDetail
        {
            public string CNO { get; set; }
            public string DT { get; set; }
            public string DC { get; set; }
            public string RF { get; set; }
            public string DB { get; set; }
            public string CR { get; set; }
            public string BA { get; set; }
            public string SL { get; set; }
            public string R1 { get; set; }
            public string PN { get; set; }

        }
        public class Root
        {
            public string CD { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }


    }
}
