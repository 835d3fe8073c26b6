/*
 * Exports the purchase-bill summary for one financial year to PBLS.json, grouped by party. get
 * runs the query and compares each row's escaped PARTY with the previous row's to decide whether
 * to open a new Root or append to the current one. getdetails maps each row to a BillDetail. The
 * grouping works only when a party's rows are adjacent, which the fallback query's ORDER BY
 * provides. Bill and lorry-receipt dates go through Myf.dtr, and everything else goes through
 * Myf.rEsc.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace sync
{
    class EVRARO_PBLS
    {
        public static void get()
        {
            // Prefixes "20" to the first two characters of HOME.home.year, so "23" becomes 2023,
            // which the query compares against FROM_YEAR_INT.
            string yr = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection conn = Myf.getSqlConnection();
            string qry = Myf.getQuery("PBLS");
            // Orders by PARTY, BILL_DATE and ENT_NO so each party's bills arrive together in date
            // order. FROM_YEAR and DELIVERY are aliases the row mapping reads, so a configured
            // replacement query must keep them.
            qry = qry != "" ? qry : "SELECT REMARK_1,HASTE,AC_CODE, PARTY,ENT_NO,FROM_YEAR_INT as FROM_YEAR,CO_PATH,CO_SHORT,BILL_DATE,NCBILL_NO,TO_PCS,TO_QTY, TAXABLE_AMT,SGST_AMT,CGST_AMT,IGST_AMT,TCS_AMT,NET_TOT,BROKER,DL_CODE as DELIVERY,AMT_4,PER_1,AMT_1,PER_2,AMT_2, T_ADD,TAXABLE_AMT,IGST_PER,IGST_AMT,CGST_PER,CGST_AMT,SGST_PER,SGST_AMT,LR_NO,LR_DATE, TRANSPORT,TR_CODE FROM APP_VW_REGISTER_PURCHASE_SUMMARY WHERE FROM_YEAR_INT =" + yr + " and PARTY <> '' ORDER BY PARTY,BILL_DATE,ENT_NO";

            DataTable dt = Myf.dataFromConnStringQry(qry, conn);

            // Holds the party of the Root created most recently.
            string partynamex = "";
            List<Root> list = new List<Root>();

            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    string partyname = Myf.rEsc(row["PARTY"].ToString());
                    // A new party name opens a Root. Parties are matched by name only, so each
                    // bill keeps its own AC_CODE in ACD rather than on Root.
                    if (partyname != partynamex)
                    {
                        BillDetail entries = getdetails(row);
                        List<BillDetail> saleentries = new List<BillDetail>();
                        saleentries.Add(entries);

                        Root v = new Root
                        {
                            PARTY = partyname,
                            billDetails = saleentries
                        };
                        list.Add(v);
                        partynamex = partyname;
                    }
                    else
                    {
                        // FindIndex scans from the start of the list for the current party, so
                        // each append costs time proportional to the number of parties already
                        // collected.
                        int i = list.FindIndex(role => role.PARTY == partynamex);
                        Root v = list[i];
                        List<BillDetail> saleentries = v.billDetails;
                        BillDetail entries = getdetails(row);
                        saleentries.Add(entries);
                    }
                }
                
                // Overwrites PBLS.json. The file is created only after every row is grouped, so a
                // failure inside the loop leaves the previous file untouched.
                using (System.IO.StreamWriter file = System.IO.File.CreateText(HOME.home.localJsonPath + @"PBLS.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                }
                
            }
            catch (Exception ex)
            {
                // Logging and the progress update both run here, so the caller sees the same
                // single progress step whether writing succeeded or a caught exception occurred.
                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
            }
        }

        /// <summary>
        /// TAXABLE_AMT, IGST_AMT, CGST_AMT and SGST_AMT are each read twice, filling the pairs
        /// TAA/TXA, IGA/IGSA, CGA/CGSA and SGA/SGSA from the same source column. LR_DATE, like
        /// BILL_DATE, is formatted by Myf.dtr.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            return new BillDetail
            {
                ENT = Myf.rEsc(reader["ENT_NO"].ToString()),
                YR = Myf.rEsc(reader["FROM_YEAR"].ToString()),
                COP = Myf.rEsc(reader["CO_PATH"].ToString()),
                FRM = Myf.rEsc(reader["CO_SHORT"].ToString()),
                ACD = Myf.rEsc(reader["AC_CODE"].ToString()),
                DT = Myf.dtr(reader["BILL_DATE"].ToString()),
                BLL = Myf.rEsc(reader["NCBILL_NO"].ToString()),
                TPS = Myf.rEsc(reader["TO_PCS"].ToString()),
                TQ = Myf.rEsc(reader["TO_QTY"].ToString()),
                TAA = Myf.rEsc(reader["TAXABLE_AMT"].ToString()),
                SGA = Myf.rEsc(reader["SGST_AMT"].ToString()),
                CGA = Myf.rEsc(reader["CGST_AMT"].ToString()),
                IGA = Myf.rEsc(reader["IGST_AMT"].ToString()),
                TA = Myf.rEsc(reader["TCS_AMT"].ToString()),
                NA = Myf.rEsc(reader["NET_TOT"].ToString()),
                BCD = Myf.rEsc(reader["BROKER"].ToString()), //BROKER VALUE_CODE
                DLV = Myf.rEsc(reader["DELIVERY"].ToString()), //DELIVERY VALUE_CODE
                FLDA = Myf.rEsc(reader["AMT_4"].ToString()),
                DCR = Myf.rEsc(reader["PER_1"].ToString()),
                DCA = Myf.rEsc(reader["AMT_1"].ToString()),
                LSR = Myf.rEsc(reader["PER_2"].ToString()),
                LSA = Myf.rEsc(reader["AMT_2"].ToString()),
                TAD = Myf.rEsc(reader["T_ADD"].ToString()),
                TXA = Myf.rEsc(reader["TAXABLE_AMT"].ToString()),
                IGSR = Myf.rEsc(reader["IGST_PER"].ToString()),
                IGSA = Myf.rEsc(reader["IGST_AMT"].ToString()),
                CGSR = Myf.rEsc(reader["CGST_PER"].ToString()),
                CGSA = Myf.rEsc(reader["CGST_AMT"].ToString()),
                SGSR = Myf.rEsc(reader["SGST_PER"].ToString()),
                SGSA = Myf.rEsc(reader["SGST_AMT"].ToString()),
                LRN = Myf.rEsc(reader["LR_NO"].ToString()),
                LRD = Myf.dtr(reader["LR_DATE"].ToString()),
                TRNS = Myf.rEsc(reader["TRANSPORT"].ToString()),//TRANSPORT VALUE_CODE
                TRC = Myf.rEsc(reader["TR_CODE"].ToString()),//TRANSPORT_CODE
                HST = Myf.rEsc(reader["HASTE"].ToString()),//Haste
                R1 = Myf.rEsc(reader["REMARK_1"].ToString())
            };
        }

        /// <summary>
        /// One purchase bill with its totals, taxes, broker, delivery and transport details, all
        /// held as strings.
        /// </summary>
        public class BillDetail
        {
            public string ENT { get; set; }
            public string YR { get; set; }
            public string COP { get; set; }
            public string FRM { get; set; }
            public string ACD { get; set; }
            public string DT { get; set; }
            public string BLL { get; set; }
            public string TPS { get; set; }
            public string TQ { get; set; }
            public string TAA { get; set; }
            public string SGA { get; set; }
            public string CGA { get; set; }
            public string IGA { get; set; }
            public string TA { get; set; }
            public string NA { get; set; }
            public string BCD { get; set; }
            public string DLV { get; set; }
            public string FLDA { get; set; }
            public string DCR { get; set; }
            public string DCA { get; set; }
            public string LSR { get; set; }
            public string LSA { get; set; }
            public string TAD { get; set; }
            public string TXA { get; set; }
            public string IGSR { get; set; }
            public string IGSA { get; set; }
            public string CGSR { get; set; }
            public string CGSA { get; set; }
            public string SGSR { get; set; }
            public string SGSA { get; set; }
            public string LRN { get; set; }
            public string LRD { get; set; }
            public string TRNS { get; set; }
            public string TRC { get; set; }
            public string HST { get; set; }
            public string R1 { get; set; }
        }
        /// <summary>
        /// One party: PARTY is the escaped name, and billDetails holds the party's bills in query
        /// order.
        /// </summary>
        public class Root
        {
            public string PARTY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
