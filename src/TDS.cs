/*
 * Builds TDS.json with one Root per account name, each listing that party's TDS entries. get
 * relies on the query sorting by ACNAME so that a party's rows are contiguous. It opens a Root
 * when the name changes and otherwise appends to the existing one, while getdetails maps each row
 * to a BillDetail. Data comes from the SQL or Access connection according to the home SQL setting,
 * and the progress bar advances once, after writing or on a caught error.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using static System.Math;
using System.Linq;
using sync.HOME;
namespace sync
{
    class TDS
    {
        public static void get()
        {
            var accessConn = Myf.getAccessConnection();
            var sqlConn = Myf.getSqlConnection();
            string qry = Myf.getQuery("TDS");
            // The default sorts by ACNAME, then crdate, then VNO, so each party's entries appear
            // in date and then voucher order.
            qry = (qry != "") ? qry : @"
SELECT TDS_QRY_UNIQ.CNO, TDS_QRY_UNIQ.TYPE, TDS_QRY_UNIQ.VNO, TDS_QRY_UNIQ.crdate, TDS_QRY_UNIQ.ACNAME,
TDS_QRY_UNIQ.tdsgross, TDS_QRY_UNIQ.tdsamt
FROM TDS_QRY_UNIQ  ORDER BY TDS_QRY_UNIQ.ACNAME, TDS_QRY_UNIQ.crdate, TDS_QRY_UNIQ.VNO;
            ";

            DataTable dataTable;
            if (HOME.home.SQL.Contains("SQL_")) { dataTable = Myf.dataFromConnStringQry(qry, sqlConn); }
            else { dataTable = Myf.dataFromConnStringQry(qry, accessConn); }


            string lastParty = "";
            List<Root> list = new List<Root>();
            try
            {
                foreach (DataRow reader in dataTable.Rows)
                {
                    string partyname = Myf.rEsc(reader["ACNAME"].ToString());
                    // partyname and code are both the rEsc form of ACNAME, so the comparison and
                    // the lookup below use the same text.
                    if (partyname != lastParty)
                    {
                        var bd = getdetails(reader); //Bills Object, see bottom for details
                        var billDetails = new List<BillDetail>
                        {
                            bd
                        };
                        Root root = new Root
                        {
                            code = Myf.rEsc(reader["ACNAME"].ToString()),
                            billDetails = billDetails
                        };

                        list.Add(root);
                        lastParty = partyname;
                    }
                    else
                    {
                        // FindIndex returns the first Root whose code equals the current party;
                        // with contiguous rows, that is the Root opened for this run of rows.
                        int index = list.FindIndex(role => role.code == lastParty);
                        Root root = list[index];
                        var billDetails = root.billDetails;
                        var bd = getdetails(reader); //Bills Object, see bottom for details
                        billDetails.Add(bd);
                    }

                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "TDS." + "json"))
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
        /// Get TDS Detail
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            // TG and TA are copied as read from tdsgross and tdsamt, with no numeric conversion or
            // sign change.
            BillDetail det = new BillDetail
            {
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = Myf.rEsc(reader["TYPE"].ToString()),
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                DT = Myf.dtr(reader["crdate"].ToString()),
                TG = Myf.rEsc(reader["tdsgross"].ToString()),
                TA = Myf.rEsc(reader["tdsamt"].ToString())
            };
            return det;
        }
        public class BillDetail
        {
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string DT { get; set; }
            public string TG { get; set; }
            public string TA { get; set; }

        }
        /// <summary>
        /// code holds the account name, not a numeric code.
        /// </summary>
        public class Root
        {
            public string code { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
