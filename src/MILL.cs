/*
 * Exports mill despatch records from TMILLDES to MILL.json, grouped by party code. get builds the
 * default query or takes the user's, runs it on the Access connection, and walks the rows once. It
 * opens a Root when code changes and otherwise appends the row's BillDetail from getdetails to the
 * group found by code. The grouped list is written with Json.NET, and the progress display
 * advances once whether the loop succeeds or its exception is caught.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using Newtonsoft.Json;
using System.IO;

namespace sync
{
    class MILL
    {
        public static void get()
        {
            OdbcConnection _conn = Myf.getAccessConnection();
            OdbcConnection _fsqlConn = Myf.getSqlConnection();
            // tblPrefix starts empty and is set at once to PINVTRN. As a result, the default query
            // qualifies CARDNO, DDATE and DESIGN with that prefix and leaves the other columns
            // bare.
            string itable = "TMILLDES", tblPrefix = "";
            if (tblPrefix == "") { tblPrefix = "PINVTRN."; }
            String qry = Myf.getQuery("MILL");
            // The default query leaves out rows whose ACTDESPNO is empty or null, lists SHORTAGE
            // twice, and orders by code alone, which the grouping below relies on.
            qry = qry != "" ? qry : "SELECT code,CNO,TYPE,paid,PART,VNO," + tblPrefix + "CARDNO,ACTDESPNO," + tblPrefix + "DDATE,SHORTNAME,QUALITY,amount,broker,WEAVER," +
                "PURRATE,WMTS,WPCS,LOT,ACTRPCS,ACTRMTS,SHORTAGE,SHORTMTS,BALPCS,ACTPENDMTS,finalamt,VATAMT,ADD_VATAMT,SHORTAGE,"
                + tblPrefix + "DESIGN,millrate  FROM " + itable + " where ACTDESPNO <> '' ORDER BY code";

            // The query always goes to the Access connection; the SQL setting is not checked here.
            DataTable DT = Myf.dataFromConnStringQry(qry, _conn);

            String partynamex = "";
            List<MILL.Root> updateRoot = new List<MILL.Root>();
            try
            {
                foreach (DataRow reader in DT.Rows)
                {

                    // The party code is escaped with Myf.rEsc before comparison, so groups form on
                    // the escaped text.
                    String partyname = Myf.rEsc(reader["code"].ToString());

                    // A new group starts only when code differs from the previous row's. Because
                    // the order is by code alone, rows within one code keep whatever order the
                    // source returns.
                    if (partyname != partynamex)
                    {
                        MILL.BillDetail billDetail = getdetails(reader);

                        List<MILL.BillDetail> billDetails = new List<MILL.BillDetail>();
                        billDetails.Add(billDetail);

                        var client = new MILL.Root
                        {
                            code = partyname,
                            billDetails = billDetails
                        };
                        updateRoot.Add(client);
                        partynamex = partyname;
                    }
                    else
                    {
                        // The lookup scans from the start of the list, so each appended row costs
                        // time in proportion to the number of parties already collected.
                        int index = updateRoot.FindIndex(x => x.code == partynamex);
                        MILL.Root updateBill = updateRoot[index];
                        List<MILL.BillDetail> updateBillDetails = updateBill.billDetails;
                        MILL.BillDetail updatebilldetail = getdetails(reader);
                        updateBillDetails.Add(updatebilldetail);
                    }
                }
                // Replaces any earlier MILL.json under localJsonPath, which must end with a
                // separator because the path is concatenated.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "MILL.json"))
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
        /// One despatch row, with every value as text. Several keys rename their source columns:
        /// BALMTS carries ACTPENDMTS, WAMT carries finalamt, MAMT carries amount, and both SORTEG
        /// and STG carry SHORTAGE.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string code { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string pay { get; set; }
            public string part { get; set; }
            public string VNO { get; set; }
            public string CRD { get; set; }
            public string DSPNO { get; set; }
            public string DATE { get; set; }
            public string FRM { get; set; }
            public string QUAL { get; set; }
            public string MAMT { get; set; }
            public string BCOD { get; set; }
            public string WVR { get; set; }
            public string PRET { get; set; }
            public string WMTS { get; set; }
            public string WPCS { get; set; }
            public string LOT { get; set; }
            public string ACTRPCS { get; set; }
            public string ACTRMTS { get; set; }
            public string SORTEG { get; set; }
            public string SORTMT { get; set; }
            public string BALPCS { get; set; }
            public string BALMTS { get; set; }
            public string WAMT { get; set; }
            public string VAM { get; set; }
            public string AVAM { get; set; }
            public string STG { get; set; }
            public string DSG { get; set; }
            public string MRT { get; set; }
        }
        public class Root
        {
            public string code { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

        /// <summary>
        /// Reads columns by bare name, including DDATE, CARDNO, DESIGN, ACTPENDMTS and millrate. A
        /// user query missing any of them makes the DataRow indexer throw, ending the export in the
        /// catch of get.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            string sft = "1", year = HOME.home.year;
            // IDE joins the raw CNO, TYPE and VNO with the constant 1 and the year, without SRNO
            // and without upper-casing TYPE. For example, CNO 2, TYPE md, VNO 40 and year Y give
            // 2md401Y.
            string ide = reader["CNO"].ToString() + reader["TYPE"].ToString() + reader["VNO"].ToString() + sft + year;
            MILL.BillDetail field = new MILL.BillDetail
            {
                IDE = ide,
                DATE = Myf.dtr(reader["DDATE"].ToString()),
                code = Myf.rEsc(reader["code"].ToString()),
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = Myf.rEsc(reader["TYPE"].ToString()),
                pay = Myf.rEsc(reader["paid"].ToString()),
                part = Myf.rEsc(reader["PART"].ToString()),
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                CRD = Myf.rEsc(reader["CARDNO"].ToString()),
                DSPNO = Myf.rEsc(reader["ACTDESPNO"].ToString()),
                FRM = Myf.rEsc(reader["SHORTNAME"].ToString()),
                QUAL = Myf.rEsc(reader["QUALITY"].ToString()),
                MAMT = Myf.rEsc(reader["amount"].ToString()),
                BCOD = Myf.rEsc(reader["broker"].ToString()),
                WVR = Myf.rEsc(reader["WEAVER"].ToString()),
                PRET = Myf.rEsc(reader["PURRATE"].ToString()),
                WMTS = Myf.rEsc(reader["WMTS"].ToString()),
                WPCS = Myf.rEsc(reader["WPCS"].ToString()),
                LOT = Myf.rEsc(reader["LOT"].ToString()),
                ACTRPCS = Myf.rEsc(reader["ACTRPCS"].ToString()),
                ACTRMTS = Myf.rEsc(reader["ACTRMTS"].ToString()),
                SORTEG = Myf.rEsc(reader["SHORTAGE"].ToString()),
                SORTMT = Myf.rEsc(reader["SHORTMTS"].ToString()),
                BALPCS = Myf.rEsc(reader["BALPCS"].ToString()),
                BALMTS = Myf.rEsc(reader["ACTPENDMTS"].ToString()),
                WAMT = Myf.rEsc(reader["finalamt"].ToString()),
                VAM = Myf.rEsc(reader["VATAMT"].ToString()),
                AVAM = Myf.rEsc(reader["ADD_VATAMT"].ToString()),
                STG = Myf.rEsc(reader["SHORTAGE"].ToString()),
                DSG = Myf.rEsc(reader["DESIGN"].ToString()),
                MRT = Myf.rEsc(reader["millrate"].ToString()),
            };
            return field;
        }
    }
}
