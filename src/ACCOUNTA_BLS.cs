/*
 * Reads every row of the BLS table through the ODBC connection, groups the rows into one entry per
 * customer code, and writes the list as JSON to BLS.json in the local JSON folder. get does the
 * work, getdetails turns one row into a BillDetail, and Root holds a group's customer fields
 * together with its list of details. A new group starts whenever a row's code differs from the
 * previous row's code, so the table's row order decides the grouping. The progress control
 * advances one step both when the write succeeds and after an error is logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using static sync.ACCOUNTA.accounta_myf;
using Formatting = Newtonsoft.Json.Formatting;


namespace sync
{
    class ACCOUNTA_BLS
    {
        public static void get()
        {
            try
            {
                OdbcConnection con = getDbfConnection();
                DataTable tablefrdb = Myf.dataFromConnStringQry("Select * from BLS", con);

                // Holds the previous row's customer code; the check below compares against that
                // one row only, not against all earlier groups.
                string partynamex = "";

                List<Root> rootl = new List<Root>();


                foreach (DataRow dr in tablefrdb.Rows)
                {
                    string partyname = Myf.rEsc(dr["CUST_CD"].ToString());
                    // A code that differs from the previous row starts a new Root, whose PT and CT
                    // come from this first row; later rows of the group add only their BillDetail.
                    if (partyname != partynamex)
                    {
                        BillDetail details = getdetails(dr);

                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(details);


                        Root rt = new Root
                        {
                            CD = partyname,
                            CU = Myf.rEsc(dr["CUST_CD"].ToString()),
                            PT = Myf.rEsc(dr["PTNM"].ToString()),
                            CT = Myf.rEsc(dr["CITY"].ToString()),

                            billDetails = billDetails
                        };
                        rootl.Add(rt);
                        partynamex = partyname;
                    }
                    else
                    {

                        // Looks up the entry for the previous row's code; FindIndex returns the
                        // first entry in list order whose CD matches.
                        int ind = rootl.FindIndex(role => (role.CD == partynamex));
                        var root = rootl.ElementAt(ind);

                        BillDetail details = getdetails(dr);



                        List<BillDetail> lst = root.billDetails;
                        lst.Add(details);
                    }


                }


                // File.CreateText replaces any existing BLS.json, so each run writes the full list
                // again.
                string FILE_NAME = HOME.home.localJsonPath + "BLS.json";
                using (StreamWriter file = File.CreateText(FILE_NAME))
                {
                    JsonSerializer sr = new JsonSerializer();
                    //serialize object directly into file stream

                    sr.Serialize(file, rootl);
                    // Closing flushes the serialized text to disk before the progress step is
                    // signalled.
                    file.Close();
                    // Invoke runs UiDoSome on the thread that owns the progress control.
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }

            }
            catch (Exception ex)
            {
                // The logged text comes from Exception.ToString, so it includes the stack trace; a
                // failure anywhere in the query, grouping or write ends up here.
                Myf.writeError(ex.ToString());

                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// Builds one BillDetail from a row. A DBNull column becomes an empty string through
        /// ToString before it is escaped. A column name that is missing from the table throws from
        /// the DataRow indexer, and get's catch logs that exception.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail billDetail = new BillDetail
            {
                PT = Myf.rEsc(reader["PTNM"].ToString()),
                CNO = Myf.rEsc(reader["COMP_CODE"].ToString()),
                DC = Myf.rEsc(reader["DOCU_NO"].ToString()),  // DOCU_NO
                BL = Myf.rEsc(reader["CASH_CR"].ToString()), //CASH_CR
                DT = Myf.dtrNew(reader["DOCU_DT"].ToString()), //DOCU_DT
                S_G = Myf.rEsc(reader["SALEGSTNO"].ToString()), // GST NO
                TXA = Myf.rEsc(reader["TAXABLEVLU"].ToString()),  //TAXABLEVLU
                IGS = Myf.rEsc(reader["IGST"].ToString()),
                CGS = Myf.rEsc(reader["CGST"].ToString()),
                SGS = Myf.rEsc(reader["SGST"].ToString()),
                NET = Myf.rEsc(reader["NETT"].ToString()), //NETT
                RMK = Myf.rEsc(reader["REMA_A"].ToString()),
                CST = Myf.rEsc(reader["CUST_NM"].ToString()),
                SNT = Myf.rEsc(reader["SENT_TO"].ToString()),  //SENT_TO
                EWB = Myf.rEsc(reader["EWAYBILLNO"].ToString()),
                EX = Myf.rEsc(reader["EXIMCODE"].ToString()),
                LA = Myf.rEsc(reader["LESSAMT"].ToString()),
                GB = Myf.rEsc(reader["GSTBILLNO"].ToString()),
                TT = Myf.rEsc(reader["TT"].ToString())

            };
            return billDetail;
        }

        /// <summary>
        /// Amounts and codes stay as text read from the table; nothing here parses them as numbers.
        /// </summary>
        public class BillDetail
        {


            public string CNO { get; set; }
            public string DC { get; set; }
            public string BL { get; set; }
            public string DT { get; set; }
            public string S_G { get; set; }
            public string TXA { get; set; }
            public string IGS { get; set; }
            public string CGS { get; set; }
            public string SGS { get; set; }
            public string NET { get; set; }
            public string RMK { get; set; }
            public string CST { get; set; }
            public string SNT { get; set; }
            public string EWB { get; set; }
            public string ED { get; set; }
            public string EX { get; set; }
            public string LA { get; set; }
            public string GB { get; set; }
            public string TT { get; set; }
            public string PT { get; set; }

        }
        /// <summary>
        /// CD and CU both hold the escaped CUST_CD; rows are matched to an entry by CD.
        /// </summary>
        public class Root
        {
            public string CD { get; set; }
            public string CU { get; set; }
            public string PT { get; set; }
            public string CT { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }


    }
}
