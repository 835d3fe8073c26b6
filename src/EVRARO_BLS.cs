/*
 * Reads the sales summary rows for the current financial year over ODBC, groups them by party and
 * writes them to BLS.json in the local JSON folder. get builds the query and calls getdetails once
 * per row to turn it into a BillDetail. The BillDetails of each party are collected under one
 * Root. The progress control on home is then invoked through UiDoSome, both after the write and
 * after a caught failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using static sync.Myf;
using Newtonsoft.Json;
using sync.HOME;
using System.Linq;

namespace sync
{
    class EVRARO_BLS
    {
        public static void get()
        {

            // Takes the first two characters of home.year and prefixes "20", so a value starting
            // "24" gives "2024", which the default query compares with FROM_YEAR_INT unquoted.
            // This line, the connection and the query all run before the try block, so their
            // exceptions reach the caller and no progress signal is sent.
            string finYear = "20" + home.year.Substring(0, 2);


            OdbcConnection conn = getSqlConnection();
            string Query = getQuery("BLS");
            // A non-empty query from getQuery("BLS") replaces the default entirely. It must still
            // return every column getdetails reads, under the same names, and be ordered by PARTY,
            // because the loop groups only consecutive rows.
            Query = (Query != "") ? Query : $"SELECT REMARK_1,HASTE,AC_CODE, PARTY,ENT_NO,FROM_YEAR_INT as FROM_YEAR,CO_PATH,CO_SHORT,BILL_DATE,BILL_NO,TO_PCS,TO_QTY, TAXABLE_AMT,SGST_AMT,CGST_AMT,IGST_AMT,TCS_AMT,NET_TOT,BROKER,DL_CODE as DELIVERY,AMT_4,PER_1,AMT_1,PER_2,AMT_2, T_ADD,TAXABLE_AMT,IGST_PER,IGST_AMT,CGST_PER,CGST_AMT,SGST_PER,SGST_AMT,LR_NO,LR_DATE,TRNS_NAME as TRANSPORT,TR_CODE FROM APP_VW_REGISTER_SALES_SUMMARY WHERE FROM_YEAR_INT =" + finYear+ " and PARTY <> '' ORDER BY PARTY,BILL_DATE,ENT_NO";

            var dt = dataFromConnStringQry(Query, conn);

            string partynamex ="";

            List<Root> rootData = new List<Root>();

            try
            {
                foreach (System.Data.DataRow reader in dt.Rows)
                {
                    
                    string partyname = rEsc(reader["PARTY"].ToString());
                    // A change of party starts a new Root with a one-element list. A party that
                    // reappears after a different party gets a second Root rather than joining the
                    // first.
                    if (partyname != partynamex)
                    {
                        BillDetail billdetail = getdetails(reader);
                        List<BillDetail> billdetailList = new List<BillDetail>();
                        billdetailList.Add(billdetail);
                        Root data = new Root
                        {
                            PARTY = partyname,
                            billDetails = billdetailList
                        };
                        rootData.Add(data);
                        partynamex = partyname;

                    }
                    else
                    {
                        // FindIndex returns the first Root with this party, which is the one just
                        // added when rows are sorted by party. Its billDetails list is extended in
                        // place.
                        int index = rootData.FindIndex(role => role.PARTY == partynamex);
                        Root data = rootData[index];
                        var billdetailList = data.billDetails;

                        

                        BillDetail billdetail = getdetails(reader);                       
                        
                        billdetailList.Add(billdetail);

                    }
                }
                
                // The file is opened only after the loop, so an exception while reading rows
                // leaves any earlier BLS.json unchanged.
                using (StreamWriter file = File.CreateText(home.localJsonPath + "BLS.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, rootData);
                    file.Close();
                    home.persentProgress.Invoke(new UpdateUi(UiDoSome));
                }

            }
            catch (Exception ex)
            {
                writeError(ex.ToString());
                home.persentProgress.Invoke(new UpdateUi(UiDoSome));
            }


        }

        /// <summary>
        /// Copies one row into a BillDetail, passing BILL_DATE and LR_DATE through dtr and every
        /// other column through rEsc. A missing column makes the DataRow indexer throw, and get
        /// catches that before writing anything. TAA and TXA both read TAXABLE_AMT, and each of the
        /// pairs SGA/SGSA, CGA/CGSA and IGA/IGSA reads one amount column, so the two members of a
        /// pair are equal.
        /// </summary>
        public static BillDetail getdetails(System.Data.DataRow reader)
        {
            BillDetail bill = new BillDetail
            {
                ENT =  rEsc(reader["ENT_NO"].ToString()),
                YR =  rEsc(reader["FROM_YEAR"].ToString()),
                COP =  rEsc(reader["CO_PATH"].ToString()),
                FRM =  rEsc(reader["CO_SHORT"].ToString()),
                ACD =  rEsc(reader["AC_CODE"].ToString()),
                DT =  dtr(reader["BILL_DATE"].ToString()),
                BLL =  rEsc(reader["BILL_NO"].ToString()),
                TPS =  rEsc(reader["TO_PCS"].ToString()),
                TQ =  rEsc(reader["TO_QTY"].ToString()),
                TAA =  rEsc(reader["TAXABLE_AMT"].ToString()),
                SGA =  rEsc(reader["SGST_AMT"].ToString()),
                CGA =  rEsc(reader["CGST_AMT"].ToString()),
                IGA =  rEsc(reader["IGST_AMT"].ToString()),
                TA =  rEsc(reader["TCS_AMT"].ToString()),
                NA =  rEsc(reader["NET_TOT"].ToString()),
                BCD =  rEsc(reader["BROKER"].ToString()),
                DLV =  rEsc(reader["DELIVERY"].ToString()),
                FLDA =  rEsc(reader["AMT_4"].ToString()),
                DCR =  rEsc(reader["PER_1"].ToString()),
                DCA =  rEsc(reader["AMT_1"].ToString()),
                LSR =  rEsc(reader["PER_2"].ToString()),
                LSA =  rEsc(reader["AMT_2"].ToString()),
                TAD =  rEsc(reader["T_ADD"].ToString()),
                TXA =  rEsc(reader["TAXABLE_AMT"].ToString()),
                IGSR =  rEsc(reader["IGST_PER"].ToString()),
                IGSA =  rEsc(reader["IGST_AMT"].ToString()),
                CGSR =  rEsc(reader["CGST_PER"].ToString()),
                CGSA =  rEsc(reader["CGST_AMT"].ToString()),
                SGSR =  rEsc(reader["SGST_PER"].ToString()),
                SGSA =  rEsc(reader["SGST_AMT"].ToString()),
                LRN =  rEsc(reader["LR_NO"].ToString()),
                LRD =  dtr(reader["LR_DATE"].ToString()),
                TRNS =  rEsc(reader["TRANSPORT"].ToString()),
                TRC =  rEsc(reader["TR_CODE"].ToString()),
                HST =  rEsc(reader["HASTE"].ToString()),
                R1 =  rEsc(reader["REMARK_1"].ToString()),                
                
                
                
                
            };

            return bill;                        

        }

        /// <summary>
        /// One bill as serialised; the default JsonSerializer uses these short property names as
        /// the JSON keys, so renaming one changes the file format.
        /// </summary>
        public class BillDetail
        {
	        public string ENT {get; set;}
	        public string YR {get; set;}
            public string COP {get; set;}
            public string FRM {get; set;}
            public string ACD {get; set;}
            public string DT { get; set; }
            public string BLL {get; set;}
            public string TPS {get; set;}
            public string TQ{get; set;}
            public string TAA {get; set;}
            public string SGA {get; set;}
            public string CGA {get; set;}
            public string IGA {get; set;}
            public string TA {get; set;}
	        public string NA {get; set;}
	        public string BCD {get; set;}
	        public string DLV {get; set;}
	        public string FLDA {get; set;}
	        public string DCR {get; set;}
	        public string DCA {get; set;}
	        public string LSR {get; set;}
	        public string LSA {get; set;}
	        public string TAD {get; set;}
	        public string TXA {get; set;}
	        public string IGSR {get; set;}
	        public string IGSA {get; set;}
            public string CGSR { get; set; }
            public string CGSA { get; set; }
            public string SGSR {get; set;}
	        public string SGSA {get; set;}
	        public string LRN {get; set;}
	        public string LRD { get; set; }
	        public string TRNS {get; set;}
	        public string TRC {get; set;}
	        public string HST {get; set;}
	        public string R1 {get; set;}
        }

    /// <summary>
    /// One party with its bills in row order; the list of these is the whole content of BLS.json.
    /// </summary>
    public class Root
        {
            public string PARTY { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
