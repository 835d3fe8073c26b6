/*
 * Reads bill rows through an ODBC connection, groups them by party code and writes the groups as
 * JSON to BLS.json under h.localJsonPath. get picks a query, either a configured one from
 * Myf.getAgQuery or a built-in default, and runs it on the SQL or the Access connection depending
 * on h.SQL. It then walks the rows in order: getdetails turns each row into a BillDetail, and
 * consecutive rows sharing a CODE are collected under one Root. After writing the file, or after
 * logging a failure, get invokes h.persentProgress with Myf.UiDoSome.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Data.Odbc;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using h = sync.HOME.home;

namespace sync
{
    /// <summary>
    /// Holds the JSON shapes for the bill export and the static routine that fills and writes them;
    /// it has no fields, so nothing carries over between calls.
    /// </summary>
    class EMP_AG_BLS
    {
        /// <summary>
        /// One bill as written to the JSON file. Every value is a string, and the default
        /// serializer uses the property names as JSON keys, so renaming a property changes the
        /// output format.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string sft { get; set; }
            public string year { get; set; }
            public string ccd { get; set; }
            public string SG { get; set; }
            public string FRM { get; set; }
            public string SRS { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string ADT { get; set; }
            public string BLL { get; set; }
            public string DTE { get; set; }
            public string CLN { get; set; }
            public string RNO { get; set; }
            public string RDT { get; set; }
            public string WGT { get; set; }
            public string FRT { get; set; }
            public string CSNO { get; set; }
            public string PLC { get; set; }
            public string TRN { get; set; }
            public string BAMT { get; set; }
            public string MTS { get; set; }
            public string PCS { get; set; }
            public string RAMT { get; set; }
            public string DSC { get; set; }
            public string O_LS { get; set; }
            public string RDAMT { get; set; }
            public string CLM { get; set; }
            public string SWTAMT { get; set; }
            public string DDCM { get; set; }
            public string ADAMT { get; set; }
            public string AA1 { get; set; }
            public string AA2 { get; set; }
            public string PRT { get; set; }
            public string WTLS { get; set; }
            public string WTLSRT { get; set; }
            public string WTLSAMT { get; set; }
            public string FAMT { get; set; }
            public string PD { get; set; }
            public string RMK { get; set; }
            public string GAMT { get; set; }
            public string BDC { get; set; }
            public string BCD { get; set; }
            public string PRL { get; set; }
            public string PYCQ { get; set; }
            public string PDT { get; set; }
            public string WTLSBS { get; set; }
            public string TDRT { get; set; }
            public string TDAMT { get; set; }
            public string DCAMT { get; set; }
            public string LA1qty { get; set; }
            public string LA2qty { get; set; }
            public string LA3qty { get; set; }
            public string LA1RMK { get; set; }
            public string LA2RMK { get; set; }
            public string LA3RMK { get; set; }
            public string LA1RT { get; set; }
            public string LA2RT { get; set; }
            public string LA3RT { get; set; }
            public string LA1AMT { get; set; }
            public string LA2AMT { get; set; }
            public string LA3AMT { get; set; }
            public string OTHRTP { get; set; }
            public string LDRRMK { get; set; }
            public string VTRT { get; set; }
            public string VTAMT { get; set; }
            public string ADVTRT { get; set; }
            public string ADVTAMT { get; set; }
            public string EWB { get; set; }
            public string STC { get; set; }
            public string DT { get; set; }
            public string PS { get; set; }
            public string HSN { get; set; }
            public string air { get; set; }
            public string aia { get; set; }
            public string OV { get; set; }
            public string OB { get; set; }

        }

        /// <summary>
        /// One party in the output. COD is the party CODE, and ATP, CT and CG are copied from the
        /// first row seen for that code, so later rows of the same party never change them.
        /// billDetails holds that party's bills in query order.
        /// </summary>
        public class Root
        {
            public string COD { get; set; }
            public string ATP { get; set; }
            public string CT { get; set; }
            public string CG { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }


        /// <summary>
        /// Builds the whole list in memory before writing anything, so BLS.json is only created
        /// once every row has been converted.
        /// </summary>
        public static void get()
        {
            OdbcConnection accessConnection = Myf.getAccessConnection();
            OdbcConnection sqlConnection = Myf.getSqlConnection();
            string qry = Myf.getAgQuery("BLS");
            // An empty configured query falls back to the default. The default keeps bills with
            // VNO below 100000 whose TYPE does not contain XX, and it sorts by customer name and
            // then CODE, so all rows of one code are adjacent. Any replacement query must return
            // every column that getdetails and the Root initializer read, or the DataRow lookup
            // throws and is caught below.
            qry = qry != "" ? qry : "SELECT    BILLS.TYPE,BILLS.CODE,BILLS.CNO,BILLS.VNO,BILLS.ADAT,BILLS.BILL,BILLS.DATE,BILLS.CHALLAN,BILLS.RRNO,BILLS.RRDATE,BILLS.WEIGHT,BILLS.FREIGHT,BILLS.CASENO,BILLS.PLACE,    BILLS.TRANSPORT,BILLS.BILLAMT,BILLS.TOTMTS,BILLS.TOTPCS,BILLS.REC_AMT,BILLS.DISCOUNT,BILLS.OTHER_LESS,BILLS.RD_AMT,BILLS.claims ,BILLS.SWTS_AMT,BILLS.DDCOMM,    BILLS.ADD_AMT,BILLS.ADDAMT2,BILLS.PART ,BILLS.WT_LESS,BILLS.WT_LESSRATE,BILLS.WT_LESSAMT,BILLS.finalamt,BILLS.paid,bills.RMK,BILLS.grossamt,    BILLS.billdis ,BILLS.BCODE,BILLS.PARCELS,BILLS.PAYCHQ ,BILLS.PAYDATE ,BILLS.WT_LESSBASE ,BILLS.TDSRATE ,BILLS.TDSAMT ,BILLS.discamt ,    LESSADD1qty ,LESSADD2qty ,LESSADD3qty ,LESSADD2RATE ,LESSADD1RATE ,LESSADD3RATE,LESSADD1AMT ,LESSADD2AMT ,LESSADD3AMT,    OTHERTYPE ,LEDGERRMK ,BILLS.VATRATE ,BILLS.VATAMT ,  BILLS.ADD_VATRATE ,BILLS.ADD_VATAMT,BILLS.EWB_NO ,BILLS.STATE_CODE ,BILLS.othervno ,BILLS.otherbill ,     MASTER.CITY1,BILLS.BILLS_HSN_CODE, BILLS.PARTYSRNO, SERIES.DOC_TYPE,  MASTER.NAME AS CST, MASTER_1.NAME AS SUP, MASTER.ATYPE, SERIES.SERIES, COMPMST.SHORTNAME,    ACGROUP.NAME AS GRP, ACGROUP_1.NAME AS SUPPGRP, BILLS.ADDAMT1, BILLS.add_ins_rate, BILLS.add_ins_amt    FROM(((((BILLS INNER JOIN COMPMST ON BILLS.CNO = COMPMST.CNO) INNER JOIN MASTER ON BILLS.CODE = MASTER.CODE) INNER JOIN SERIES ON BILLS.TYPE = SERIES.SERIESCODE) LEFT JOIN MASTER AS MASTER_1 ON BILLS.ccode = MASTER_1.CODE) LEFT JOIN ACGROUP ON MASTER.GCODE = ACGROUP.GCODE) LEFT JOIN ACGROUP AS ACGROUP_1 ON MASTER_1.GCODE = ACGROUP_1.GCODE    WHERE BILLS.VNO < 100000 AND TYPE not like '%XX%'    order by MASTER.NAME, BILLS.CODE, MASTER_1.NAME,BILLS.Date,BILLS.VNO";
            DataTable dt;
            // Both connections are obtained above, but only one is used: any h.SQL value
            // containing "SQL_" selects the SQL connection. The query runs outside the try block,
            // so a failure here reaches the caller without the progress callback.
            if (h.SQL.Contains("SQL_"))
            {
                dt = Myf.dataFromConnStringQry(qry, sqlConnection);
            }
            else
            {
                dt = Myf.dataFromConnStringQry(qry, accessConnection);
            }
            // partynamex holds the code of the group currently being filled and starts empty. If
            // the first row's CODE comes back from Myf.rEsc as empty, it takes the else branch,
            // FindIndex returns -1 on the empty list, and the indexer throws into the catch below.
            string partynamex = "";
            string FINALPARTYCODE;

            List<Root> list = new List<Root>();


            try
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {

                    FINALPARTYCODE = Myf.rEsc(dt.Rows[j]["CODE"].ToString());
                    // Grouping only compares with the previous row. For example, rows A, A, B give
                    // two Roots: A with two bills and B with one. If a code came back after
                    // another code, a second Root with the same COD would be started.
                    if (FINALPARTYCODE != partynamex)
                    {
                        BillDetail bd = getdetails(dt.Rows[j]);
                        var billObjects = new List<BillDetail>();
                        billObjects.Add(bd);

                        Root rootObj = new Root
                        {
                            COD = FINALPARTYCODE,
                            ATP = Myf.rEsc(dt.Rows[j]["ATYPE"].ToString()),
                            CT = Myf.rEsc(dt.Rows[j]["CITY1"].ToString()),
                            CG = Myf.rEsc(dt.Rows[j]["GRP"].ToString()),
                            billDetails = billObjects
                        };

                        list.Add(rootObj);
                        partynamex = FINALPARTYCODE;
                    }
                    else
                    {
                        // FindIndex returns the first Root whose COD matches. That is the group
                        // just started as long as each code appears in one contiguous run.
                        int foundIndex = list.FindIndex(role => role.COD == partynamex);
                        Root elementFound = list[foundIndex];
                        List<BillDetail> tempBillDetailOBj = elementFound.billDetails;
                        BillDetail bd = getdetails(dt.Rows[j]);
                        // The Root holds its bill list by reference, so adding to it here updates
                        // the entry already in list.
                        tempBillDetailOBj.Add(bd);
                    }
                }
                // File.CreateText replaces any existing BLS.json. The path is a plain
                // concatenation, so h.localJsonPath has to end with a directory separator.
                using (StreamWriter sw = File.CreateText(h.localJsonPath + "BLS.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(sw, list);
                    sw.Close();
                    // The progress callback runs on both the success and the failure path, so each
                    // call to get advances progress once unless the query itself throws.
                    h.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception exception)
            {
                // Mapping and write errors are logged as text and swallowed. An error during
                // mapping leaves any earlier BLS.json untouched, while one during serialization
                // can leave the file partly written.
                Myf.writeError(exception.ToString());
                h.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

        }
        /// <summary>
        /// Maps one query row to a BillDetail. PAYDATE, DATE and RRDATE go through Myf.dtr, and
        /// every other column except TYPE goes through Myf.rEsc. DataRow looks up column names
        /// case-insensitively, so claims or finalamt match however the query spells them.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            // sft is fixed at "1"; it is both stored and appended to IDE.
            var sft = "1";
            var year = h.year;
            // IDE joins the raw, unescaped CNO, TYPE and VNO text with sft and h.year, with no
            // separators. For example, CNO 2, TYPE s1 and VNO 15 give "2s1151" followed by the
            // year value.
            string ide = reader["CNO"].ToString() + reader["TYPE"].ToString() + reader["VNO"].ToString() + sft + year;
            // TYPE is upper-cased but not passed through Myf.rEsc, unlike the other columns. IDE
            // above still uses the unmodified casing.
            string type = reader["TYPE"].ToString().ToUpper();
            // Each column named here must exist in the result set. A database null becomes an
            // empty string through DBNull.ToString before it reaches Myf.dtr or Myf.rEsc.
            return new BillDetail
            {
                sft = sft,
                year = year,
                IDE = ide,
                PDT = Myf.dtr(reader["PAYDATE"].ToString()),
                DTE = Myf.dtr(reader["DATE"].ToString()),
                RDT = Myf.dtr(reader["RRDATE"].ToString()),
                ccd = Myf.rEsc(reader["SUP"].ToString()),
                SG = Myf.rEsc(reader["SUPPGRP"].ToString()),
                FRM = Myf.rEsc(reader["SHORTNAME"].ToString()),
                SRS = Myf.rEsc(reader["SERIES"].ToString()),
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = type,
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                ADT = Myf.rEsc(reader["ADAT"].ToString()),
                BLL = Myf.rEsc(reader["BILL"].ToString()),
                CLN = Myf.rEsc(reader["CHALLAN"].ToString()),
                RNO = Myf.rEsc(reader["RRNO"].ToString()),
                WGT = Myf.rEsc(reader["WEIGHT"].ToString()),
                FRT = Myf.rEsc(reader["FREIGHT"].ToString()),
                CSNO = Myf.rEsc(reader["CASENO"].ToString()),
                PLC = Myf.rEsc(reader["PLACE"].ToString()),
                TRN = Myf.rEsc(reader["TRANSPORT"].ToString()),
                BAMT = Myf.rEsc(reader["BILLAMT"].ToString()),
                MTS = Myf.rEsc(reader["TOTMTS"].ToString()),
                PCS = Myf.rEsc(reader["TOTPCS"].ToString()),
                RAMT = Myf.rEsc(reader["REC_AMT"].ToString()),
                DSC = Myf.rEsc(reader["DISCOUNT"].ToString()),
                O_LS = Myf.rEsc(reader["OTHER_LESS"].ToString()),
                RDAMT = Myf.rEsc(reader["RD_AMT"].ToString()),
                CLM = Myf.rEsc(reader["claims"].ToString()),
                SWTAMT = Myf.rEsc(reader["SWTS_AMT"].ToString()),
                DDCM = Myf.rEsc(reader["DDCOMM"].ToString()),
                ADAMT = Myf.rEsc(reader["ADD_AMT"].ToString()),
                AA1 = Myf.rEsc(reader["ADDAMT1"].ToString()),
                AA2 = Myf.rEsc(reader["ADDAMT2"].ToString()),
                PRT = Myf.rEsc(reader["PART"].ToString()),
                WTLS = Myf.rEsc(reader["WT_LESS"].ToString()),
                WTLSRT = Myf.rEsc(reader["WT_LESSRATE"].ToString()),
                WTLSAMT = Myf.rEsc(reader["WT_LESSAMT"].ToString()),
                FAMT = Myf.rEsc(reader["finalamt"].ToString()),
                PD = Myf.rEsc(reader["paid"].ToString()),
                RMK = Myf.rEsc(reader["RMK"].ToString()),
                GAMT = Myf.rEsc(reader["grossamt"].ToString()),
                BDC = Myf.rEsc(reader["billdis"].ToString()),
                BCD = Myf.rEsc(reader["BCODE"].ToString()),
                PRL = Myf.rEsc(reader["PARCELS"].ToString()),
                PYCQ = Myf.rEsc(reader["PAYCHQ"].ToString()),
                WTLSBS = Myf.rEsc(reader["WT_LESSBASE"].ToString()),
                TDRT = Myf.rEsc(reader["TDSRATE"].ToString()),
                TDAMT = Myf.rEsc(reader["TDSAMT"].ToString()),
                DCAMT = Myf.rEsc(reader["discamt"].ToString()),
                LA1qty = Myf.rEsc(reader["LESSADD1qty"].ToString()),
                LA2qty = Myf.rEsc(reader["LESSADD2qty"].ToString()),
                LA3qty = Myf.rEsc(reader["LESSADD3qty"].ToString()),
                LA1RT = Myf.rEsc(reader["LESSADD1RATE"].ToString()),
                LA2RT = Myf.rEsc(reader["LESSADD2RATE"].ToString()),
                LA3RT = Myf.rEsc(reader["LESSADD3RATE"].ToString()),
                LA1AMT = Myf.rEsc(reader["LESSADD1AMT"].ToString()),
                LA2AMT = Myf.rEsc(reader["LESSADD2AMT"].ToString()),
                LA3AMT = Myf.rEsc(reader["LESSADD3AMT"].ToString()),
                OTHRTP = Myf.rEsc(reader["OTHERTYPE"].ToString()),
                LDRRMK = Myf.rEsc(reader["LEDGERRMK"].ToString()),
                VTRT = Myf.rEsc(reader["VATRATE"].ToString()),
                VTAMT = Myf.rEsc(reader["VATAMT"].ToString()),
                ADVTRT = Myf.rEsc(reader["ADD_VATRATE"].ToString()),
                ADVTAMT = Myf.rEsc(reader["ADD_VATAMT"].ToString()),
                EWB = Myf.rEsc(reader["EWB_NO"].ToString()),
                STC = Myf.rEsc(reader["STATE_CODE"].ToString()),
                DT = Myf.rEsc(reader["DOC_TYPE"].ToString()),
                PS = Myf.rEsc(reader["PARTYSRNO"].ToString()),
                HSN = Myf.rEsc(reader["BILLS_HSN_CODE"].ToString()),
                air = Myf.rEsc(reader["add_ins_rate"].ToString()),
                aia = Myf.rEsc(reader["add_ins_amt"].ToString()),
                OV = Myf.rEsc(reader["othervno"].ToString()),
                OB = Myf.rEsc(reader["otherbill"].ToString()),
            };
        }

    }
}
