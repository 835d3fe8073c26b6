/*
 * Reads OS_LEDGER entries and groups them by CACODE into Roots, each with a billDetails list
 * holding one BillDetail per entry from getdetails. Grouping checks the whole list, so entries for
 * one code collect together even when their rows are not adjacent, and the first appearance of a
 * code fixes its position in the output. The list is written to OS_LEDGER.json, and the progress
 * callback runs once, on success or after a failure is logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace sync
{
    class ACCOUNTA_OS_LEDGER
    {
        public static void get()
        {
            try {
                string selectq = "select CACODE,COMP_CODE,CDATE,CHNO,CNRR1,DEBIT,CREDIT,CAMT,SELECT,CMARK1,PBILLNO from OS_LEDGER";
                OdbcConnection conn = ACCOUNTA.accounta_myf.getDbfConnection();
                DataTable tablefrdb = Myf.dataFromConnStringQry(selectq, conn);
                List<Root> rootl = new List<Root>();
                foreach (DataRow reader in tablefrdb.Rows)
                {

                    string partyname = Myf.rEsc(reader["CACODE"].ToString());
                    // Exists here and FindIndex in the else branch each scan the list, so every
                    // repeated code costs two linear searches.
                    if (!rootl.Exists(role => role.CD == partyname))
                    {
                        var details = getdetails(reader);
                        List<BillDetail> itm = new List<BillDetail>();
                        itm.Add(details);
                        // A Root carries only the code and its entries; COMP_CODE and the other
                        // columns live in each BillDetail.
                        Root rt = new Root()
                        {
                            CD = partyname,
                            billDetails = itm
                        };
                        rootl.Add(rt);
                    }
                    else
                    {
                        // Exists has just matched partyname, so index is never -1 here.
                        int index = rootl.FindIndex(role => role.CD == partyname);
                        Root root = rootl[index];
                        var items = root.billDetails;
                        var details = getdetails(reader);
                        items.Add(details);
                    }
                }

                // Overwrites any earlier OS_LEDGER.json.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "OS_LEDGER.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, rootl);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));

                }
            }
            catch(Exception ex)
        {
                // The error text is logged, and the progress callback below still runs so the
                // table counts as handled.
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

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

        /// <summary>
        /// CDATE passes through Myf.dtrNew instead of Myf.rEsc, while every other column is copied
        /// with ToString and Myf.rEsc. One call yields the detail for exactly one ledger row.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {

            var bD = new BillDetail
            {
                CNO = Myf.rEsc(reader["COMP_CODE"].ToString()),
                DT = Myf.dtrNew(reader["CDATE"].ToString()),
                DC = Myf.rEsc(reader["CHNO"].ToString()),
                RF = Myf.rEsc(reader["CNRR1"].ToString()),
                DB = Myf.rEsc(reader["DEBIT"].ToString()),
                CR = Myf.rEsc(reader["CREDIT"].ToString()),
                BA = Myf.rEsc(reader["CAMT"].ToString()),
                SL = Myf.rEsc(reader["SELECT"].ToString()),
                R1 = Myf.rEsc(reader["CMARK1"].ToString()),
                PN = Myf.rEsc(reader["PBILLNO"].ToString())
            };   
           


            return bD;
        }
    }
}
