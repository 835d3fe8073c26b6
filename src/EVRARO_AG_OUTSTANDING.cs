/*
 * Exports unpaid bill balances for the current financial year to OUTSTANDING.json, grouped by
 * buyer. get derives the year the same way as EVRARO_AG_MST and picks one of two source views by
 * checking the company rows for a GST number. It then runs a configured or built-in query. Rows
 * sorted by buyer are folded into one Root per buyer, each holding the BillDetail objects that
 * getdetails builds, and the list is serialized with Json.NET before the progress control is
 * signalled.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;


namespace sync
{
    class EVRARO_AG_OUTSTANDING
    {
        public static void get() 
        {
            // Same derivation as in EVRARO_AG_MST: a setting of "23-24" yields "2023", and
            // non-digits are then removed.
            string year2 = "20" + HOME.home.year.Substring(0, 2);
            year2 = new string(year2.Where(char.IsDigit).ToArray());
            OdbcConnection conn = Myf.getSqlConnection();
            DataTable dt = Myf.dataFromConnStringQry("SELECT  * from J_COMPANY WHERE FROM_YEAR_INT=" + year2, conn);
            // Default view, kept only when no company row for the year has a GST number.
            string TABLE_NAME = "APP_EVRARO_VW_OS_AGENCY_ALL";
            // The switch is one-way: if any company row has a non-empty CO_GST_NO, the NEW view is
            // used. For example, two companies where only the second has a GST number still select
            // the NEW view. The choice only affects the built-in query.
            foreach (DataRow item in dt.Rows)
            {
                string CO_GST_NO = Myf.rEsc(item["CO_GST_NO"].ToString());
                if (CO_GST_NO != null && CO_GST_NO != "")
                {
                    TABLE_NAME = "APP_EVRARO_VW_OS_AGENCYNEW_ALL";
                }
            }
            string sql = Myf.getQuery("OUTSTANDING");
            // Excludes blank buyers and zero balances, and orders by BUYER so each buyer's rows
            // arrive together, which the grouping loop depends on.
            sql = sql==""?"SELECT  OLD_NEW,CO_PATH,ENT_NO,FROM_YEAR_INT,SRAL_NO,NCBILL_NO,SUPPLIER,BUYER,NCBILL_NO,BILL_DATE,LR_NO,TAXABLE_AMT,NET_TOT,PAID_AMT,DISC_AMT, SALERTN_AMT,BAL_AMT FROM " + TABLE_NAME + " " +
            "WHERE FROM_YEAR_INT =" + year2 + " AND BUYER <> '' and BAL_AMT<>0  ORDER BY BUYER,BILL_DATE,SRAL_NO " : sql;
            dt = Myf.dataFromConnStringQry(sql, conn);
            // Buyer of the most recently started group; it starts empty, and the BUYER <> ''
            // filter keeps the first row from matching it.
            string partynamex = "";
            List<Root> allRow = new List<Root>();
            try
            {
                foreach (DataRow reader in dt.Rows)
                {
                    string partyname = Myf.rEsc(reader["BUYER"].ToString());
                    // A change of buyer starts a new Root; for example, rows for A, A, B give two
                    // entries, A with two bills and B with one.
                    if (partyname != partynamex)
                    {
                        BillDetail billDetail = getdetails(reader);

                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(billDetail);

                        Root root = new Root() { PARTY = partyname, billDetails = billDetails };
                        allRow.Add(root);
                        partynamex = partyname;
                    }
                    else
                    {
                        // FindIndex returns the first Root with this buyer, which is the group
                        // just started as long as the rows stay sorted by buyer.
                        int indexrow = allRow.FindIndex(role => role.PARTY == partynamex);
                        Root row = allRow[indexrow];
                        List<BillDetail> billDetails = row.billDetails;
                        BillDetail billDetail = getdetails(reader);
                        billDetails.Add(billDetail);
                    }
                }
                // Overwrites any previous OUTSTANDING.json and is only reached if every row mapped
                // without an exception.
                using (StreamWriter file = File.CreateText(@HOME.home.localJsonPath + "OUTSTANDING.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, allRow);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
            }
            catch (Exception e)
            {
                // Logged and not rethrown; the progress control is still advanced so the caller's
                // progress count stays in step.
                Myf.writeError(e.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// Reads fifteen columns by name, so a query from getQuery must supply all of them.
        /// BILL_DATE goes through Myf.dtr while every other column goes through rEsc, and amounts
        /// stay as strings.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail billDetail = new BillDetail()
            {
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                YR = Myf.rEsc(reader["FROM_YEAR_INT"].ToString()),
                SR = Myf.rEsc(reader["SRAL_NO"].ToString()),
                SUP = Myf.rEsc(reader["SUPPLIER"].ToString()),
                BLL = Myf.rEsc(reader["NCBILL_NO"].ToString()),
                DT = Myf.dtr(reader["BILL_DATE"].ToString()),
                LR = Myf.rEsc(reader["LR_NO"].ToString()),
                TXA = Myf.rEsc(reader["TAXABLE_AMT"].ToString()),
                NT = Myf.rEsc(reader["NET_TOT"].ToString()),
                PA = Myf.rEsc(reader["PAID_AMT"].ToString()),
                DA = Myf.rEsc(reader["DISC_AMT"].ToString()),
                RA = Myf.rEsc(reader["SALERTN_AMT"].ToString()),
                BA = Myf.rEsc(reader["BAL_AMT"].ToString()),
                ON = Myf.rEsc(reader["OLD_NEW"].ToString())
            };
            return billDetail;
        }


        /// <summary>
        /// One bill inside a buyer's group; every property is a string, and the names become the
        /// JSON keys.
        /// </summary>
        public class BillDetail
        {
            public string COP { get; set; }
            public string ENT { get; set; }
            public string YR { get; set; }
            public string SR { get; set; }
            public string SUP { get; set; }
            public string BLL { get; set; }
            public string DT { get; set; }
            public string LR { get; set; }
            public string TXA { get; set; }
            public string NT { get; set; }
            public string PA { get; set; }
            public string DA { get; set; }
            public string RA { get; set; }
            public string BA { get; set; }
            public string ON { get; set; }
            public string BB { get; set; }
        }

        /// <summary>
        /// One JSON array element per buyer, holding that buyer's bills in the order the query
        /// returned them.
        /// </summary>
        public class Root
        {
            public string PARTY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
