/*
 * Exports receipts, with the bills each one settles, to BILLREC.json. The default query returns
 * one row per receipt and bill link, ordered by receipt. get folds consecutive rows that share a
 * receipt key into one Root, whose billDetails list gets one BillDetail per row from getdetails.
 * Grouping compares each row only with the previous one, so it depends on that ordering. The file
 * is written only after every row is mapped, and UiDoSome is invoked on success or failure.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace sync
{

    class EMP_AG_BILLREC
    {
        /// <summary>
        /// One bill paid by a receipt; AD is RECPAY.ACTAMT under its alias AMT, while BA is the
        /// bill's own BILLAMT.
        /// </summary>
        public class BillDetail
        {
            public string sft { get; set; }
            public string O { get; set; }
            public string A { get; set; }
            public string D { get; set; }
            public string DA { get; set; }
            public string RD { get; set; }
            public string C { get; set; }
            public string DT { get; set; }
            public string CNO { get; set; }
            public string BT { get; set; }
            public string BL { get; set; }
            public string BV { get; set; }
            public string BA { get; set; }
            public string AD { get; set; }

        }
        /// <summary>
        /// Receipt header taken from the FAS columns of the first row in its group.
        /// </summary>
        public class Root
        {
            public string CNO { get; set; }
            public string TYPE { get; set; }
            public string VNO { get; set; }
            public string IDE { get; set; }
            public System.Collections.Generic.List<BillDetail> billDetails { get; set; }
        }
        public static void get()
        {
            OdbcConnection accessConnection = Myf.getAccessConnection();
            OdbcConnection sqlConnection = Myf.getSqlConnection();
            //load defaul query for master access
            string query = Myf.getAgQuery("BILLREC");
            // A custom query must keep the ORDER BY on CNO, TYPE and VNO and supply every column
            // getdetails reads. Otherwise a receipt whose rows are not adjacent becomes several
            // Roots with the same IDE.
            query = query != "" ? query : "SELECT BILLS.OTH_LESS,BILLS.ADD_OTH2,BILLS.BILLDIS,BILLS.DISCOUNT,BILLS.RD_AMT,BILLS.claims,SERIES.DOC_TYPE,BILLS.BILLAMT, RECPAY.ACTAMT AS AMT, RECPAY.RECTYPE, RECPAY.RECVNO, RECPAY.BILLTYPE, RECPAY.BILLVNO, RECPAY.SRNO, FAS.CNO, FAS.TYPE, FAS.VNO, BILLS.BILL FROM(FAS INNER JOIN(BILLS INNER JOIN RECPAY ON(BILLS.VNO = RECPAY.BILLVNO) AND(BILLS.TYPE = RECPAY.BILLTYPE) AND(BILLS.CNO = RECPAY.CNO)) ON(FAS.SRNO = RECPAY.SRNO) AND(FAS.VNO = RECPAY.RECVNO) AND(FAS.TYPE = RECPAY.RECTYPE) AND(FAS.CNO = RECPAY.CNO)) INNER JOIN SERIES ON BILLS.TYPE = SERIES.SERIESCODE WHERE(((RECPAY.SRNO) = 2)) order by FAS.CNO,FAS.TYPE,FAS.VNO";
            DataTable dt = HOME.home.SQL.Contains("SQL_") ? Myf.dataFromConnStringQry(query, sqlConnection) : Myf.dataFromConnStringQry(query, accessConnection);
            String lastIde = "";

            var party = new System.Collections.Generic.List<object>();

            string sft = "1";
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Example: CNO 1, TYPE rc and VNO 5 give 1rc51 followed by HOME.home.year. The
                    // raw key is used for the comparison, and its upper-cased form is stored in
                    // IDE.
                    var IDE = row["CNO"].ToString() + row["TYPE"].ToString() + row["VNO"].ToString() + sft + HOME.home.year;
                    if (IDE != lastIde)
                    {
                        BillDetail details = getdetails(row);

                        var detailsList = new System.Collections.Generic.List<BillDetail>();
                        detailsList.Add(details);


                        var root = new Root
                        {
                            IDE = Myf.rEsc(IDE.ToUpper()),
                            CNO = Myf.rEsc(row["CNO"].ToString()),
                            TYPE = Myf.rEsc(row["TYPE"].ToString().ToUpper()),
                            VNO = Myf.rEsc(row["VNO"].ToString()),
                            billDetails = detailsList,
                        };
                        party.Add(root);
                        lastIde = IDE;
                    }
                    else
                    {
                        // party holds object, so the cast is needed; Last is the receipt being
                        // built because its rows arrive together.
                        Root lastbill = (Root)party.Last();
                        var detailsList = lastbill.billDetails;
                        BillDetail details = getdetails(row);
                        detailsList.Add(details);
                    }




                }
                // CreateText replaces any earlier BILLREC.json only after all rows are mapped; a
                // missing column throws in getdetails first and leaves the old file.
                using (StreamWriter file = File.CreateText(HOME.home.localJsonPath + "BILLREC.json"))
                {
                    JsonSerializer serializer = new JsonSerializer();

                    serializer.Serialize(file, party);
                    file.Close();
                    HOME.home.persentProgress.Invoke(new UpdateUi(
                    Myf.UiDoSome)
                        );
                }

            }
            catch (Exception ex)
            {

                Myf.writeError(ex.ToString());
                HOME.home.persentProgress.Invoke(new UpdateUi(
                 Myf.UiDoSome)
                    );

            }


        }
        /// <summary>
        /// Maps one result row to a BillDetail; sft is fixed at 1, the same value used in the
        /// receipt key.
        /// </summary>
        public static BillDetail getdetails(DataRow reader)
        {
            string sft = "1";
            var details = new BillDetail
            {
                sft = sft,
                O = Myf.rEsc(reader["OTH_LESS"].ToString()),
                A = Myf.rEsc(reader["ADD_OTH2"].ToString()),
                D = Myf.rEsc(reader["BILLDIS"].ToString()),
                DA = Myf.rEsc(reader["DISCOUNT"].ToString()),
                RD = Myf.rEsc(reader["RD_AMT"].ToString()),
                C = Myf.rEsc(reader["claims"].ToString()),
                DT = Myf.rEsc(reader["DOC_TYPE"].ToString()),
                CNO = Myf.rEsc(reader["CNO"].ToString()),
                BT = Myf.rEsc(reader["BILLTYPE"].ToString()),
                BL = Myf.rEsc(reader["BILL"].ToString()),
                BV = Myf.rEsc(reader["BILLVNO"].ToString()),
                BA = Myf.rEsc(reader["BILLAMT"].ToString()),
                AD = Myf.rEsc(reader["AMT"].ToString()),


            };
            return details;
        }

    }
}
