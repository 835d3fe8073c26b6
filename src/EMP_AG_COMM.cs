/*
 * Exports commission receipts to COMM.json, grouped by supplier code. get runs a configured query
 * from Myf.getAgQuery, or one of two default queries, on the SQL or the Access connection
 * depending on h.SQL. getdetails maps each row to a BillDetail, and consecutive rows with the same
 * SUPCODE go under one Root. Progress is reported through h.persentProgress after the write or
 * after a logged failure.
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

    class EMP_AG_COMM
    {

        /// <summary>
        /// One receipt row as it appears in the JSON. The property names are the JSON keys, and all
        /// values are strings.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string sft { get; set; }
            public string year { get; set; }
            public string ccd { get; set; }
            public string FRM { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string BLL { get; set; }
            public string BDT { get; set; }
            public string CDT { get; set; }
            public string DT { get; set; }
            public string BA { get; set; }
            public string CL { get; set; }
            public string RDT { get; set; }
            public string PDA { get; set; }
            public string CMR { get; set; }
            public string CMA { get; set; }
            public string CSA { get; set; }
            public string TDA { get; set; }
            public string CQA { get; set; }
            public string DFA { get; set; }
            public string LDA { get; set; }
            public string CQN { get; set; }
            public string CPA { get; set; }
            public string DDA { get; set; }
            public string RR { get; set; }
        }

        /// <summary>
        /// One supplier group; ATP comes from the SUPATYPE of its first row.
        /// </summary>
        public class Root
        {
            public string COD { get; set; }
            public string ATP { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }

        public static void get()
        {
            OdbcConnection accessConnection = Myf.getAccessConnection();
            OdbcConnection sqlConnection = Myf.getSqlConnection();
            // The configured query is read once and, when non-empty, replaces whichever default
            // applies below. It must still return every column getdetails reads, including
            // SUPCODE, SUPATYPE, COMMPENDING and ACTPAIDAMT.
            string qry = Myf.getAgQuery("COMM");

            DataTable dt;
            // The two default queries differ only in null handling. The SQL Server text uses
            // IsNull(x,0), while the Access text uses IIf(IsNull(x),0,x), because Access IsNull
            // takes a single argument.
            if (h.SQL.Contains("SQL_"))
            {
                // COMMPENDING is COMMAMT minus CASHAMT, CHQAMT, TDSAMT and DIFFAMT, with nulls
                // counted as 0. For example, COMMAMT 500, CASHAMT 200, CHQAMT null, TDSAMT 50 and
                // DIFFAMT 0 give 250, while a null COMMAMT makes the result null. ACTPAIDAMT adds
                // CRAMT and DRAMT the same way. Only FAS rows of type B1, C1, B3, B5, B7 or B9
                // with SRNO 1 are kept, linked to S1 bills or to no bill. Ordering by MASTER.CODE
                // first keeps each supplier's rows together.
                qry = qry != "" ? qry : "select FAS.RECRMK, MASTER.CODE AS SUPCODE,FAS.TYPE,MASTER.ATYPE AS SUPATYPE,FAS.CNO,FAS.VNO,SUPP.NAME AS CUSTOMER,COMPMST.SHORTNAME,BILLS.BILL,BILLS.Date AS BILLDATE,FAS.OTHERDATE,  FAS.Date,BILLS.BILLAMT,BILLS.CLAIMS, FAS.RECDATE ,RECPAY.ACTAMT,FAS.COMMISSION,FAS.COMMAMT,FAS.CASHAMT,FAS.TDSAMT,FAS.CHQAMT,FAS.DIFFAMT,FAS.LEDGERDIFF,FAS.CHQNO ,  [FAS].[COMMAMT] - IsNull([FAS].[CASHAMT],0)-IsNull([FAS].[CHQAMT],0)-IsNull([FAS].[TDSAMT],0)-IsNull([FAS].[DIFFAMT],0) AS COMMPENDING,    IsNull([CRAMT],0)+IsNull([DRAMT],0) AS ACTPAIDAMT  FROM MASTER INNER JOIN((((FAS LEFT JOIN MASTER AS SUPP ON FAS.REFCODE = SUPP.CODE) LEFT JOIN(SELECT CNO, RECTYPE, RECVNO, SUM(AMT) AS ADJUSTAMT FROM RECPAY GROUP BY CNO, RECTYPE, RECVNO)  AS RECDET ON(FAS.CNO = RECDET.CNO) AND(FAS.TYPE = RECDET.RECTYPE) AND(FAS.VNO = RECDET.RECVNO)) LEFT JOIN COMPMST ON FAS.CNO = COMPMST.CNO) LEFT JOIN(RECPAY LEFT JOIN BILLS ON (RECPAY.BILLVNO = BILLS.VNO) AND(RECPAY.BILLTYPE = BILLS.TYPE) AND(RECPAY.CNO = BILLS.CNO)) ON(FAS.VNO = RECPAY.RECVNO) AND(FAS.TYPE = RECPAY.RECTYPE) AND(FAS.CNO = RECPAY.CNO)) ON MASTER.CODE = FAS.CODE  WHERE(((FAS.TYPE) = 'B1' Or(FAS.TYPE) = 'C1' Or(FAS.TYPE) = 'B3' Or(FAS.TYPE) = 'B5' Or(FAS.TYPE) = 'B7' Or(FAS.TYPE) = 'B9') AND((FAS.SRNO) = 1) AND((BILLS.TYPE) = 'S1' Or(BILLS.TYPE) Is Null))  ORDER BY MASTER.CODE,SUPP.NAME,BILLS.Date ,FAS.VNO";
                dt = Myf.dataFromConnStringQry(qry, sqlConnection);
            }
            else
            {
                // This Access form has the same columns, joins and filters as the text above; only
                // the null handling differs. The two texts have to change together for both
                // databases to produce the same export.
                qry = qry != "" ? qry : "select FAS.RECRMK, MASTER.CODE AS SUPCODE,FAS.TYPE,MASTER.ATYPE AS SUPATYPE,FAS.CNO,FAS.VNO,SUPP.NAME AS CUSTOMER,COMPMST.SHORTNAME,BILLS.BILL,BILLS.Date AS BILLDATE,FAS.OTHERDATE,  FAS.Date,BILLS.BILLAMT,BILLS.CLAIMS, FAS.RECDATE ,RECPAY.ACTAMT,FAS.COMMISSION,FAS.COMMAMT,FAS.CASHAMT,FAS.TDSAMT,FAS.CHQAMT,FAS.DIFFAMT,FAS.LEDGERDIFF,FAS.CHQNO ,  [FAS].[COMMAMT] - IIf(IsNull([FAS].[CASHAMT]),0,[FAS].[CASHAMT])-IIf(IsNull([FAS].[CHQAMT]),0,[FAS].[CHQAMT])-IIf(IsNull([FAS].[TDSAMT]),0,[FAS].[TDSAMT])-IIf(IsNull([FAS].[DIFFAMT]),0,[FAS].[DIFFAMT]) AS COMMPENDING,    IIf(IsNull([CRAMT]),0,[CRAMT])+IIf(IsNull([DRAMT]),0,[DRAMT]) AS ACTPAIDAMT                FROM MASTER INNER JOIN((((FAS LEFT JOIN MASTER AS SUPP ON FAS.REFCODE = SUPP.CODE) LEFT JOIN(SELECT CNO, RECTYPE, RECVNO, SUM(AMT) AS ADJUSTAMT FROM RECPAY GROUP BY CNO, RECTYPE, RECVNO)  AS RECDET ON(FAS.CNO = RECDET.CNO) AND(FAS.TYPE = RECDET.RECTYPE) AND(FAS.VNO = RECDET.RECVNO)) LEFT JOIN COMPMST ON FAS.CNO = COMPMST.CNO) LEFT JOIN(RECPAY LEFT JOIN BILLS ON (RECPAY.BILLVNO = BILLS.VNO) AND(RECPAY.BILLTYPE = BILLS.TYPE) AND(RECPAY.CNO = BILLS.CNO)) ON(FAS.VNO = RECPAY.RECVNO) AND(FAS.TYPE = RECPAY.RECTYPE) AND(FAS.CNO = RECPAY.CNO)) ON MASTER.CODE = FAS.CODE  WHERE(((FAS.TYPE) = 'B1' Or(FAS.TYPE) = 'C1' Or(FAS.TYPE) = 'B3' Or(FAS.TYPE) = 'B5' Or(FAS.TYPE) = 'B7' Or(FAS.TYPE) = 'B9') AND((FAS.SRNO) = 1) AND((BILLS.TYPE) = 'S1' Or(BILLS.TYPE) Is Null))  ORDER BY MASTER.CODE,SUPP.NAME,BILLS.Date ,FAS.VNO";
                dt = Myf.dataFromConnStringQry(qry, accessConnection);
            }
            // partynamex holds the SUPCODE of the group being filled and starts empty. A first row
            // with an empty SUPCODE reaches FindIndex on an empty list, and the -1 index throws
            // into the catch.
            string partynamex = "";
            string FINALPARTYCODE;
            List<Root> list = new List<Root>();
            try
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {

                    FINALPARTYCODE = Myf.rEsc(dt.Rows[j]["SUPCODE"].ToString());
                    // Only the previous row's code is compared, so grouping relies on the ORDER
                    // BY. For example, codes P, P, Q yield two Roots, with two bills and one bill.
                    if (FINALPARTYCODE != partynamex)
                    {
                        BillDetail bd = getdetails(dt.Rows[j]);
                        var billObjects = new List<BillDetail>();
                        billObjects.Add(bd);

                        Root rootObj = new Root
                        {
                            COD = FINALPARTYCODE,
                            ATP = Myf.rEsc(dt.Rows[j]["SUPATYPE"].ToString()),
                            billDetails = billObjects
                        };

                        list.Add(rootObj);
                        partynamex = FINALPARTYCODE;
                    }
                    else
                    {
                        // FindIndex returns the first matching Root, and the bill is appended to
                        // its list in place.
                        int foundIndex = list.FindIndex(role => role.COD == partynamex);
                        Root elementFound = list[foundIndex];
                        List<BillDetail> tempBillDetailOBj = elementFound.billDetails;
                        BillDetail bd = getdetails(dt.Rows[j]);
                        tempBillDetailOBj.Add(bd);
                    }
                }
                // The whole list is written at once, replacing any existing COMM.json, and
                // progress is then reported.
                using (StreamWriter sw = File.CreateText(h.localJsonPath + "COMM.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(sw, list);
                    sw.Close();
                    h.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception exception)
            {
                // Mapping and write errors are logged and swallowed, and progress is still
                // reported. A failure of the query above happens outside this try and reaches the
                // caller.
                Myf.writeError(exception.ToString());
                h.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }

        }
        /// <summary>
        /// Maps one row to a BillDetail. BILLDATE, OTHERDATE, Date and RECDATE go through Myf.dtr
        /// and the rest through Myf.rEsc; a null column reaches them as an empty string.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            var sft = "1";
            var year = h.year;
            // IDE joins the raw CNO, TYPE and VNO of the FAS receipt with sft and h.year. RECPAY
            // is joined per receipt, so a receipt with several RECPAY rows produces several rows,
            // and all their BillDetails share this IDE.
            string ide = reader["CNO"].ToString() + reader["TYPE"].ToString() + reader["VNO"].ToString() + sft + year;
            // Unlike the bill export, TYPE here goes through Myf.rEsc and is not upper-cased.
            return new BillDetail
            {
                sft = sft,
                year = year,
                IDE = ide,
                BDT = Myf.dtr(reader["BILLDATE"].ToString()),
                ccd = Myf.rEsc(reader["CUSTOMER"].ToString()),
                FRM = Myf.rEsc(reader["SHORTNAME"].ToString()),
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = Myf.rEsc(reader["TYPE"].ToString()),
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                BLL = Myf.rEsc(reader["BILL"].ToString()),
                CDT = Myf.dtr(reader["OTHERDATE"].ToString()),
                DT = Myf.dtr(reader["Date"].ToString()),
                BA = Myf.rEsc(reader["BILLAMT"].ToString()),
                CL = Myf.rEsc(reader["CLAIMS"].ToString()),
                RDT = Myf.dtr(reader["RECDATE"].ToString()),
                PDA = Myf.rEsc(reader["ACTAMT"].ToString()),
                CMR = Myf.rEsc(reader["COMMISSION"].ToString()),
                CMA = Myf.rEsc(reader["COMMAMT"].ToString()),
                CSA = Myf.rEsc(reader["CASHAMT"].ToString()),
                TDA = Myf.rEsc(reader["TDSAMT"].ToString()),
                CQA = Myf.rEsc(reader["CHQAMT"].ToString()),
                DFA = Myf.rEsc(reader["DIFFAMT"].ToString()),
                LDA = Myf.rEsc(reader["LEDGERDIFF"].ToString()),
                CQN = Myf.rEsc(reader["CHQNO"].ToString()),
                CPA = Myf.rEsc(reader["COMMPENDING"].ToString()),
                DDA = Myf.rEsc(reader["ACTPAIDAMT"].ToString()),
                RR = Myf.rEsc(reader["RECRMK"].ToString()),
            };
        }






    }
}
