/*
 * Exports job-work issue entries to JOBWORK.json, grouped by party code. get takes a query from
 * Myf.getQuery, or a built-in one when that returns empty text. The built-in query left-joins each
 * issue line to its received totals and derives the balance metres and pieces. get loads the
 * result into a DataTable and walks the rows once, starting a new Root whenever code changes and
 * otherwise adding the row's BillDetail from getdetails to the current group. The list is
 * serialized with Json.NET, and the progress display advances once whether the export succeeds or
 * its exception is caught.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace sync
{
    class JOBWORK
    {
        public static void get()
        {
            string userQry, qry = "";
            // The SQL_ setting only changes which receipt table the built-in query joins and on
            // which key columns. In both branches the query still runs on the Access connection
            // below, and a non-empty user query replaces either default.
            if (HOME.home.SQL.Contains("SQL_"))
            {
                userQry = Myf.getQuery("JOBWORK");
                // Unmatched issue lines get 0 received metres and pieces through IIf(IsNull(...)),
                // so their balance equals what was sent. For example, SMTS 120 with 80 received
                // gives BALMTS 40. S1, S2 and LOST_PCS stay DBNull for such lines and turn into
                // empty text through ToString.
                qry = userQry != "" ? userQry : @"SELECT QWD_ENTRY.CNO, QWD_ENTRY.TYPE, QWD_ENTRY.VNO, QWD_ENTRY.SRNO, QWD_ENTRY.SCREENSERIES, QWD_ENTRY.MTS AS SMTS, IIf(IsNull([SumOfMTS]),0,[SumOfMTS]) AS RMTS, [SMTS]-[RMTS] AS BALMTS, QWD_ENTRY.PCS AS SPCS, IIf(IsNull([SumOfPCS]),0,[SumOfPCS]) AS RPCS, [SPCS]-[RPCS] AS BALPCS, JOWORK_REC.SumOfSEC_PCS1 AS S1, JOWORK_REC.SumOfSEC_PCS2 AS S2, JOWORK_REC.SumOfLOST_PCS AS LOST_PCS, QWD_ENTRY.BILL, QWD_ENTRY.SHORTNAME, QWD_ENTRY.Date, QWD_ENTRY.qual, QWD_ENTRY.code, QWD_ENTRY.BILLAMT, QWD_ENTRY.PLACE, QWD_ENTRY.TRANSPORT, QWD_ENTRY.BCODE, QWD_ENTRY.CHECKPCS, QWD_ENTRY.RMK  FROM QWD_ENTRY LEFT JOIN QWR_SQL_ENTRY AS JOWORK_REC ON(QWD_ENTRY.CNO = JOWORK_REC.STAGE_CNO) AND(QWD_ENTRY.TYPE = JOWORK_REC.STAGE_TYPE) AND(QWD_ENTRY.VNO = JOWORK_REC.STAGE_VNO) AND(QWD_ENTRY.SRNO = JOWORK_REC.STAGE_SRNO) order by QWD_ENTRY.code,QWD_ENTRY.DATE,QWD_ENTRY.VNO,QWD_ENTRY.SRNO;";
            } else
            {
                userQry = Myf.getQuery("JOBWORK");
                qry = userQry != "" ? userQry : @"SELECT QWD_ENTRY.CNO, QWD_ENTRY.TYPE, QWD_ENTRY.VNO, QWD_ENTRY.SRNO, QWD_ENTRY.SCREENSERIES, QWD_ENTRY.MTS AS SMTS, IIf(IsNull([SumOfMTS]),0,[SumOfMTS]) AS RMTS, [SMTS]-[RMTS] AS BALMTS, QWD_ENTRY.PCS AS SPCS, IIf(IsNull([SumOfPCS]),0,[SumOfPCS]) AS RPCS, [SPCS]-[RPCS] AS BALPCS, JOWORK_REC.SumOfSEC_PCS1 AS S1, JOWORK_REC.SumOfSEC_PCS2 AS S2, JOWORK_REC.SumOfLOST_PCS AS LOST_PCS, QWD_ENTRY.BILL, QWD_ENTRY.SHORTNAME, QWD_ENTRY.Date, QWD_ENTRY.qual, QWD_ENTRY.code, QWD_ENTRY.BILLAMT, QWD_ENTRY.PLACE, QWD_ENTRY.TRANSPORT, QWD_ENTRY.BCODE, QWD_ENTRY.CHECKPCS, QWD_ENTRY.RMK FROM QWD_ENTRY LEFT JOIN QWR_ENTRY AS JOWORK_REC ON(QWD_ENTRY.CNO = JOWORK_REC.ORDCNO) AND(QWD_ENTRY.TYPE = JOWORK_REC.ORDTYPE) AND(QWD_ENTRY.VNO = JOWORK_REC.orderno) AND(QWD_ENTRY.SRNO = JOWORK_REC.ORDSRNO) order by QWD_ENTRY.code,QWD_ENTRY.DATE,QWD_ENTRY.VNO,QWD_ENTRY.SRNO;                ";
            }

            OdbcConnection _conn = Myf.getAccessConnection();
            OdbcConnection _fsqlConn = Myf.getSqlConnection();
            // The query runs before the try block, so an error while loading rows is not handled
            // by the catch below.
            DataTable DT = Myf.dataFromConnStringQry(qry, _conn);

            // partynamex holds the code of the group being filled and starts as empty text.
            String partynamex = "";
            List<Root> updateRoot = new List<Root>();

            try
            {
                foreach (DataRow reader in DT.Rows)
                {
                    String partyname = Myf.rEsc(reader["code"].ToString());

                    // Grouping depends on rows arriving sorted by code, as the built-in ORDER BY
                    // ensures. A code that reappears after a different code opens a second Root
                    // with the same code.
                    if (partyname != partynamex)
                    {
                        BillDetail billDetail = getdetails(reader);
                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(billDetail);

                        var client = new Root
                        {
                            code = partyname,
                            billDetails = billDetails
                        };
                        updateRoot.Add(client);
                        partynamex = partyname;
                    }
                    else
                    {
                        // FindIndex returns the first Root with this code. With sorted input that
                        // is the only Root for the code.
                        int index = updateRoot.FindIndex(x => x.code == partynamex);
                        Root updateBill = updateRoot[index];
                        List<BillDetail> updateBillDetails = updateBill.billDetails;
                        BillDetail updatebilldetail = getdetails(reader);
                        updateBillDetails.Add(updatebilldetail);
                    }
                }
                // File.CreateText replaces any earlier JOBWORK.json. The path is built by plain
                // concatenation, so localJsonPath must end with a separator.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "JOBWORK.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, updateRoot);
                    file.Close();
                    // This call and the one in the catch each advance the progress display, so it
                    // moves on even when the export fails inside the try.
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }
        /// <summary>
        /// One issue line in the JSON, with every value kept as text. The short property names are
        /// the JSON keys: SPS, RPS and BP carry sent, received and balance pieces, and SM, RM and
        /// BM carry the matching metres.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string DT { get; set; }
            public string FRM { get; set; }
            public string BLL { get; set; }
            public string ql { get; set; }
            public string SPS { get; set; }
            public string RPS { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string SRN { get; set; }
            public string BAMT { get; set; }
            public string PLC { get; set; }
            public string TRNP { get; set; }
            public string BCD { get; set; }
            public string S1 { get; set; }
            public string S2 { get; set; }
            public string LPS { get; set; }
            public string CPS { get; set; }
            public string R { get; set; }
            public string SM { get; set; }
            public string RM { get; set; }
            public string BM { get; set; }
            public string BP { get; set; }
            public string SS { get; set; }
        }
        /// <summary>
        /// One party code with its issue lines in the order the query returned them.
        /// </summary>
        public class Root
        {
            public string code { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
        /// <summary>
        /// Reads columns by their result aliases, so a user query must return every alias used
        /// here, such as SPCS, RPCS, BALMTS, S1 and LOST_PCS. Otherwise the DataRow indexer throws
        /// and the export ends in the catch of get.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            string sft = "1", year = HOME.home.year;
            // IDE joins the raw CNO, the upper-cased TYPE, VNO, SRNO, the constant 1 and the
            // configured year. For CNO 1, TYPE ab, VNO 15, SRNO 3 and year Y it yields 1AB1531Y.
            // Unlike the other fields, these parts do not go through Myf.rEsc.
            string ide = reader["CNO"].ToString() + reader["TYPE"].ToString().ToUpper() + reader["VNO"].ToString() + reader["SRNO"].ToString() + sft + year;

            BillDetail billdet = new BillDetail
            {
                IDE = ide,
                FRM = Myf.rEsc(reader["SHORTNAME"].ToString()),
                BLL = Myf.rEsc(reader["BILL"].ToString()),
                ql = Myf.rEsc(reader["qual"].ToString()),
                SPS = Myf.rEsc(reader["SPCS"].ToString()),
                RPS = Myf.rEsc(reader["RPCS"].ToString()),
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = Myf.rEsc(reader["TYPE"].ToString()).ToUpper(),
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                SRN = Myf.rEsc(reader["SRNO"].ToString()),
                DT = Myf.dtr(reader["DATE"].ToString()),
                BAMT = Myf.rEsc(reader["BILLAMT"].ToString()),
                PLC = Myf.rEsc(reader["PLACE"].ToString()),
                TRNP = Myf.rEsc(reader["TRANSPORT"].ToString()),
                BCD = Myf.rEsc(reader["BCODE"].ToString()),
                S1 = Myf.rEsc(reader["S1"].ToString()),
                S2 = Myf.rEsc(reader["S2"].ToString()),
                LPS = Myf.rEsc(reader["LOST_PCS"].ToString()),
                CPS = Myf.rEsc(reader["CHECKPCS"].ToString()),
                R = Myf.rEsc(reader["RMK"].ToString()),
                SM = Myf.rEsc(reader["SMTS"].ToString()),
                RM = Myf.rEsc(reader["RMTS"].ToString()),
                BM = Myf.rEsc(reader["BALMTS"].ToString()),
                BP = Myf.rEsc(reader["BALPCS"].ToString()),
                SS = Myf.rEsc(reader["SCREENSERIES"].ToString()),
            };

            return billdet;
        }
    }
}
