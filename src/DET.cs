/*
 * Builds DET.json, which holds bill line items grouped under their bill. Query rows arrive one per
 * detail line. Consecutive rows that share a key built from CNO, TYPE, VNO, sft and year are
 * folded into one Root. getdetails turns each row into a BillDetail appended to that Root's list.
 * The grouped list is serialized to localJsonPath, and one progress step is reported through
 * persentProgress on success or failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace sync
{
    class DET
    {
        public static void get()
        {
            var dbC = Myf.getAccessConnection();
            var dbS = Myf.getSqlConnection();
            string qry = Myf.getQuery("DET");
            // The default query joins MASTER, BILLS and BILLDET and keeps only VNO below 100000.
            // It orders by CNO, VNO, TYPE and SRNO, so all lines of one bill arrive together in
            // serial order. discamt comes from BILLS, so the same bill-level value repeats on
            // every line.
            qry = qry != "" ? qry : "SELECT MASTER.ATYPE, BILLS.CNO, BILLS.TYPE, BILLS.VNO, BILLDET.SRNO, BILLDET.PACK, BILLDET.qual, BILLDET.RATE," +
                      " BILLDET.MTS, BILLDET.CUT, BILLDET.PCS, BILLDET.UNIT, BILLDET.AMT, BILLS.discamt, BILLDET.DISC_RATE," +
                      " BILLDET.CATEGORY, BILLDET.DETAILS, BILLDET.BASEQUAL, BILLDET.altqual, BILLDET.DETVATRATE, BILLDET.DETVATAMT," +
                      " BILLDET.hsn_code, BILLDET.LESSFOLD " +
                      " FROM MASTER " +
                      "INNER JOIN(BILLS " +
                      "INNER JOIN BILLDET ON (BILLS.VNO = BILLDET.VNO) AND(BILLS.TYPE = BILLDET.TYPE) AND(BILLS.CNO = BILLDET.CNO)) " +
                      "ON MASTER.CODE = BILLS.code WHERE BILLS.VNO < 100000 ORDER BY BILLS.CNO,BILLS.VNO,BILLS.TYPE,SRNO";

            DataTable dataTable;
            if (HOME.home.SQL.Contains("SQL_"))
            {
                dataTable = Myf.dataFromConnStringQry(qry, dbS);
            }
            else
            {
                dataTable = Myf.dataFromConnStringQry(qry, dbC);
            }

            // Key of the Root currently being filled. It starts empty, so the first row always
            // opens a new bill.
            string lastIde = "";
            List<Root> locList = new List<Root>();
            String sft = "1";
            String year = HOME.home.year;
            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {
                    // With CNO "1", TYPE "s", VNO "25", sft "1" and year "A", the key is "1S251A".
                    // TYPE is uppercased, so "s" and "S" rows fall into the same bill.
                    string ide = reader["CNO"].ToString() + reader["TYPE"].ToString().ToUpper() + reader["VNO"].ToString() + sft + year;
                    // Only the previous row's key is compared. A custom query that does not keep a
                    // bill's rows adjacent produces several Root entries for one bill.
                    if (ide != lastIde)
                    {

                        BillDetail det = getdetails(reader);
                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(det);

                        Root root = new Root
                        {
                            CNO = Myf.rEsc(reader["CNO"].ToString()),
                            TYPE = Myf.rEsc(reader["TYPE"].ToString().ToUpper()),
                            VNO = Myf.rEsc(reader["VNO"].ToString()),
                            IDE = ide.ToUpper(),
                            billDetails = billDetails,
                        };
                        locList.Add(root);
                        lastIde = ide;
                    }
                    else
                    {
                        // The current bill is always the last Root added, because a new key
                        // immediately appends a new Root.
                        Root root = locList.Last();
                        List<BillDetail> billDetails = root.billDetails;
                        BillDetail det = getdetails(reader);
                        billDetails.Add(det);
                    }
                }
                
                // Overwrites DET.json; an empty row set writes an empty JSON array.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "DET.json"))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(file, locList);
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
        /// Maps one joined row to a BillDetail, escaping each ToString value with Myf.rEsc. The row
        /// must carry every column named here, or the indexer throws, and the caller's catch logs
        /// the error.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            BillDetail det = new BillDetail
            {
                SR = Myf.rEsc(reader["SRNO"].ToString()),
                PCK = Myf.rEsc(reader["PACK"].ToString()),
                qual = Myf.rEsc(reader["qual"].ToString()),
                RATE = Myf.rEsc(reader["RATE"].ToString()),
                MTS = Myf.rEsc(reader["MTS"].ToString()),
                CUT = Myf.rEsc(reader["CUT"].ToString()),
                PCS = Myf.rEsc(reader["PCS"].ToString()),
                UNIT = Myf.rEsc(reader["UNIT"].ToString()),
                AMT = Myf.rEsc(reader["AMT"].ToString()),
                disamt = Myf.rEsc(reader["discamt"].ToString()),
                DR = Myf.rEsc(reader["DISC_RATE"].ToString()),
                CTGRY = Myf.rEsc(reader["CATEGORY"].ToString()),
                DET = Myf.rEsc(reader["DETAILS"].ToString()),
                BSQL = Myf.rEsc(reader["BASEQUAL"].ToString()),
                altql = Myf.rEsc(reader["altqual"].ToString()),
                DTVTRET = Myf.rEsc(reader["DETVATRATE"].ToString()),
                DTVTAMT = Myf.rEsc(reader["DETVATAMT"].ToString()),
                hsn = Myf.rEsc(reader["hsn_code"].ToString()),
                LF = Myf.rEsc(reader["LESSFOLD"].ToString()),

            };
            return det;
        }

        /// <summary>
        /// One bill line. The short property names (SR, PCK, DR, LF and so on) are the JSON keys,
        /// and getdetails shows which column feeds each one.
        /// </summary>
        public class BillDetail
        {
            public string SR { get; set; }
            public string PCK { get; set; }
            public string qual { get; set; }
            public string RATE { get; set; }
            public string MTS { get; set; }
            public string CUT { get; set; }
            public string PCS { get; set; }
            public string UNIT { get; set; }
            public string AMT { get; set; }
            public string disamt { get; set; }
            public string DR { get; set; }
            public string CTGRY { get; set; }
            public string DET { get; set; }
            public string BSQL { get; set; }
            public string altql { get; set; }
            public string DTVTRET { get; set; }
            public string DTVTAMT { get; set; }
            public string hsn { get; set; }
            public string LF { get; set; }

        }
        /// <summary>
        /// One bill: its CNO, upper-case TYPE and VNO, the uppercased key IDE, and its lines in
        /// query order.
        /// </summary>
        public class Root
        {
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string IDE { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
