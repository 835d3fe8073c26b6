/*
 * Exports purchase bill line items for one financial year to PDET.json, one Root per bill. get
 * walks the rows of the purchase-detail view. It opens a Root whenever the key built from entry
 * number, company path and transaction code changes, and appends a BillDetail from getdetails for
 * each row. The shared progress display advances once, either after the file is written or after a
 * caught failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace sync
{
    class EVRARO_PDET
    {
        public static void get()
        {

            string yr = "20" + HOME.home.year.Substring(0, 2);
            OdbcConnection conn = Myf.getSqlConnection();
            string qry = Myf.getQuery("PDET");
            // Unlike the sales query, this one selects neither IT_DISC1 nor IT_DISC3. Ordering by
            // TR_CODE, CO_PATH, ENT_NO and SR_NO keeps each bill's lines adjacent and in serial
            // order.
            qry = qry != "" ? qry : "SELECT ENT_NO,CO_PATH,NCBILL_NO,FROM_YEAR_INT as FROM_YEAR,SR_NO,IT_DISC2,ITEM,IT_RATE,IT_QTY,IT_CUT, IT_PCS,IT_FLD,hsn_code,IT_QTY1,IT_AMOUNT,TR_CODE FROM APP_VW_REGISTER_PURCHASE_DETAIL WHERE FROM_YEAR_INT =" + yr + "  order by TR_CODE, CO_PATH, ENT_NO, SR_NO";

            DataTable dt = Myf.dataFromConnStringQry(qry, conn);
            string partynamex = "";
            List<Root> list = new List<Root>();
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Joins the three escaped values with no separator to form the bill key stored
                    // in IDE.
                    string ide = Myf.rEsc(row["ENT_NO"].ToString()) + Myf.rEsc(row["CO_PATH"].ToString()) + Myf.rEsc(row["TR_CODE"].ToString());
                    // A changed key opens a new Root whose header fields come from this first row
                    // of the bill.
                    if (ide != partynamex)
                    {
                        BillDetail entries = getdetails(row);
                        List<BillDetail> saleentries = new List<BillDetail>();
                        saleentries.Add(entries);

                        Root v = new Root
                        {
                            ENT = Myf.rEsc(row["ENT_NO"].ToString()),
                            COP = Myf.rEsc(row["CO_PATH"].ToString()),
                            BLL = Myf.rEsc(row["NCBILL_NO"].ToString()),
                            YR = Myf.rEsc(row["FROM_YEAR"].ToString()),
                            TRC = Myf.rEsc(row["TR_CODE"].ToString()),
                            IDE = ide,
                            billDetails = saleentries
                        };
                        list.Add(v);
                        partynamex = ide;

                    }
                    else
                    {
                        // Looks up the bill created when partynamex was last set, then appends the
                        // line to its shared list in place.
                        int i = list.FindIndex(role => role.IDE == partynamex);
                        Root v = list[i];
                        List<BillDetail> saleentries = v.billDetails;
                        BillDetail entries = getdetails(row);
                        saleentries.Add(entries);
                    }
                }
                
                // Overwrites PDET.json in the local JSON folder. localJsonPath is concatenated
                // directly, so it needs a trailing separator.
                using (System.IO.StreamWriter file = System.IO.File.CreateText(HOME.home.localJsonPath + @"PDET.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, list);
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
        /// Reads HSN_CODE although the query selects hsn_code. The lookup still works because
        /// DataTable column names match case-insensitively by default.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            return new BillDetail
            {
                SR = Myf.rEsc(reader["SR_NO"].ToString()),
                DES = Myf.rEsc(reader["IT_DISC2"].ToString()),
                IT = Myf.rEsc(reader["ITEM"].ToString()),
                RET = Myf.rEsc(reader["IT_RATE"].ToString()),
                MTS = Myf.rEsc(reader["IT_QTY"].ToString()),
                CUT = Myf.rEsc(reader["IT_CUT"].ToString()),
                PCS = Myf.rEsc(reader["IT_PCS"].ToString()),
                FLD = Myf.rEsc(reader["IT_FLD"].ToString()),
                HSN = Myf.rEsc(reader["HSN_CODE"].ToString()),
                NMT = Myf.rEsc(reader["IT_QTY1"].ToString()),
                AMT = Myf.rEsc(reader["IT_AMOUNT"].ToString()),
                R2 = Myf.rEsc(reader["IT_DISC2"].ToString())
            };
        }

 
        /// <summary>
        /// Same shape as the sales line item; DES and R2 are both filled from IT_DISC2.
        /// </summary>
        public class BillDetail
        {
            public string SR { get; set; }
            public string DES { get; set; }
            public string IT { get; set; }
            public string RET { get; set; }
            public string MTS { get; set; }
            public string CUT { get; set; }
            public string PCS { get; set; }
            public string FLD { get; set; }
            public string HSN { get; set; }
            public string NMT { get; set; }
            public string AMT { get; set; }
            public string R1 { get; set; }
            public string R2 { get; set; }
            public string R3 { get; set; }
        }
        /// <summary>
        /// One purchase bill: IDE is the grouping key, and billDetails holds its lines in SR_NO
        /// order under the fallback query.
        /// </summary>
        public class Root
        {
            public string IDE { get; set; }
            public string COP { get; set; }
            public string ENT { get; set; }
            public string BLL { get; set; }
            public string YR { get; set; }
            public string TRC { get; set; }

            public List<BillDetail> billDetails { get; set; }
        }
    }
}
