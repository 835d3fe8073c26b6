/*
 * Exports ledger postings to LEDGER.json as a flat list. get uses the query from Myf.getQuery, or
 * a built-in one that joins postings to their account master, series and company and leaves out
 * tax and job-charge accounts. The query runs on the SQL connection when the SQL setting contains
 * SQL_ and on the Access connection otherwise. Each row is mapped to one Root, the list is
 * serialized with Json.NET, and the progress display advances on success or after a caught
 * failure.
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
    class LEDGER
    {
        public static void get()
        {
            OdbcConnection _conn = Myf.getAccessConnection();
            OdbcConnection _fsqlConn = Myf.getSqlConnection();
            String qry = Myf.getQuery("LEDGER");
            // The NOT LIKE filters drop any posting whose account code contains IGST, CGST, SGST
            // or JOB CHARGES anywhere in it. Rows come ordered by code, date and voucher number,
            // and the JSON keeps that order.
            qry = qry != "" ? qry : @" SELECT  FAS.CNO,TYPE,VNO,SRNO,FAS.code,DATE,CRAMT,DRAMT,RMK,BILLTYPE,BILLNO,DOCNO,FAS.otherrmk,refcode,recondate,
                  MASTER.ADATIYA as BROKER, SERIES.series, COMPMST.SHORTNAME, FAS.REFCODE AS REFNAME
                FROM MASTER INNER JOIN((FAS INNER JOIN SERIES ON FAS.TYPE = SERIES.seriescode) INNER JOIN COMPMST ON FAS.CNO = COMPMST.CNO) ON MASTER.CODE = FAS.CODE
                WHERE FAS.code NOT LIKE '%IGST%' AND FAS.code NOT LIKE '%CGST%' AND FAS.code NOT LIKE '%SGST%'
                AND FAS.code NOT LIKE '%JOB CHARGES%'
                ORDER BY FAS.code,FAS.DATE,FAS.VNO";

            DataTable DT;
            // This runs before the try block, so a connection or query error here is not handled
            // by the catch below.
            if (HOME.home.SQL.Contains("SQL_")) DT = Myf.dataFromConnStringQry(qry, _fsqlConn); else DT = Myf.dataFromConnStringQry(qry, _conn);

            List<LEDGER.Root> updateRoot = new List<LEDGER.Root>();
            String year=HOME.home.year;

            string sft = "1", ide = "";
           
            try
            {
                foreach (DataRow reader in DT.Rows)
                {
                    # region list
                    // IDE leaves out SRNO, so all lines of one voucher share an IDE. For CNO 1,
                    // TYPE jv, VNO 7 and year Y, it becomes 1JV71Y after ToUpper, and any letters
                    // in the year are upper-cased too.
                    ide = reader["CNO"].ToString() + reader["TYPE"].ToString() + reader["VNO"].ToString() + sft + year;
                    // BCODE takes the master's ADATIYA value, which the default query selects
                    // under the alias BROKER.
                    var client = new LEDGER.Root
                    {
                        IDE = ide.ToUpper(),
                        CNO = Myf.rEsc(reader["CNO"].ToString()),
                        TYPE = Myf.rEsc(reader["TYPE"].ToString().ToUpper()),
                        VNO = Myf.rEsc(reader["VNO"].ToString()),
                        SRNO = Myf.rEsc(reader["SRNO"].ToString()),
                        code = Myf.rEsc(reader["code"].ToString()),
                        DATE = Myf.dtr(reader["DATE"].ToString()),
                        CRAMT = Myf.rEsc(reader["CRAMT"].ToString()),
                        DRAMT = Myf.rEsc(reader["DRAMT"].ToString()),
                        RMK = Myf.rEsc(reader["RMK"].ToString()),
                        BILLTYPE = Myf.rEsc(reader["BILLTYPE"].ToString()),
                        BILLNO = Myf.rEsc(reader["BILLNO"].ToString()),
                        DOCNO = Myf.rEsc(reader["DOCNO"].ToString()),
                        otherrmk = Myf.rEsc(reader["otherrmk"].ToString()),
                        FRM = Myf.rEsc(reader["SHORTNAME"].ToString()),
                        RFCODE = Myf.rEsc(reader["refcode"].ToString()),
                        RCD = Myf.dtr(reader["recondate"].ToString()),
                        BCODE = Myf.rEsc(reader["BROKER"].ToString()),
                    };
                    updateRoot.Add(client);
                    # endregion
                }

                // Replaces any earlier LEDGER.json. Each row becomes one JSON object, with no
                // grouping by account.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "LEDGER.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, updateRoot);
                    file.Close();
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
        /// One posting. CRAMT and DRAMT hold the text the row gave, not parsed numbers, and DATE
        /// and RCD are the Myf.dtr forms of the row's dates.
        /// </summary>
        public class Root
        {
            public string IDE { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string SRNO { get; set; }
            public string code { get; set; }
            public string DATE { get; set; }
            public string CRAMT { get; set; }
            public string DRAMT { get; set; }
            public string RMK { get; set; }
            public string BILLTYPE { get; set; }
            public string BILLNO { get; set; }
            public string DOCNO { get; set; }
            public string otherrmk { get; set; }
            public string FRM { get; set; }
            public string RFCODE { get; set; }
            public string RCD { get; set; }
            public string BCODE { get; set; }
        }
    }
}
