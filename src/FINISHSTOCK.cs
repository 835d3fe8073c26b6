/*
 * Builds FINISHSTOCK.json, which holds stock movements grouped by quality name. Ordinary stock
 * rows and non-zero opening-stock rows are combined into one ordered result. Rows are grouped by
 * QUALNAME into Root records that carry the cloth type and main screen. getdetails turns each row
 * into a dated BillDetail with its own bill key. The list is serialized to localJsonPath, and one
 * progress step is reported on success or failure.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace sync
{
    class FINISHSTOCK
    {
        public static void get()
        {
            // Prefix added in front of both table names; as an empty string it leaves them as
            // QTSTOCK and QTSTOCK_DESSTOCK.
            string tblHeader = "";
            string QTSTOCK = tblHeader + "QTSTOCK";
            string QTSTOCK_DESS = tblHeader + "QTSTOCK_DESSTOCK";


            string qry = Myf.getQuery("FINISHSTOCK");
            // The second SELECT turns each opening-stock row into a pseudo-movement: TYPE and
            // SERIES "OPEN", VNO 1, BILL 0, and OPSTOCKF as CPCS. The UNION output takes its
            // column names from the first SELECT, so the SRS alias still reads back as SERIES.
            // Sorting by QUALNAME keeps each quality's rows together for the grouping below.
            qry = qry != "" ? qry : $" SELECT category,CLOTHTYPE,MAINSCREEN,QUALNAME, CNO, TYPE, VNO, RDATE, PARTY, BILL, CPCS, SERIES FROM {QTSTOCK} UNION ALL SELECT category,CLOTHTYPE,MAINSCREEN,{QTSTOCK_DESS}.screen AS QUALNAME, {QTSTOCK_DESS}.CNO,  'OPEN' AS TYPE, 1 AS VNO, {QTSTOCK_DESS}.Date AS RDATE,  {QTSTOCK_DESS}.MILL AS PARTY, 0 AS BILL, {QTSTOCK_DESS}.OPSTOCKF AS CPCS, 'OPEN' AS SRS FROM {QTSTOCK_DESS} " +
                         $"WHERE  {QTSTOCK_DESS}.OPSTOCKF <> 0 order by QUALNAME,RDATE,VNO";
            var dbC = Myf.getAccessConnection();
            Myf.getSqlConnection();

            // This export always reads through the Access connection, whatever HOME.home.SQL
            // holds.
            DataTable dataTable = Myf.dataFromConnStringQry(qry, dbC);

            // qcode of the group being filled; it starts as null.
            string lastQualName = null;
            List<Root> locList = new List<Root>();

            try
            {

                foreach (DataRow reader in dataTable.Rows)
                {
                    string QUALNAME = Myf.rEsc(reader["QUALNAME"].ToString());
                    // A change of QUALNAME opens a new Root, so grouping depends on the query's
                    // QUALNAME ordering.
                    if (QUALNAME != lastQualName)
                    {
                        BillDetail det = getdetails(reader);
                        List<BillDetail> billDetails = new List<BillDetail>();
                        billDetails.Add(det);

                        Root root = new Root
                        {
                            qcode = Myf.rEsc(reader["QUALNAME"].ToString()),
                            CT = Myf.rEsc(reader["CLOTHTYPE"].ToString()),
                             MS = Myf.rEsc(reader["MAINSCREEN"].ToString()),
                            billDetails = billDetails,
                        };
                        locList.Add(root);
                        lastQualName = QUALNAME;
                    }
                    else
                    {
                        // FindIndex returns the first Root whose qcode equals lastQualName. With
                        // sorted input that Root is the group just opened.
                        int index = locList.FindIndex(role => role.qcode == lastQualName);
                        Root root = locList[index];
                        List<BillDetail> billDetails = root.billDetails;
                        BillDetail det = getdetails(reader);
                        billDetails.Add(det);
                    }
                }
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "FINISHSTOCK.json"))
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
        /// Builds one movement. Its key uses the raw CNO, TYPE and VNO plus sft "1" and year, with
        /// no uppercasing. An opening row with CNO "3" and year "A" gets "3OPEN11A". RDATE is
        /// passed through Myf.dtr, and every other value through Myf.rEsc.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            string sft = "1";
            string year = HOME.home.year;
            string ide = reader["CNO"].ToString() + reader["TYPE"].ToString() + reader["VNO"].ToString() + sft + year;
            BillDetail det = new BillDetail
            {
                IDE = ide,
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                TYPE = Myf.rEsc(reader["TYPE"].ToString()),
                VNO = Myf.rEsc(reader["VNO"].ToString()),
                DT = Myf.dtr(reader["RDATE"].ToString()),
                 cod = Myf.rEsc(reader["PARTY"].ToString()),
                BIL = Myf.rEsc(reader["BILL"].ToString()),
                CPS = Myf.rEsc(reader["CPCS"].ToString()),
                 SRS = Myf.rEsc(reader["SERIES"].ToString()),
                CT = Myf.rEsc(reader["category"].ToString())

            };
            return det;
        }

        /// <summary>
        /// One stock movement. CT here holds the row's category, while Root.CT holds CLOTHTYPE.
        /// </summary>
        public class BillDetail
        {
            public string IDE { get; set; }
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string DT { get; set; }
            public string cod { get; set; }
            public string BIL { get; set; }
            public string CPS { get; set; }
            public string SRS { get; set; }
            public string CT {  get; set; }
            
        }
        /// <summary>
        /// One quality group. qcode is the escaped QUALNAME, and CT and MS come from the first row
        /// of the group.
        /// </summary>
        public class Root
        {
            public string qcode { get; set; }
            public string CT { get; set; }
            public string MS { get; set; }
            public List<BillDetail> billDetails { get; set; }
        }
    }
}
