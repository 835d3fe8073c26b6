/*
 * Reads DET line rows and groups them into documents keyed by DOCU_NO followed by COMP_CODE. Each
 * Root holds the company code, the document number and a billDetails list with one BillDetail per
 * line from getdetails. Every row searches the whole list, so lines of one document are merged
 * even when their rows are not adjacent. The result is written to DET.json, after which the
 * progress callback runs.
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
    class ACCOUNTA_DET
    {
        /// <summary>
        /// There is no try/catch here. A query, column or file error propagates to the caller, and
        /// the progress callback is not run for this table.
        /// </summary>
        public static void get()
        {
            string selectq = "Select COMP_CODE,DOCU_NO,ITCODE,GRCODE,COMPANY,ITNM,SELF_NO,QTY,RATE,AMT,GSTPS,CD,TAXABLEVLU,IGST,SGST,CGST,UN,DES,THAN from DET";
            OdbcConnection conn = ACCOUNTA.accounta_myf.getDbfConnection();
            DataTable tablefrdb = Myf.dataFromConnStringQry(selectq, conn);
            List<Root> rootl = new List<Root>();
            foreach (DataRow reader in tablefrdb.Rows)
            {
                // The key joins the two codes with no separator; for example, DOCU_NO "15" and
                // COMP_CODE "2" give "152".
                string billnumber = Myf.rEsc(reader["DOCU_NO"].ToString()) + Myf.rEsc(reader["COMP_CODE"].ToString());
                // This is a linear search per row, so the cost grows with rows times documents. A
                // result of -1 means the key has not been seen yet.
                int index = rootl.FindIndex(role => role.IDE == billnumber);
                if (index < 0)
                {
                    var details = getdetails(reader);
                    List<BillDetail> itm = new List<BillDetail>();
                    itm.Add(details);
                    // The first line of a document creates its Root and fixes that document's
                    // position in the output order.
                    Root rt = new Root()
                    {
                        CNO = Myf.rEsc(reader["COMP_CODE"].ToString()),
                        DC =Myf.rEsc(reader["DOCU_NO"].ToString()),
                        billDetails = itm,
                        IDE = billnumber
                    };

                    rootl.Add(rt);
                }
                else
                {
                    // Later lines with the same key only add a BillDetail; CNO and DC keep the
                    // values from the first line.
                    Root root = rootl[index];
                    var items = root.billDetails;
                    var details = getdetails(reader);
                    items.Add(details);
                }
                

            }

             

            // Overwrites any earlier DET.json; with no rows the file holds an empty array.
            using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "DET.json"))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, rootl);
                file.Close();
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));

            }
        }

        public class BillDetail
        {
            public string IT { get; set; }
            public string GC { get; set; }
            public string CNN { get; set; }
            public string ITN { get; set; }
            public string SN { get; set; }
            public string QTY { get; set; }
            public string RT { get; set; }
            public string AMT { get; set; }
            public string GSS { get; set; }
            public string CD { get; set; }
            public string TXA { get; set; }
            public string IGS { get; set; }
            public string SGS { get; set; }
            public string CGS { get; set; }
            public string UN { get; set; }
            public string DS { get; set; }
            public string TH { get; set; }
        }
        /// <summary>
        /// This is one document in the JSON array, with its lines nested under billDetails.
        /// </summary>
        public class Root
        {
            public string CNO { get; set; }
            public string DC { get; set; }
            /// <summary>
            /// TR is never assigned, so the default serializer settings write it as null.
            /// </summary>
            public string TR { get; set; }
            public List<BillDetail> billDetails { get; set; }
            /// <summary>
            /// IDE holds the grouping key and is written to the JSON along with the other fields.
            /// </summary>
            public string IDE { get; set; }
        }
        /// <summary>
        /// Maps every item, amount and tax column of one DET row to a string field, and is called
        /// once per row whichever branch runs.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {

            var bD = new BillDetail
            {
                IT = Myf.rEsc(reader["ITCODE"].ToString()),
                GC = Myf.rEsc(reader["GRCODE"].ToString()),
                CNN = Myf.rEsc(reader["COMPANY"].ToString()),
                ITN = Myf.rEsc(reader["ITNM"].ToString()),
                SN = Myf.rEsc(reader["SELF_NO"].ToString()),
                QTY = Myf.rEsc(reader["QTY"].ToString()),
                RT = Myf.rEsc(reader["RATE"].ToString()),
                AMT = Myf.rEsc(reader["AMT"].ToString()),
                GSS = Myf.rEsc(reader["GSTPS"].ToString()),
                CD = Myf.rEsc(reader["CD"].ToString()),
                TXA = Myf.rEsc(reader["TAXABLEVLU"].ToString()),
                IGS = Myf.rEsc(reader["IGST"].ToString()),
                SGS = Myf.rEsc(reader["SGST"].ToString()),
                CGS = Myf.rEsc(reader["CGST"].ToString()),
                UN = Myf.rEsc(reader["UN"].ToString()),
                DS = Myf.rEsc(reader["DES"].ToString()),
                TH = Myf.rEsc(reader["THAN"].ToString())
            };       



            return bD;
        }
    }
}
