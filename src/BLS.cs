/*
 * Exports bill rows to BLS.json as a list of parties, each holding its bills. get picks the query:
 * a stored override, or the built-in join of BILLS with SERIES, COMPMST and MASTER. It runs the
 * query on one of two ODBC connections, chosen by home.SQL. It then walks the rows in order,
 * starting a new Root whenever the party code changes and turning every row into a BillDetail
 * through getdetails. The grouping depends on the rows arriving sorted by code, and the progress
 * update is invoked after the file is written or after an error in the loop or the write is
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using sync.HOME;
using Newtonsoft.Json;
using System.Data.SqlClient;
using static sync.Myf;

namespace sync
{
    class BLS
    {
        /// <summary>
        /// Errors raised while grouping or writing are logged and swallowed here. An error from
        /// running the query happens before the try block, so it reaches the caller and no progress
        /// update is invoked.
        /// </summary>
        public static void get()
        {
            OdbcConnection accessConnection = getAccessConnection();
            OdbcConnection sqlConnection = getSqlConnection();
            // An empty string from getQuery means no override is stored, so the built-in query
            // below is used; any other value is run exactly as given.
            string qury = getQuery("BLS");
            // The party's MASTER row is left-joined, so a bill whose code has no MASTER entry is
            // kept with empty party columns. Rows with VNO of 100000 or more, or with a TYPE
            // containing xx or J, are dropped. Sorting by code first is what the grouping loop
            // relies on.
            qury = qury != "" ? qury : "SELECT SERIES.DOC_TYPE, MASTER.PARTY_GRADE, BILLS.Rate, SERIES.SERIES, MASTER.CITY1 AS CITY, COMPMST.SHORTNAME, SERIES.acCODE, " +
                " MASTER.CITY1, MASTER.ATYPE, BILLS.CNO, BILLS.TYPE, BILLS.VNO, BILLS.othervno, BILLS.otherbill, BILLS.letterno, BILLS.LETTERDATE, BILLS.code, " +
                "  BILLS.cCODE, BILLS.ADAT, BILLS.PAYDAYS, BILLS.BILL, BILLS.Date, BILLS.CHALLAN, BILLS.RRNO, BILLS.RRDATE, BILLS.WEIGHT, BILLS.FREIGHT, BILLS.CASENO, " +
                "  BILLS.PLACE, BILLS.TRANSPORT, BILLS.BILLAMT, BILLS.TOTMTS, BILLS.TOTPCS, BILLS.COUNTER, BILLS.CHECKER, BILLS.REC_AMT, BILLS.DISCOUNT, BILLS.OTH_LESS, " +
                "  BILLS.RD_AMT, BILLS.claims, BILLS.SWTS_AMT, BILLS.DDCOMM, BILLS.ADD_AMT, BILLS.PART, BILLS.WT_LESS, BILLS.WT_LESSRATE, BILLS.WT_LESSAMT, " +
                "  BILLS.finalamt, BILLS.paid, BILLS.RMK, BILLS.GRACEDAYS, BILLS.FROMPUR, BILLS.SELECTED, BILLS.grossamt, BILLS.billdis, BILLS.TALLY, BILLS.CREATOR,  " +
                "  BILLS.CREATETIME, BILLS.UPDATER, BILLS.UPDATETIME, BILLS.SENTFROM, BILLS.BCODE, BILLS.PARCELS, BILLS.PAYCHQ, BILLS.PAYDATE, BILLS.foldamt,  " +
                "  BILLS.add_oth2, BILLS.ORDERNO, BILLS.haste, BILLS.WT_LESSBASE, BILLS.TDSRATE, BILLS.TDSAMT, BILLS.QUAL, BILLS.AVG_WT, BILLS.discamt,  " +
                "  BILLS.LESSADD1qty, BILLS.LESSADD2qty, BILLS.LESSADD3qty, BILLS.LESSADD1RMK, BILLS.LESSADD2RMK, BILLS.LESSADD3RMK, BILLS.LESSADD1RATE,  " +
                "  BILLS.LESSADD2RATE, BILLS.LESSADD3RATE, BILLS.LESSADD1AMT, BILLS.LESSADD2AMT, BILLS.LESSADD3AMT, BILLS.jvtype, BILLS.jvno, BILLS.TDSDATE,  " +
                "  BILLS.SCREENSERIES, BILLS.OTHERTYPE, BILLS.DISPUTE, BILLS.DISPUTEAMT, BILLS.DISPUTERMK, BILLS.GREYCUT, BILLS.LEDGERRMK, BILLS.COMMPER, " +
                "  BILLS.COMMAMT, BILLS.COMMDATE, BILLS.commvno, BILLS.VATRATE, BILLS.VATAMT, BILLS.NEW_YR_REC_AMT, BILLS.ADD_VATRATE, BILLS.ADD_VATAMT, " +
                "  BILLS.RD_RATE, BILLS.PUR_TYPE2, BILLS.grade_type, BILLS.CASE_OPEN_DATE, BILLS.RATE_TYPE, BILLS.GODOWN_NAME, BILLS.GP_DATE, BILLS.GP_PERSON,  " +
                "  BILLS.GP_NO, BILLS.PARTYSRNO, BILLS.GRPEND_AMT, BILLS.RD_AMT_EST, BILLS.ADD_RATE, BILLS.COMM_LESS_RATE, BILLS.COMM_LESS_AMT, BILLS.SCHEME_RATE,  " +
                "  BILLS.SCHEME_AMT, BILLS.ack_date, BILLS.BILLS_HSN_CODE, BILLS.STATE_CODE, BILLS.TDS_CODE, BILLS.EWB_NO, BILLS.vehicle_NO, BILLS.recondate_2a, " +
                "  BILLS.month_3b FROM((BILLS INNER JOIN SERIES ON BILLS.TYPE = SERIES.SERIESCODE) INNER JOIN COMPMST ON BILLS.CNO = COMPMST.CNO)  " +
                " LEFT JOIN MASTER ON BILLS.code = MASTER.code  WHERE(((BILLS.VNO) < 100000 And(BILLS.TYPE) Not Like '%xx%' And(BILLS.TYPE) Not Like '%J%')) " +
                "  order by BILLS.code,BILLS.Date,BILLS.VNO";
            DataTable results;
            // A home.SQL value containing SQL_ sends the query to the connection from
            // getSqlConnection; any other value uses the one from getAccessConnection.
            if (home.SQL.Contains("SQL_"))
            {
                results = dataFromConnStringQry(qury, sqlConnection);
            }
            else
            {
                results = dataFromConnStringQry(qury, accessConnection);
            }

            // Holds the code of the party whose Root is being filled. Because it starts empty, a
            // first row whose escaped code is also empty would skip the new-group branch, get -1
            // from FindIndex and throw on main[-1]; the catch then logs it and no file is written.
            String partynamex = "";
            List<Root> main = new List<Root>();
            try
            {
                // Rows are taken in query order: codes A, A, B give two Roots, A with two bills
                // and B with one. Rows of one code that are not adjacent open another Root with
                // the same code, so a custom query must also sort by code.
                foreach (DataRow reader in results.Rows)
                {
                    string nameOfParty = rEsc(reader["code"].ToString());

                    if (nameOfParty != partynamex)
                    {
                        // The first row of a new party becomes the first bill of a fresh Root;
                        // continue skips the append path below.
                        BillDetail billDetail = getdetails(reader);
                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(billDetail);
                        Root root = new Root
                        {
                            code = nameOfParty,
                            billDetails = billDetails
                        };
                        main.Add(root);
                        partynamex = nameOfParty;
                        continue;
                    }
                    // This row has the same party as the previous one. FindIndex returns the first
                    // Root with this code, which is the current Root as long as each code forms a
                    // single run.
                    int index = main.FindIndex(role => role.code == partynamex);

                    Root rt = main[index];
                    List<BillDetail> b = rt.billDetails;
                    BillDetail billDetail2 = getdetails(reader);
                    // b is the Root's own list, so adding to it updates the entry already held in
                    // main.
                    b.Add(billDetail2);
                }
                // The file name is appended directly, so localJsonPath must already end with a
                // directory separator. CreateText replaces any earlier BLS.json.
                using (StreamWriter file = File.CreateText(home.localJsonPath + "BLS.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    // Default serializer settings are used, so JSON names are the BillDetail
                    // property names, and a property getdetails never sets, such as CNVTAMT, is
                    // written as null.
                    serializer.Serialize(file, main);
                    file.Close();
                    // The catch path invokes the same progress update, so the progress display
                    // advances once for this export whether it succeeded or not.
                    home.persentProgress.Invoke(new UpdateUi(UiDoSome));
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to writeError, and the bills gathered so far in
                // main are dropped.
                writeError(ex.ToString());
                home.persentProgress.Invoke(new UpdateUi(UiDoSome));
            }
        }
        /// <summary>
        /// Maps one joined row to a BillDetail. Most columns pass through ToString and rEsc.
        /// PAYDATE, RRDATE and Date go through dtr instead, TYPE is uppercased before escaping, and
        /// BAMT is computed.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {

            string FCNO = "1";
            // year comes from the shared home.year, so every bill in one run carries the same year
            // suffix in IDE.
            string year = HOME.home.year;
            // IDE joins CNO, TYPE, VNO, the fixed FCNO and the year, then uppercases the result:
            // CNO 2, TYPE sb, VNO 15 and year Y give 2SB151Y. These raw values skip rEsc, unlike
            // the separate CNO, TYPE and VNO fields.
            string id = reader["CNO"].ToString()+ reader["TYPE"].ToString()+ reader["VNO"].ToString()+ FCNO + year ;
            double tds = doubleC(reader["TDSAMT"].ToString());

            double bamt = doubleC(reader["BILLAMT"].ToString());
            // BAMT holds the bill amount net of TDS rather than BILLAMT itself: BILLAMT 1000 with
            // TDSAMT 20 gives 980, written with double.ToString. The raw TDSAMT is exported
            // separately.
            double net = bamt - tds;
            return new BillDetail
            {
                sft = FCNO,
                year = year,
                IDE = id.ToUpper(),
                PAYDET = dtr(reader["PAYDATE"].ToString()),
                RRDET = dtr(reader["RRDATE"].ToString()),
                DATE = dtr(reader["Date"].ToString()),
                FRM = rEsc(reader["SHORTNAME"].ToString()),
                CITY = rEsc(reader["CITY1"].ToString()),
                SERIES = rEsc(reader["SERIES"].ToString()),
                ACCODE = rEsc(reader["acCODE"].ToString()),
                ATYP = rEsc(reader["ATYPE"].ToString()),
                CNO = rEsc(reader["CNO"].ToString()),
                TYPE = rEsc(reader["TYPE"].ToString().ToUpper()),
                VNO = rEsc(reader["VNO"].ToString()),
                ADAT = rEsc(reader["ADAT"].ToString()),
                BILL = rEsc(reader["BILL"].ToString()),
                CHLN = rEsc(reader["CHALLAN"].ToString()),
                RRNO = rEsc(reader["RRNO"].ToString()),
                WGT = rEsc(reader["WEIGHT"].ToString()),
                FRT = rEsc(reader["FREIGHT"].ToString()),
                CSNO = rEsc(reader["CASENO"].ToString()),
                PLC = rEsc(reader["PLACE"].ToString()),
                TRNSP = rEsc(reader["TRANSPORT"].ToString()),
                BAMT = net.ToString(),
                TMTS = rEsc(reader["TOTMTS"].ToString()),
                TPCS = rEsc(reader["TOTPCS"].ToString()),
                RC_AMT = rEsc(reader["REC_AMT"].ToString()),
                DISC = rEsc(reader["DISCOUNT"].ToString()),
                OTH_LS = rEsc(reader["OTH_LESS"].ToString()),
                RD_AMT = rEsc(reader["RD_AMT"].ToString()),
                clms = rEsc(reader["claims"].ToString()),
                SWTS_AMT = rEsc(reader["SWTS_AMT"].ToString()),
                DDCOM = rEsc(reader["DDCOMM"].ToString()),
                AD_AMT = rEsc(reader["ADD_AMT"].ToString()),
                PART = rEsc(reader["PART"].ToString()),
                WT_LS = rEsc(reader["WT_LESS"].ToString()),
                WT_LSRATE = rEsc(reader["WT_LESSRATE"].ToString()),
                WT_LSAMT = rEsc(reader["WT_LESSAMT"].ToString()),
                fnlamt = rEsc(reader["finalamt"].ToString()),
                paid = rEsc(reader["paid"].ToString()),
                RMK = rEsc(reader["RMK"].ToString()),
                grsamt = rEsc(reader["grossamt"].ToString()),
                billdis = rEsc(reader["billdis"].ToString()),
                BCODE = rEsc(reader["BCODE"].ToString()),
                PRCL = rEsc(reader["PARCELS"].ToString()),
                PAYCHQ = rEsc(reader["PAYCHQ"].ToString()),
                ad_oth2 = rEsc(reader["add_oth2"].ToString()),
                haste = rEsc(reader["haste"].ToString()),
                WT_LSBASE = rEsc(reader["WT_LESSBASE"].ToString()),
                TDSRATE = rEsc(reader["TDSRATE"].ToString()),
                TDSAMT = rEsc(reader["TDSAMT"].ToString()),
                QUAL = rEsc(reader["QUAL"].ToString()),
                GRT = rEsc(reader["Rate"].ToString()),
                discamt = rEsc(reader["discamt"].ToString()),
                LA1qty = rEsc(reader["LESSADD1qty"].ToString()),
                LA2qty = rEsc(reader["LESSADD2qty"].ToString()),
                LA3qty = rEsc(reader["LESSADD3qty"].ToString()),
                LA1RMK = rEsc(reader["LESSADD1RMK"].ToString()),
                LA2RMK = rEsc(reader["LESSADD2RMK"].ToString()),
                LA3RMK = rEsc(reader["LESSADD3RMK"].ToString()),
                LA1RATE = rEsc(reader["LESSADD1RATE"].ToString()),
                LA2RATE = rEsc(reader["LESSADD2RATE"].ToString()),
                LA3RATE = rEsc(reader["LESSADD3RATE"].ToString()),
                LA1AMT = rEsc(reader["LESSADD1AMT"].ToString()),
                LA2AMT = rEsc(reader["LESSADD2AMT"].ToString()),
                LA3AMT = rEsc(reader["LESSADD3AMT"].ToString()),
                OTHRTYPE = rEsc(reader["OTHERTYPE"].ToString()),
                GRYCT = rEsc(reader["GREYCUT"].ToString()),
                LDRRMK = rEsc(reader["LEDGERRMK"].ToString()),
                VTRET = rEsc(reader["VATRATE"].ToString()),
                VTAMT = rEsc(reader["VATAMT"].ToString()),
                ADVTRET = rEsc(reader["ADD_VATRATE"].ToString()),
                ADVTAMT = rEsc(reader["ADD_VATAMT"].ToString()),
                EWB = rEsc(reader["EWB_NO"].ToString()),
                STC = rEsc(reader["STATE_CODE"].ToString()),
                DT = rEsc(reader["DOC_TYPE"].ToString()),
                GRD = rEsc(reader["PARTY_GRADE"].ToString())
            };
        }


        /// <summary>
        /// One bill as written to JSON. Its short property names map to source columns in
        /// getdetails; for example, GRT comes from Rate, DT from DOC_TYPE and GRD from PARTY_GRADE.
        /// The object-typed properties still receive strings there.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string sft { get; set; }
            public string year { get; set; }
            public string FRM { get; set; }
            public string CITY { get; set; }
            public string SERIES { get; set; }
            public string ACCODE { get; set; }
            public string ATYP { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string ADAT { get; set; }
            public string BILL { get; set; }
            public string DATE { get; set; }
            public string CHLN { get; set; }
            public string RRNO { get; set; }
            public string RRDET { get; set; }
            public string WGT { get; set; }
            public string FRT { get; set; }
            public string CSNO { get; set; }
            public string PLC { get; set; }
            public string TRNSP { get; set; }
            public string BAMT { get; set; }
            public string TMTS { get; set; }
            public string TPCS { get; set; }
            public string RC_AMT { get; set; }
            public string DISC { get; set; }
            public string OTH_LS { get; set; }
            public string RD_AMT { get; set; }
            public string clms { get; set; }
            public string SWTS_AMT { get; set; }
            public string DDCOM { get; set; }
            public string AD_AMT { get; set; }
            public string PART { get; set; }
            public string WT_LS { get; set; }
            public string WT_LSRATE { get; set; }
            public string WT_LSAMT { get; set; }
            public string fnlamt { get; set; }
            public string paid { get; set; }
            public string RMK { get; set; }
            public string grsamt { get; set; }
            public string billdis { get; set; }
            public string BCODE { get; set; }
            public string PRCL { get; set; }
            public string PAYCHQ { get; set; }
            public string PAYDET { get; set; }
            public string CNVTAMT { get; set; }
            public string ad_oth2 { get; set; }
            public string haste { get; set; }
            public string WT_LSBASE { get; set; }
            public string TDSRATE { get; set; }
            public string TDSAMT { get; set; }
            public object QUAL { get; set; }
            public object GRT { get; set; }
            public string discamt { get; set; }
            public string LA1qty { get; set; }
            public string LA2qty { get; set; }
            public string LA3qty { get; set; }
            public object LA1RMK { get; set; }
            public object LA2RMK { get; set; }
            public object LA3RMK { get; set; }
            public string LA1RATE { get; set; }
            public string LA2RATE { get; set; }
            public string LA3RATE { get; set; }
            public string LA1AMT { get; set; }
            public string LA2AMT { get; set; }
            public string LA3AMT { get; set; }
            public object OTHRTYPE { get; set; }
            public string GRYCT { get; set; }
            public object LDRRMK { get; set; }
            public string VTRET { get; set; }
            public string VTAMT { get; set; }
            public string ADVTRET { get; set; }
            public string ADVTAMT { get; set; }
            public string EWB { get; set; }
            public string STC { get; set; }
            public string DT { get; set; }
            public string GRD { get; set; }

        }

        /// <summary>
        /// One party with all its bills, in the order the query returned them.
        /// </summary>
        public class Root
        {
            /// <summary>
            /// This is the party code from BILLS.code after rEsc, and also the key the grouping
            /// loop matches on.
            /// </summary>
            public string code { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
