/*
 * Exports ledger lines for one accounting year as LEDGER.json in the local JSON folder, with one
 * entry per party holding its lines. get runs the user's query from Auser\QUERY\LEDGER.txt, or the
 * built-in one, and walks the rows in order, using getdetails to turn each row into a BillDetail
 * under its party's Root. Whether the write succeeds or fails, get reports its end to
 * Myf.UiDoSome, which counts toward the end of the running sync pass.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;

namespace sync
{
    class EVRARO_AG_LEDGER
    {
        public static void get()
        {
            // The year code's first two digits become a four-digit start year: a code of 2526
            // gives "2025", which the built-in query matches against FROM_YEAR_INT.
            string y = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection connection = Myf.getSqlConnection();
            string _qry = Myf.getQuery("LEDGER");
            // A custom query must return every column getdetails reads, FROM_YEAR included, and
            // keep rows sorted by party name; a missing column throws inside the loop and ends in
            // the catch with no file written.
            _qry = _qry != "" ? _qry : "SELECT SR_NO, AC_CODE,AC_NAME,ENT_NO,FROM_YEAR_INT as FROM_YEAR,CO_PATH,CO_SHORT,BOOK_NAME,NCBILL_NO,REMARK_1,REMARK_2,DR_AMOUNT,CR_AMOUNT,    CO_SHORT,ENT_NO,PEND,ENT_DATE,TR_TYPE,ACC_PAY,TR_CODE,CHQ_DD_NO    FROM APP_EVRARO_VW_LEDGER_ACCOUNT WHERE FROM_YEAR_INT =" + y + " and AC_CODE <> 0 AND(DR_AMOUNT <> 0 OR CR_AMOUNT <> 0)    ORDER BY AC_NAME,ENT_DATE";
            // A failed query comes back as an empty table, so LEDGER.json is then written as an
            // empty list.
            DataTable reader = Myf.dataFromConnStringQry(_qry, connection);
            string partynamex = "";
            List<Root> jsonHolder = new List<Root>();
             try {
            foreach (DataRow row in reader.Rows)
            {
                string partyname = Myf.rEsc(row["AC_NAME"].ToString());
                // Only a change from the previous row's name starts a new Root, so a party whose
                // rows are not consecutive gets a second entry.
                if (partyname != partynamex)
                {
                    BillDetail billDetail = getdetails(row);
                    var billdetails = new List<BillDetail>();
                    billdetails.Add(billDetail);
                    Root myroot = new Root()
                    {
                        PARTY = partyname,
                        billDetails = billdetails
                    };
                    jsonHolder.Add(myroot);
                    partynamex = partyname;
                }
                else
                {
                    // With rows sorted by name, the first Root with the previous name is the one
                    // added last.
                    int getIndex = jsonHolder.FindIndex(role => role.PARTY == partynamex);
                    Root root = jsonHolder[getIndex];
                    var billDetailsx = root.billDetails;
                    BillDetail billDetail = getdetails(row);
                    billDetailsx.Add(billDetail);
                }
            }
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "LEDGER.json"))
            {
                var serializer = new JsonSerializer();
                serializer.Serialize(file, jsonHolder);
                file.Close();
                // Counts this task as done for the pass; the catch below does the same, so a
                // failure still lets the pass reach its total.
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
            }

             catch (Exception ex) {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }
        /// <summary>
        /// Every value passes through rEsc as text, so amounts reach the JSON as strings; only
        /// ENT_DATE goes through dtr into dd-MM-yyyy.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail billDetailss = new BillDetail()
            {
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                YR = Myf.rEsc(reader["FROM_YEAR"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                FRM = Myf.rEsc(reader["CO_SHORT"].ToString()),
                RFN = Myf.rEsc(reader["BOOK_NAME"].ToString()),
                BLL = Myf.rEsc(reader["NCBILL_NO"].ToString()),
                RMK1 = Myf.rEsc(reader["REMARK_1"].ToString()),
                R2 = Myf.rEsc(reader["REMARK_2"].ToString()),
                DRA = Myf.rEsc(reader["DR_AMOUNT"].ToString()),
                CRA = Myf.rEsc(reader["CR_AMOUNT"].ToString()),
                PD = Myf.rEsc(reader["PEND"].ToString()),
                DT = Myf.dtr(reader["ENT_DATE"].ToString()),
                TRT = Myf.rEsc(reader["TR_TYPE"].ToString()),
                ACB = Myf.rEsc(reader["ACC_PAY"].ToString()),
                TRC = Myf.rEsc(reader["TR_CODE"].ToString()),
                CHQ = Myf.rEsc(reader["CHQ_DD_NO"].ToString()),
                SR = Myf.rEsc(reader["SR_NO"].ToString())
            };
            return billDetailss;
        }
        /// <summary>
        /// One ledger line; the short property names are the JSON keys the serializer writes.
        /// </summary>
        public class BillDetail
        {
            public string ENT { get; set; }
            public string YR { get; set; }
            public string COP { get; set; }
            public string FRM { get; set; }
            public string RFN { get; set; }
            public string BLL { get; set; }
            public string RMK1 { get; set; }
            public string R2 { get; set; }
            public string DRA { get; set; }
            public string CRA { get; set; }
            public string PD { get; set; }
            public string DT { get; set; }
            public string TRT { get; set; }
            public string ACB { get; set; }
            public string TRC { get; set; }
            public string CHQ { get; set; }
            public string SR { get; set; }
        }

        /// <summary>
        /// One party with its lines in query order; LEDGER.json holds a list of these.
        /// </summary>
        public class Root
        {
            public string PARTY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

    }
}
