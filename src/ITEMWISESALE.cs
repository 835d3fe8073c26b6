/*
 * Exports item-wise sale lines from TBILLDET to ITEMWISESALE.json, grouped by qcode. get runs the
 * stored or default query and starts a new Root whenever qcode differs from the previous row. It
 * appends every row as a BillDetail built by getdetails, then writes the file and invokes the
 * progress update, which also runs after a logged error. The query always goes to the Access
 * connection, whatever home.SQL holds.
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
    class ITEMWISESALE
    {
        public static void get()
        {
            OdbcConnection accessConnection = getAccessConnection();
            OdbcConnection sqlConnection = getSqlConnection();
            string qury = getQuery("ITEMWISESALE");
            // The default filter keeps rows with VNO below 100000, a TYPE containing S but not O,
            // and a SERIES containing SALE but neither RETURN nor DB. Ordering by qcode first
            // gives the adjacent runs the grouping loop needs, and Date then VNO order the lines
            // within each item.
            qury = qury != "" ? qury : "SELECT qcode,CNO,TYPE,VNO,Date,BILL,SHORTNAME,ATYPE,code,ACT_HASTE,PAID,ACTPCS,ACTMTS,ACTAMT,PACK,RATE,CUT,UNIT,BROKER,BILLAMT,DETAILS,LESSFOLD FROM TBILLDET WHERE VNO < 100000 and(TYPE like '%S%') AND(TYPE NOT like '%O%') AND(SERIES like '%SALE%') AND(SERIES NOT like '%RETURN%')AND(SERIES NOT like '%DB%') order by qcode,Date,VNO";
            // There is no home.SQL check: this query runs on the Access connection in every case.
            DataTable results = dataFromConnStringQry(qury, accessConnection);
            // Starting at null means the first row always opens a group, even when its qcode is
            // empty.
            String lastQualCode = null;
            List<Root> main = new List<Root>();
            try
            {
                foreach (DataRow reader in results.Rows)
                {
                    string qualCode = rEsc(reader["qcode"].ToString());

                    if (qualCode != lastQualCode)
                    {
                        BillDetail billDetail = getdetails(reader);
                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(billDetail);
                        Root root = new Root
                        {
                            qcode = qualCode,
                            billDetails = billDetails
                        };
                        main.Add(root);
                        lastQualCode = qualCode;
                        continue;
                    }
                    // The row has the same qcode as the previous one, so it joins that Root.
                    // FindIndex returns the first Root with this code, which is the current one
                    // while each qcode forms a single run.
                    int index = main.FindIndex(role => role.qcode == lastQualCode);

                    Root rt = main[index];
                    List<BillDetail> b = rt.billDetails;
                    BillDetail billDetail2 = getdetails(reader);
                    b.Add(billDetail2);
                }
                using (StreamWriter file = File.CreateText(home.localJsonPath + "ITEMWISESALE.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(file, main);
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
        public static BillDetail getdetails(DataRow reader)
        {
            string FCNO = "1";
            string year = HOME.home.year;
            // IDE joins CNO, TYPE, VNO, the fixed FCNO and the year, but it is neither uppercased
            // nor passed through rEsc, so CNO 2, TYPE sb, VNO 15 and year Y give 2sb151Y.
            string id = reader["CNO"].ToString()+ reader["TYPE"].ToString()+ reader["VNO"].ToString()+ FCNO + year ;
            // FAMT is BILLAMT as stored, with no deduction, and only Date goes through dtr.
            return new BillDetail
            {
                IDE=id,
                CNO = rEsc(reader["CNO"].ToString()),
                TYPE = rEsc(reader["TYPE"].ToString()),
                VNO = rEsc(reader["VNO"].ToString()),
                DT = dtr(reader["Date"].ToString()),
                BLL = rEsc(reader["BILL"].ToString()),
                FRM = rEsc(reader["SHORTNAME"].ToString()),
                ATP = rEsc(reader["ATYPE"].ToString()),
                cod=rEsc(reader["code"].ToString()),
                hst = rEsc(reader["ACT_HASTE"].ToString()),
                pd = rEsc(reader["PAID"].ToString()),
                PCS = rEsc(reader["ACTPCS"].ToString()),
                MTS = rEsc(reader["ACTMTS"].ToString()),
                AMT = rEsc(reader["ACTAMT"].ToString()),
                PCK = rEsc(reader["PACK"].ToString()),
                RET = rEsc(reader["RATE"].ToString()),
                CUT = rEsc(reader["CUT"].ToString()),
                UNT = rEsc(reader["UNIT"].ToString()),
                BCD = rEsc(reader["BROKER"].ToString()),
                FAMT= rEsc(reader["BILLAMT"].ToString()),
                DET= rEsc(reader["DETAILS"].ToString()),
                LF= rEsc(reader["LESSFOLD"].ToString())
            };
        }


        /// <summary>
        /// One sale line. cod keeps the row's party code and BCD the BROKER column, while the
        /// grouping key qcode sits on the enclosing Root.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string DT { get; set; }

            public string BLL { get; set; }
            public string FRM { get; set; }
            public string ATP { get; set; }
            public string cod { get; set; }
            public string hst { get; set; }
            public string pd { get; set; }
            public string PCS { get; set; }
            public string MTS { get; set; }
            public string AMT { get; set; }
            public string PCK { get; set; }
            public string RET { get; set; }
            public string CUT { get; set; }
            public string UNT { get; set; }
            public string BCD { get; set; }
            public string FAMT { get; set; }
            public string DET { get; set; }
            public string LF { get; set; }

        }

        public class Root
        {
            public string qcode { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
